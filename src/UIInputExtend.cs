/// <summary>
/// The text input of the function panels (feedback, mail title and content): NGUI's UIInput as
/// the panels carry it.
/// </summary>
public class UIInputExtend : UIInput
{
}
