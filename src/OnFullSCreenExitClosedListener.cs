/// <summary>
/// Told when the full-screen exit ad is closed.
/// </summary>
public delegate void OnFullSCreenExitClosedListener();
