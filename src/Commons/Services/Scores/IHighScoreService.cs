/*
 * Lists all high scores or fetches one by integer code.
 */
using System.Collections.Generic;
using Commons.Models.Scores;

namespace Commons.Services.Scores
{
    public interface IHighScoreService
    {
        List<HighScore> GetHighScores();

        HighScore GetHighScore(int code);
    }
}
