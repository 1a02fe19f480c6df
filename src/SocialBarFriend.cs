/// <summary>
/// A friend shown in the social bar; the neighbour market-truck popup keeps the one it was opened
/// from.
/// </summary>
public class SocialBarFriend
{
}
