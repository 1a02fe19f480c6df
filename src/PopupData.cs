/// <summary>
/// Base of the data a popup is created with.
/// </summary>
public class PopupData
{
}
