/*
 * Submits a SupportTicket and returns nothing to the caller.
 */
using Commons.Models.Support;
namespace Commons.Services.Support
{
    public interface ISupportService
    {
        void Submit(SupportTicket ticket);
    }
}
