/// <summary>
/// Base of the data a panel inside a popup is filled with.
/// </summary>
public class PanelData
{
}
