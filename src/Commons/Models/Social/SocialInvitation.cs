namespace Commons.Models.Social
{
    /// <summary>
    /// Title and text of a request sent to friends.
    /// </summary>
    public class SocialInvitation
    {
        public string Title { get; set; }

        public string Message { get; set; }
    }
}
