/*
 * Stores Credentials under integer ids and lists them, optionally filtered by SocialNetwork.
 */
using System.Collections.Generic;
using Commons.Models.Social;

namespace Commons.Daos.Social {
	public interface ICredentialsDao {
		Credentials Get(int id);
		/// <summary>
		/// The nullable result lets the lookup report that no stored entry matches.
		/// </summary>
		KeyValuePair<int, Credentials>? Get(Credentials cred);
		IDictionary<int, Credentials> GetAll(SocialNetwork net);
		IDictionary<int, Credentials> GetAll();
		void Save(int id, Credentials credentials);
		void Delete(int id);
	}
}
