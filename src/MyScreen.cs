/// <summary>
/// The screens of the main menu; UI_up titles the top bar by it.
/// </summary>
public enum MyScreen
{
    main,
    box,
    edit,
    test,
    challengeChoose,
    challenge
}
