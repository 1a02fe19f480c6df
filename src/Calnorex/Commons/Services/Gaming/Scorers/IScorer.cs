/*
 * Maps BasicEventArgs to an optional long score.
 */
namespace Calnorex.Commons.Services.Gaming.Scorers {
    public interface IScorer {
        long? GetScore(BasicEventArgs args);
    }
}
