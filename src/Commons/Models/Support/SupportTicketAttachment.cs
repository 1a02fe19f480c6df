/*
 * Lists the two attachment kinds a support ticket can carry: database and logs.
 */
namespace Commons.Models.Support
{
	public enum SupportTicketAttachment
	{
		Database,
		Logs
	}
}
