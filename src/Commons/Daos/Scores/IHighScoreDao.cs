/*
 * HighScore persistence keyed by an int code, with listing, insert, an update that returns an int,
 * and bulk delete.
 */
using System.Collections.Generic;
using Commons.Models.Scores;

namespace Commons.Daos.Scores {
	public interface IHighScoreDao {
		IEnumerable<HighScore> GetAll();
		HighScore Get(int code);
		void Insert(HighScore highScore);
		int Update(HighScore highScore);
		void DeleteAll();
	}
}
