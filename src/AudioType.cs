/// <summary>
/// s_ values are sound effects and m_ values are music tracks.
/// </summary>
public enum AudioType
{
    s_button,
    s_coin,
    s_getitem,
    s_air_01,
    m_main,
    m_arena,
    m_ship,
    m_rome
}
