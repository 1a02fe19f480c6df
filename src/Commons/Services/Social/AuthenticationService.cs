/*
 * Signs players in through pluggable social network services and keeps the local user, credentials
 * and session in step with the backend. Authenticate picks the service registered for a network,
 * while AuthenticateWithCredentials sends a native login to the backend; a coroutine then waits
 * for the reply, stores credentials and session, and switches the active user or raises a merge
 * event. The current user is whatever GamePrefs.UserId holds, so the current credentials and
 * current network both come from the credentials DAO entry for that id. Friend lists and social
 * profiles are fetched asynchronously, converted between social ids and Telrilor ids through
 * TelrilorSocialConverter, and cached. User changes and account removal are deferred through
 * BackendConnector.CallWhenIdle; they then clear caches and timers and reload the loading scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Commons.Backend;
using Commons.Daos;
using Commons.Daos.Backend;
using Commons.Daos.Social;
using Commons.Daos.Users;
using Commons.Events;
using Commons.Models.Social;
using Commons.Models.Settings;
using Commons.Models.Stats;
using Commons.Models.Users;
using Commons.Preferences;
using Commons.Services.Incidents;
using Commons.Services.Social;
using Commons.Services.Stats;
using Commons.Services.Timers;
using Commons.Services.Unity;
using Commons.Utils;
using UnityEngine;

namespace Commons.Services.Social {
	public class AuthenticationService : IDisposable, IAuthenticationService {
		/// <summary>
		/// Timeout passed both to the social service's friend queries and to the result object
		/// GetFriends hands back.
		/// </summary>
		private const int FRIENDS_TIMEOUT = 10000;

		public IBackendConnector BackendConnector;
		public ICredentialsDao CredentialsDao;
		public IUserDao UserDao;
		public ISessionDao SessionDao;
		public ITimerManager TimerManager;
        public ICoroutineRunner CoroutineRunner;
		public TelrilorSocialConverter TelrilorSocialConverter;
		public IPersistenceManager PersistenceManager;
        public IUserStatsService UserStatsService;
        public IIncidentService IncidentService;

        public Dictionary<string, ISocialService> SocialServices { get; set; }

        public event AuthenticationHandler AuthenticationDone;
        /// <summary>
        /// Derived on each read from the stored credentials of GamePrefs.UserId; with no
        /// credentials for that id the network is Anonymous.
        /// </summary>
        public SocialNetwork CurrentSocialNetwork {
			get {
				Credentials credentials = GetCurrentCredentials();
				return credentials != null ? credentials.Network : SocialNetwork.Anonymous;
			}
		}

		// caches
		private DictionaryCacheDao<long, TelrilorSocialUser> TelrilorSocialUserCacheByTelrilorId = new ObjectCacheDao<long, TelrilorSocialUser>(u => u.TelrilorId);

		/// <summary>
		/// Successful friend results, handed back as-is by GetFriends and GetInvitableFriends until
		/// Authenticate clears them.
		/// </summary>
		private AsyncResult<IList<SocialUser>> LastInvitableFriends;
		private AsyncResult<IList<TelrilorSocialUser>> LastFriends;

        public event UserChangedHandler UserChanged;
        public event UserChangedHandler UserInited;
		public event StartMergeUsersHandler StartMergeUsers;

		private void OnAuthenticationDone(AuthenticationEventArgs e) {
			// Copied to a local first so an unsubscribe between the null check and the call cannot
			// cause a null invocation.
			var authenticationDone = AuthenticationDone;
			if (authenticationDone != null) authenticationDone(this, e);
		}

        /// <summary>
        /// Checks run in this order: log out of the target network, drop cached friend results,
        /// reuse existing anonymous credentials, and only then require an enabled service.
        /// </summary>
        public AsyncResult<Credentials> Authenticate(SocialNetwork socialNetwork, bool forceDialog = false) {
            ISocialService service = GetSocialNetworkService(socialNetwork);
            Debug.LogFormat("AuthenticationService.Authenticate(socialNetwork: {0}, forceDialog: {1})", socialNetwork.Name, forceDialog);
            if (service != null) {
                service.Logout();
            }
            
	        // A pending friends request is failed so its waiters finish, and the cache is emptied
	        // so the next request fetches friends for the new account.
	        if (LastInvitableFriends != null) {
		        if (LastInvitableFriends.HasPendingResult) {
			        Debug.LogWarning("LastInvitableFriends has pending result. Ignore it because Authenticate");
			        LastInvitableFriends.SetError("LastInvitableFriends has pending result");
		        }
		        LastInvitableFriends = null;
	        }
			if (LastFriends != null) {
				if (LastFriends.HasPendingResult) {
					Debug.LogWarning("LastFriends has pending result. Ignore it because Authenticate");
					LastFriends.SetError("LastFriends has pending result");
				}
				LastFriends = null;
			}

	        var credentials = this.CredentialsDao.GetAll(socialNetwork);
	        bool alreadyHasAccount = credentials.Count > 0;
	        // Reusing anonymous credentials happens before the service checks, so it succeeds even
	        // with no Anonymous service registered; with several anonymous accounts, the first key
	        // in enumeration order wins.
	        if (socialNetwork == SocialNetwork.Anonymous && alreadyHasAccount) {
		        Debug.Log ("Going to Authenticate Anonymous and we already have anonymous credentials. Use them.");
		        var enumerator = credentials.Keys.GetEnumerator ();
		        enumerator.MoveNext ();
		        int userId = enumerator.Current;
		        Credentials cred = credentials [userId];

				return new AsyncResult<Credentials>(cred);
	        }
			Debug.LogFormat("Going to Authenticate {0}. Already have account? {1}", socialNetwork, alreadyHasAccount);
            if (service == null) {
                return AsyncResultHelper.CreateError<Credentials>(string.Format("There is no ISocialNetworkManager registered for {0}", socialNetwork));
            }
            if (!service.Enabled) {
				return AsyncResultHelper.CreateError<Credentials>(string.Format("Cannot use {0} Social Network because it is not enabled", socialNetwork.Name));
            }
            return service.Authenticate(forceDialog);
        }

		public Session GetCurrentSession(){
			return this.SessionDao.Get();
		}
		
		/// <summary>
		/// Polls the login result once per frame; its outcome goes both to the AuthenticationDone
		/// event and to the caller's result.
		/// </summary>
		private IEnumerator WaitAndUpdateUser(AsyncResult<Credentials> result, AsyncResult<NativeLoginEventArgs> loginResult){
			while (loginResult.HasPendingResult) {
				yield return null;
			}

			Debug.LogFormat("AuthenticationService.HandleLoginDone. HasData={0}", loginResult.HasData);
			if (loginResult.HasError) {
				OnAuthenticationDone(new AuthenticationEventArgs(loginResult.Error));
				result.SetError(loginResult.Error);
				yield break;
			}
			NativeLoginEventArgs e = loginResult.Data;
			Debug.LogFormat("AuthenticationService.HandleLoginDone. Data success {0} session {1}", e.Success, e.Session);
			// On success the credentials and session are stored, and the user is switched before
			// the event fires and result is filled.
			if (e.Success) {
				UpdateUser((int) e.Session.UserId, e.Credentials, e.Session);
			} else if (e.HasOtherAccount) {
				// we have a different account into the device, need to merge the accounts.
				// confirm with the user and send the response
				string jsonString = Regex.Unescape(e.Message);
				Debug.LogFormat("try to parse expected JSON={0}", jsonString);
				Dictionary<string, object> mergeData = JSONHelper.Parse(jsonString);

                UserStats localStats = this.UserStatsService.GetStats();
                var mergeUsersDef = MergeUsersDefinition.Parse(mergeData, localStats, e.Credentials);
				Debug.LogFormat("User Need merge its accounts={0}", mergeUsersDef);
				var startMerge = StartMergeUsers;
				if (startMerge != null) {
					startMerge.Invoke(this, new MergeUsersEventArgs(mergeUsersDef));
				} else {
					result.SetError("Merge users conflict not handled");
				}

				yield break; 
			}

			// Reached only for success, or for failure without another account.
			if (e.Success) {
				OnAuthenticationDone(new AuthenticationEventArgs(e.Credentials));
				result.FillData(e.Credentials);
			} else {
				OnAuthenticationDone(new AuthenticationEventArgs(e.Message));
				result.SetError(e.Message);
			}
		}

		/// <summary>
		/// Authenticate with server and return a Telrilor Access Token. Check result.HasData to see if the user has 
		/// successfully authenticated
		/// </summary>
		public AsyncResult<Credentials> AuthenticateWithCredentials(Credentials credentials, MergeAction mergeAction = null) {
		    // Returns at once; WaitAndUpdateUser completes the result when the backend login
		    // answers.
		    var result = new AsyncResult<Credentials>();
			var loginResult = BackendConnector.NativeLogin(credentials, mergeAction);
			CoroutineRunner.Execute(WaitAndUpdateUser(result, loginResult));
			return result;
		}

		public void ResetMessages() {
			this.BackendConnector.ResetMessages();
		}

        /// <summary>
        /// Expects a service registered for the current network. The token refresh runs in the
        /// background, while backend init and UserInited happen right away without waiting for it.
        /// </summary>
        public void InitCurrentUser() {
            Credentials credentials = GetCurrentCredentials();
            ISocialService social = GetCurrentSocialNetworkService();
            var newCredentialsResult = social.RefreshToken(credentials);
            // The user id and old credentials are captured now, so the refreshed token is saved
            // for this user even if GamePrefs.UserId changes meanwhile.
            CoroutineRunner.Execute(DoUpdateToken(newCredentialsResult, (int) GamePrefs.UserId, credentials));
            BackendConnector.InitCurrentUser();
	        var userInited = UserInited;
	        if (userInited != null) {
		        userInited(this, new UserChangedEventArgs(GamePrefs.UserId));
	        }
        }

        /// <summary>
        /// Saves only when the refresh returns data; on error the stored credentials are left as
        /// they were.
        /// </summary>
        private IEnumerator DoUpdateToken(AsyncResult<Credentials> newCredentialsResult, int userId, Credentials credentials) {
            while (newCredentialsResult.HasPendingResult) {
                yield return null;
            }
            if (newCredentialsResult.HasData) {
                Credentials newCredentials = newCredentialsResult.Data;
                CredentialsDao.Save(userId, newCredentials);
            }
        }
		
		public void Logout() {
			SocialNetwork network = this.CurrentSocialNetwork;
			// Anonymous has no logout; any other network is logged out through its own service.
			if (network == SocialNetwork.Anonymous) {
				Debug.LogWarning("Cannot logout from Anonymous network");
				return;
			}
			ISocialService social = GetSocialNetworkService(network);
			social.Logout();
		}

        public List<SocialNetwork> GetSocialNetworks() {
            // Lists every registered network, enabled or not; GetEnabledSocialNetworks filters on
            // Enabled.
            List<SocialNetwork> nets = new List<SocialNetwork>(this.SocialServices.Count);
            foreach (ISocialService sns in SocialServices.Values) {
                nets.Add(sns.SocialNetwork);
            }
            return nets;
        }

        public List<SocialNetwork> GetEnabledSocialNetworks() {
            List<SocialNetwork> nets = new List<SocialNetwork>(this.SocialServices.Count);
            foreach (ISocialService sns in SocialServices.Values) {
                if (sns.Enabled){
                    nets.Add(sns.SocialNetwork);
                }
            }
            return nets;
        }
		
		private ISocialService GetCurrentSocialNetworkService() {
			return GetSocialNetworkService(CurrentSocialNetwork);
		}

        public ISocialService GetSocialNetworkService(SocialNetwork socialNetwork) {
            ISocialService socialNetworkManager;
            // Services are keyed by the network's Name. This returns null when the map is unset or
            // has no entry for that name.
            if (SocialServices != null && SocialServices.TryGetValue(socialNetwork.Name, out socialNetworkManager)) {
                return socialNetworkManager;
            }
            return null;
        }

        public User GetCurrentUser() {
			return this.UserDao.Get((int) GamePrefs.UserId);
		}

		public Credentials GetCurrentCredentials() {
			// GamePrefs.UserId is cast to int here, because the credentials and user DAOs are
			// keyed by int.
			int myId = (int)GamePrefs.UserId;
			return this.CredentialsDao.Get(myId);
		}

		public AsyncResult<bool> InviteFriends(IList<string> socialIds, SocialInvitation socialInvitation) {
			return SendAppRequests(socialIds, socialInvitation.Title, socialInvitation.Message);
		}

		public AsyncResult<bool> SendToFriends(IList<string> socialIds, SocialInvitation socialInvitation){
			// Send and ask-for requests carry an action type and the product object id;
			// InviteFriends passes neither.
			return SendAppRequests(socialIds, socialInvitation.Title, socialInvitation.Message, "send", GameSettings.ProductObjectId);
		}

		public AsyncResult<bool> AskForFriends(IList<string> socialIds, SocialInvitation socialInvitation){
			return SendAppRequests(socialIds, socialInvitation.Title, socialInvitation.Message, "askfor", GameSettings.ProductObjectId);
		}
		/// <summary>
		/// Without app-request support this returns an already completed false. Otherwise the
		/// callback reports true exactly when the error string is null or empty, and the data it
		/// receives is ignored.
		/// </summary>
		private AsyncResult<bool> SendAppRequests(IList<string> socialIds, string title, string message, string actionType = null, string objectId = null) {
            ISocialService social = GetCurrentSocialNetworkService();
            if (!social.SupportAppRequest) {
                return new AsyncResult<bool>(false);
            }
			Debug.LogFormat("Going to make social request {0} to {1}", actionType, socialIds);
			var result = new AsyncResult<bool>();
			social.AppRequest (message, socialIds.ToArray(), string.Empty, new string[0], null, string.Empty, title, actionType, objectId,
			                                 (data, error) => {
				result.FillData(string.IsNullOrEmpty(error));
			}
			);
			return result;
		}

		public bool HasFriends {
			get { return GetCurrentSocialNetworkService().HasFriends; }
		}

        public bool SupportAppRequest {
            get { return GetCurrentSocialNetworkService().SupportAppRequest; }
        }

		public AsyncResult<IList<TelrilorSocialUser>> GetFriends() {
			var social = GetCurrentSocialNetworkService();
			// The cache is checked before friend support is checked. LastFriends is only assigned
			// after it has been filled, so a cached value is always complete.
			if (LastFriends != null && !LastFriends.HasError) {
				return LastFriends;
			}
			// Networks without friends support yield a completed result whose data is null, not an
			// error.
			if (!this.CanGetFriends(social)) return new AsyncResult<IList<TelrilorSocialUser>>(null);
			var socialResult = social.GetFriends(GetCurrentCredentials(), FRIENDS_TIMEOUT);
			var telrilorResult = new AsyncResult<IList<TelrilorSocialUser>>(FRIENDS_TIMEOUT);
			CoroutineRunner.Execute(FetchTELRILORInfo(social, socialResult, telrilorResult));
			return telrilorResult;
		}

		public AsyncResult<IList<SocialUser>> GetInvitableFriends() {
			var social = GetCurrentSocialNetworkService();
			// WaitingInvitableFriends stores this same result object once it has succeeded, so
			// later callers share it.
			if (LastInvitableFriends != null && !LastInvitableFriends.HasError) {
				return LastInvitableFriends;
			}
			if (!this.CanGetFriends(social)) return new AsyncResult<IList<SocialUser>>(null);
			var socialResult = social.GetInvitableFriends(GetCurrentCredentials(), FRIENDS_TIMEOUT);
			CoroutineRunner.Execute(WaitingInvitableFriends(social, socialResult));
			return socialResult;
		}

        public AsyncResult<string> GetPictureOf(SocialNetwork net, string socialId) {
            var social = this.GetSocialNetworkService(net);
            if (social == null) {
				return AsyncResultHelper.CreateError<string>("GetPictureOf: cannot find service for network: " + net.Name);
            }
            return social.GetPictureOf(socialId);
        }

		public AsyncResult<TelrilorSocialUser> GetSocial(long telrilorId) {
			// When every id is cached, the inner result is already filled and the single user
			// comes back synchronously; otherwise DoGetSocialWrapper forwards the answer once it
			// arrives.
			var inner = GetSocial(new long[] { telrilorId });
			if (inner.HasData) {
				TelrilorSocialUser socialUser = inner.Data.FirstOrDefault();
				return new AsyncResult<TelrilorSocialUser>(socialUser);
			}
			var result = new AsyncResult<TelrilorSocialUser>();
			CoroutineRunner.Execute(DoGetSocialWrapper(inner, result));
			return result;
		}

		protected bool CanGetFriends(ISocialService social){
			if (!social.HasFriends) {
				var warning = "Current Social Network " + CurrentSocialNetwork + " do NOT support friends";
				Debug.LogWarning(warning);
				return false;
			}
			return true;
		}

		protected IEnumerator DoGetSocialWrapper(AsyncResult<IList<TelrilorSocialUser>> inner, AsyncResult<TelrilorSocialUser> result){
			while (inner.HasPendingResult) {
				yield return null;
			}
			if (inner.HasData) {
				TelrilorSocialUser socialUser = inner.Data.FirstOrDefault();
				result.FillData(socialUser);
			} else {
				result.SetError(inner.Error);
			}
		}

        /// <summary>
        /// Splits the ids into cached and uncached. For example, with ids [5, 9] where only 5 is
        /// cached, resultList starts as [user 5], only 9 is looked up, and its user is appended
        /// afterwards.
        /// </summary>
        public AsyncResult<IList<TelrilorSocialUser>> GetSocial(IList<long> telrilorIds, bool forceAppUser = false) {
            // check cache for objects
            var resultList = new List<TelrilorSocialUser>();
			var notCachedTelrilorIds = new List<long>();
			foreach (long telrilorId in telrilorIds) {
				var cached = this.TelrilorSocialUserCacheByTelrilorId.Get(telrilorId);
                if (cached != null) {
                    // forceAppUser changes the shared cached object, so the flag also shows in
                    // later lookups.
                    if (forceAppUser) {
                        cached.AppInstalled = true;
                    }
                    resultList.Add(cached);
                } else {
                    notCachedTelrilorIds.Add(telrilorId);
                }
            }
            if (notCachedTelrilorIds.Count == 0) {
                return new AsyncResult<IList<TelrilorSocialUser>>(resultList);
            }
			var result = new AsyncResult<IList<TelrilorSocialUser>>();

            this.TelrilorSocialConverter.ToSocialId(notCachedTelrilorIds, socialInfo => {
                // A null conversion means no social ids are known, so the whole request fails.
                if (socialInfo == null) {
                    string error = "Telrilor-to-Social conversion failed";
                    Debug.LogError(error);
					result.SetError(error);
                    return;
                }
				// Cached users are already in resultList; fetched users are added after them, so
				// the order may differ from telrilorIds.
				CoroutineRunner.Execute(DoGetSocial(result, resultList, socialInfo, forceAppUser));
            });
            return result;
        }

        /// <summary>
        /// Groups ids by network so each network can be queried once in a batch, then fills the
        /// caller's result with the cached and fetched users together.
        /// </summary>
        private IEnumerator DoGetSocial(AsyncResult<IList<TelrilorSocialUser>> result, List<TelrilorSocialUser> resultList, IDictionary<long, IDictionary<SocialNetwork, string>> socialInfo, bool forceAppUser = false) {
	        // Convert map into a by net lists in order to get each result by net in batch
	        var socialByNet = new Dictionary<SocialNetwork, IDictionary<long, string>>();
	        foreach (var telrilorPair in socialInfo) {
		        foreach (var pair in telrilorPair.Value) {
			        SocialNetwork net = pair.Key;
				    string socialId = pair.Value;
			        IDictionary<long, string> socialByTelrilor;
			        if (!socialByNet.TryGetValue(net, out socialByTelrilor)) {
				        socialByTelrilor = new Dictionary<long, string>();
						socialByNet.Add(net, socialByTelrilor);
			        }
			        socialByTelrilor.Add(telrilorPair.Key, pair.Value);
			        // Only the first network listed for each Telrilor id is used. An id mapped to
			        // networks X and Y is fetched only through whichever comes first in
			        // enumeration.
			        break;
		        }
	        }
	        foreach (SocialNetwork net in socialByNet.Keys) {
		        var socialService = GetSocialNetworkService(net);
		        // Ids on networks with no registered service are dropped without error and are
		        // missing from the result.
		        if (socialService == null) continue;

		        var socialByTelrilor = socialByNet[net];
				var telrilorIds = new List<long>(socialByTelrilor.Keys);
				var socialIds = new List<string>(socialByTelrilor.Values);
                bool sameNet = net == CurrentSocialNetwork;
                // The current network must support HasSocial, and any other network must support
                // HasAnonymousSocial; ids on unsupported networks are skipped.
                if ((sameNet && !socialService.HasSocial) || (!sameNet && !socialService.HasAnonymousSocial)) continue;
                AsyncResult<IList<SocialUser>> socialResult = socialService.GetSocial(socialIds);
		        // Networks are queried one after another, each one waited on before the next
		        // starts.
		        while (socialResult.HasPendingResult) {
			        yield return null;
		        }
		        // One failing network fails the whole result, although users fetched from earlier
		        // networks stay in the cache.
		        if (!socialResult.HasData) {
			        var errorMessage = String.Format("SocialService {0} GetSocial failed for socialIds={1}; error={2}", net.Name, String.Join(",", socialIds.ToArray()), socialResult.Error);
			        Debug.LogError(errorMessage);
			        result.SetError(errorMessage);
			        yield break;
		        }
		        // create a Telrilor object for each, paired by social id (the network's order may differ)
		        for (var i = 0; i < socialResult.Data.Count; i++) {
			        var social = socialResult.Data [i];
			        // Maps back by position of the social id. With socialIds ["a", "b"] and
			        // telrilorIds [3, 8], a returned user "b" gets id 8 whatever order the network
			        // answered in.
			        var telrilorId = telrilorIds [socialIds.IndexOf(social.SocialId)];
			        var telrilorUser = new TelrilorSocialUser(social, telrilorId);
			        if (forceAppUser) {
				        telrilorUser.AppInstalled = true;
			        }
			        TelrilorSocialUserCacheByTelrilorId.Insert(telrilorUser);
			        resultList.Add(telrilorUser);
		        }
	        }
	        // resultList is the same list built in GetSocial, so cached users come first and
	        // fetched ones follow.
	        result.FillData(resultList);
        }

	    /// <summary>
	    /// Turns the network's friend list into Telrilor users, failing if the active network
	    /// changed while the list was loading.
	    /// </summary>
	    private IEnumerator FetchTELRILORInfo(ISocialService socialService, AsyncResult<IList<SocialUser>> socialResult, AsyncResult<IList<TelrilorSocialUser>> telrilorResult) {
            while (socialResult.HasPendingResult) {
                yield return null;
            }
            if (socialResult == null || socialResult.HasError || socialService.SocialNetwork != CurrentSocialNetwork) {
                telrilorResult.SetError(socialResult.HasError ? socialResult.Error : "Social network changed");
                yield break;
            }

			// Must convert to social id to telrilor id before
			var socialIds = new List<string>(socialResult.Data.Count);
			foreach (SocialUser sUser in socialResult.Data) {
				socialIds.Add(sUser.SocialId);
			}
	        // Telrilor ids are looked up for the whole friend list in one call, in the same order
	        // as socialResult.Data.
	        TelrilorSocialConverter.ToTelrilorId(socialService.SocialNetwork, socialIds, telrilorIds => {
				// The id conversion answers later, so the network is checked again. A reply for a
				// network the player has since left fails the result, and LastFriends keeps its old
				// value.
				if (socialService.SocialNetwork != CurrentSocialNetwork) {
					Debug.Log ("Ignoring old toTelrilorIds response");
					telrilorResult.SetError("Social network changed");
					return;
				}
				if (telrilorIds == null) {
					telrilorResult.SetError("No telrilor ids found");
					return;
				}
				var list = new List<TelrilorSocialUser>(socialResult.Data.Count);
				// telrilorIds is read by position and must line up with socialResult.Data. Entries
				// with id 0 are left out, so the list can be shorter than the friends list.
				for (int i = 0; i < socialResult.Data.Count; i++) {
					// For example, friends [A, B, C] with ids [12, 0, 40] give [A as 12, C as 40],
					// leaving out B, which has no Telrilor account.
					long telrilorId = telrilorIds[i];
					// skip if not found telrilor user
					if (telrilorId == 0) continue;

					var telrilorUser = new TelrilorSocialUser(socialResult.Data[i], telrilorId);
					list.Add(telrilorUser);
					TelrilorSocialUserCacheByTelrilorId.Insert(telrilorUser);
				}
				telrilorResult.FillData(list);
				// Cached only after success, so failed or abandoned fetches are retried on the
				// next GetFriends call.
				LastFriends = telrilorResult;
			});
		}

		private IEnumerator WaitingInvitableFriends(ISocialService socialService, AsyncResult<IList<SocialUser>> socialResult) {
			while (socialResult.HasPendingResult) {
				yield return null;
			}
            // Caching is skipped on error or when the active network changed; callers still hold
            // socialResult itself.
            if (socialResult == null || socialResult.HasError || socialService.SocialNetwork != CurrentSocialNetwork) {
                yield break;
            }
			LastInvitableFriends = socialResult;
		}

		protected void RemoveListeners() {
		}

		/// <summary>
		/// Update user, credentials and session.
		/// Change user if userId is different
		/// </summary>
		/// <returns><c>true</c>, if new or old current user, <c>false</c> if the current user is different.</returns>
		protected bool UpdateUser(int userId, Credentials credentials, Session session = null) {
			// Reading the old credentials before saving tells whether this user is new on the
			// device, which then becomes firstTimeInDevice.
			Credentials oldCredentials = this.CredentialsDao.Get(userId);
            this.CredentialsDao.Save(userId, credentials);
			if (session != null) {
				this.SessionDao.Save(userId, session);
			}
            return SwitchUser(userId, oldCredentials == null);
        }

        /// <summary>
        /// Returns true when a different non-zero user was active and the switch is deferred, and
        /// false when the switch happens at once.
        /// </summary>
        protected bool SwitchUser(int userId, bool firstTimeInDevice) {
            if (GamePrefs.UserId != 0 && GamePrefs.UserId != userId) {
				Debug.LogFormat("User change detected. {0} -> {1}", GamePrefs.UserId, userId);
                // schedule clean up, DB cleanup and restart
				this.BackendConnector.CallWhenIdle(() => {
					GamePrefs.UserId = userId;

					PersistenceManager.ClearCaches();
					TimerManager.Clear();
					InitCurrentUser();
					UserChangedHandler userChanged = this.UserChanged;
					if (userChanged != null) {
                        userChanged(this, new UserChangedEventArgs(userId, firstTimeInDevice));
					}
					Application.LoadLevel("LoadingScene");
				});
                return true;
            } else {
				// With no user yet (id 0) or the same user, the switch happens at once with no
				// cleanup or reload.
				GamePrefs.UserId = userId;
                Debug.LogFormat("Going to init current user: {0}", GamePrefs.UserId);
                InitCurrentUser();
				UserChangedHandler userChanged = this.UserChanged;
				if (userChanged != null) {
					userChanged(this, new UserChangedEventArgs(userId, firstTimeInDevice));
				}
            }
			return false;
		}

        public void DisableCurrentUser() {
            // Deferred until the backend is idle. Deleting first keeps the removed account from
            // being picked again, and with no anonymous account left FirstOrDefault yields 0,
            // which becomes the new user id.
            this.BackendConnector.CallWhenIdle(() => {
				// cleanup
				this.CredentialsDao.Delete((int)GamePrefs.UserId);
				// get other account already created to use
				int newUserId = this.CredentialsDao.GetAll(SocialNetwork.Anonymous).Keys.Where(a => true).FirstOrDefault();
				// Records the id of the account switched to, which is 0 when none was left.
				this.IncidentService.SaveIncident("del_usr", new JSONObject().Add("new", (long) newUserId).ToString(), true);
				this.BackendConnector.DiscardMessages();
				PersistenceManager.ClearCaches();
				TimerManager.Clear();
				GamePrefs.UserId = newUserId;

				Application.LoadLevel ("LoadingScene");
            });
        }

		public void Dispose(){
			// Disposal only calls RemoveListeners.
			RemoveListeners();
		}
	}
}
