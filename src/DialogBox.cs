/// <summary>
/// The chest stage of the reward flow in UI_newBox.
/// </summary>
public class DialogBox : BaseDialog
{
}
