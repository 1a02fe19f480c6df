namespace Commons.Models.Users {
    /// <summary>
    /// Another player, known by telrilorId and userId to IGamerService and IGamerDao. Nothing in
    /// the game reads its members yet.
    /// </summary>
    public class Gamer {
    }
}
