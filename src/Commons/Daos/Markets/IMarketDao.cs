/*
 * Persists market trucks, addressed by seller user id plus market id, and their offers, which add
 * a slot number to that key.
 */
using Commons.Models.Markets;
using System.Collections.Generic;

namespace Commons.Daos.Markets
{
	public interface IMarketDao
	{
		void Save(MarketTruck marketTruck);

		void Delete(MarketTruck marketTruck);

		MarketTruck Get(long sellerUserId, int marketId);

		IEnumerable<MarketTruck> GetAll();

		/// <summary>
		/// Returns trucks keyed by string, unlike the numeric pair that Get takes.
		/// </summary>
		Dictionary<string, MarketTruck> GetCache();

		void Delete(long sellerUserId, int marketId);

		void SaveOffer(MarketOffer marketOffer);

		void DeleteOffer(MarketOffer marketOffer);

		MarketOffer GetOffer(long sellerUserId, int marketId, int slot);

		void DeleteByMarketId(int marketId);
	}
}
