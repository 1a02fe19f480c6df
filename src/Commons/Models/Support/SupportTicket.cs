namespace Commons.Models.Support
{
	/// <summary>
	/// A support request filed by the player. Attachment is the path of a file to upload, or empty.
	/// </summary>
	public class SupportTicket
	{
		public string Email { get; set; }

		public SupportTicketType Type { get; set; }

		public string Description { get; set; }

		public string Error { get; set; }

		public string Attachment { get; set; }
	}
}
