/// <summary>
/// A chest slot is empty, holds a locked chest, counts down while unlocking, or can be opened.
/// </summary>
public enum BoxState
{
    empty,
    locked,
    unlocking,
    canBeOpened
}
