using System.Collections.Generic;
using Commons.Models.Social;
using Commons.Preferences;

namespace Commons.Daos.Social
{
	/// <summary>
	/// Non-persistent cache Credentials dao
	/// </summary>
	public class CacheCredentialsDao : ICredentialsDao
	{
		/// <summary>
		/// Holds a single credentials object; every id maps to it.
		/// </summary>
		protected Credentials storedCredentials;

		/// <summary>
		/// Constructor
		/// </summary>
		public CacheCredentialsDao()
		{
		}

		/// <summary>
		/// Get the specified Credentials object.
		/// </summary>
		/// <param name='id'>
		/// Credentials ID for the Credentials to retrieve.
		/// </param>
		public Credentials Get (int id)
		{
			// The id is ignored; this returns the one stored value, null before Save or after
			// Delete.
			return storedCredentials;
		}

		/// <summary>
		/// Gets Credentials by network and social id.
		/// </summary>
		/// <param name="cred">Credentials</param>
		public KeyValuePair<int, Credentials>? Get (Credentials cred)
		{
			// Null when nothing is stored or the stored credentials are another user's; a match is
			// keyed by the current user id.
			if (storedCredentials == null || !storedCredentials.SameUser (cred)) return null;
			return new KeyValuePair<int, Credentials> ((int)GamePrefs.UserId, storedCredentials);
		}

		/// <summary>
		/// Gets a collection of Credentials.
		/// </summary>
		/// <param name="net">The network</param>
		public IDictionary<int, Credentials> GetAll (SocialNetwork net)
		{
			return GetAll ();
		}
		
		/// <summary>
		/// Gets a collection of Credentials.
		/// </summary>
		public IDictionary<int, Credentials> GetAll ()
		{
			IDictionary<int, Credentials> credentials = new Dictionary<int, Credentials> ();
			// One entry keyed by the current user id, none while nothing is stored.
			if (storedCredentials != null) credentials.Add ((int)GamePrefs.UserId, storedCredentials);
			return credentials;
		}
		
		/// <summary>
		/// Saves the credentials.
		/// </summary>
		/// <param name='id'>Appid of the saved credentials.
		/// <param name='credentials'>
		/// Credentials object to be persisted.
		/// </param>
		public void Save (int id, Credentials credentials)
		{
			// Replaces any earlier credentials regardless of id.
			storedCredentials = credentials;
		}
		
		/// <summary>
		/// Deletes the specified credentials.
		/// </summary>
		/// <param name='id'>
		/// The ID of the cred dentials to delete.
		/// </param>
		public void Delete (int id)
		{
			storedCredentials = null;
		}
	}
}
