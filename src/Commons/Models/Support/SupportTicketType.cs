/*
 * Support ticket categories: payment, in-game, fatal and other.
 */
namespace Commons.Models.Support
{
    public enum SupportTicketType
    {
        PAYMENT,
        IN_GAME,
        FATAL,
        OTHER
    }
}
