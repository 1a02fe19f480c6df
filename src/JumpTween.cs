/// <summary>
/// The looping jump, as a base for items that jump only under their own condition.
/// </summary>
public class JumpTween : NotificationTween
{
}
