/*
 * Social client contract: initialize with scopes, log in or out, and refresh tokens. It also
 * fetches friends and invitable friends, shows achievements, unlocks them and shares. Login, token
 * refresh and friend lookups return AsyncResult instead of plain values.
 */
using System.Collections.Generic;

using Commons.Utils;
using Commons.Models.Users;

namespace SocialNetworking
{
	public interface IGooglePlusClient
	{
		bool Enabled { get; }
		bool NativeFriends { get; }

		void Init(string[] scopes);

		AsyncResult<GooglePlusCredentials> Login(bool forceDialog);
		AsyncResult<string> RefreshToken(string account);
		void Logout();
		bool IsLoggedIn();

		AsyncResult<IList<SocialUser>> GetFriends();
		AsyncResult<IList<SocialUser>> GetInvitableFriends();

		void ShowAchievementsUI();
		void Achieve(string achievementId);
		void Share(string message, string url, string[] ids);
	}
}
