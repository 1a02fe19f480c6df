namespace Commons.Backend.Messages.Buffer
{
	/// <summary>
	/// The message buffer's bookkeeping record (named by IMessageBufferInfoDao).
	/// </summary>
	public class MessageBufferInfo
	{
	}
}
