/*
 * Serves gamers looked up by telrilorId or userId, refreshes them asynchronously from telrilorIds,
 * and picks a random or best gamer; events signal gamers that were removed or went missing.
 */
using Commons.Models.Users;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Calnorex.Commons.Utils.Threading;
using Commons.Utils;

namespace Commons.Services.Gamers
{
	public interface IGamerService
	{
		event EventHandler<BasicEventArgs> GamerRemoved;

		event EventHandler<BasicEventArgs> GamerMissing;

		/// <summary>
		/// Batch form of UpdateGamerByTelrilorId; both hand back an AsyncResult rather than the
		/// gamer itself.
		/// </summary>
		AsyncResult<List<Gamer>> UpdateGamersByTelrilorIds(List<long> telrilorIds);

		AsyncResult<Gamer> UpdateGamerByTelrilorId(long telrilorId);

		void AddGamer(Gamer gamer);

		Gamer GetRandomGamer(int minLevel);

		Gamer GetBestGamer();

		Gamer GetGamerByTelrilorId(long telrilorId);

		/// <summary>
		/// These lookups mirror the two keys of IGamerDao: telrilorId and userId.
		/// </summary>
		Gamer GetGamerByUserId(long userId);

		void AddFollower(Gamer gamer);

		void RemoveFollower(Gamer gamer);

		int GetAmountGamersReady();
	}
}
