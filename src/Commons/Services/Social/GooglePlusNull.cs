/*
 * Stands in for the Google Plus client where there is no native one. Both flags read false. Login,
 * RefreshToken and the two friend lists return an already-failed AsyncResult with a message. The
 * UI, achievement, share and logout calls only write a log line. GooglePlusService starts with
 * this class and keeps it after Init on any platform but Android.
 */
using Commons.Models.Users;
using Commons.Utils;
using SocialNetworking;
using System.Collections.Generic;
using UnityEngine;

namespace Commons.Services.Social
{
	internal class GooglePlusNull : IGooglePlusClient
	{
		#region IGooglePlusClient implementation

		public GooglePlusNull()
		{
		}

		/// <summary>
		/// False here is what GooglePlusService.Enabled reports whenever this class is its client.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Because this is false, GooglePlusService.GetFriends and GetInvitableFriends return their
		/// own error without ever calling the two friend methods below.
		/// </summary>
		public bool NativeFriends 
		{
			get
			{
				return false;
			}
		}

		public void Init(string[] scopes){}

		public AsyncResult<GooglePlusCredentials> Login(bool forceDialog)
		{
			return AsyncResultHelper.CreateError<GooglePlusCredentials>("Login not supported in GooglePlusNull");
		}

		public bool IsLoggedIn()
		{
			return false;
		}

		public AsyncResult<string> RefreshToken(string account)
		{
			return AsyncResultHelper.CreateError<string>("Not implemented");
		}

		public void Logout()
		{
			Debug.Log("GooglePlusNull logout");
		}

		public AsyncResult<IList<SocialUser>> GetFriends()
		{
			return AsyncResultHelper.CreateError<IList<SocialUser>>("GetFriends not supported in GooglePlusNull");
		}

		public AsyncResult<IList<SocialUser>> GetInvitableFriends()
		{
			return AsyncResultHelper.CreateError<IList<SocialUser>>("GetFriends not supported in GooglePlusNull");
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("GooglePlusNull ShowAchievementsUI");
		}

		public void Achieve(string achievementId)
		{
			Debug.LogFormat("GooglePlusNull Achieve {0}", achievementId);
		}
		
		/// <summary>
		/// ids must be non-null, since string.Join throws ArgumentNullException on a null array.
		/// </summary>
		public void Share(string message, string url, string[] ids)
		{
            Debug.LogFormat("GooglePlusNull Share {0} - {1} with {2}", message, url, string.Join(", ", ids));
		}

		#endregion
	}
}
