/// <summary>
/// The UI camera's scale against the design size; 1 is the design size.
/// </summary>
public class NuiCamera
{
    public static float ratio = 1f;
}
