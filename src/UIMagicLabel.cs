/// <summary>
/// The game's label: an NGUI label whose text the game sets.
/// </summary>
public class UIMagicLabel : UILabel
{
}
