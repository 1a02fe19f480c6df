using Commons.Models.Users;
using System.Collections.Generic;

namespace Commons.Daos.Gamers
{
	/// <summary>
	/// Gamers are reachable by two separate keys, telrilorId and userId. Use the method that matches the
	/// id in hand.
	/// </summary>
	public interface IGamerDao
	{
		IEnumerable<Gamer> GetAll();

		Gamer Get(long telrilorId);

		void SaveGamer(Gamer gamer);

		void Delete(long telrilorId);

		Dictionary<long, Gamer> GetDictionaryByUserId();

		Gamer GetByUserId(long userId);

		void DeleteByUserId(long userId);
	}
}
