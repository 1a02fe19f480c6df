/*
 * Adapts a Google+ client to the app's social adapter contract on mobile. Init creates the Android
 * client with the default scope. Every other call goes through that client, so Init must run
 * first. Login maps the client's credentials to SocialData. Friend lists pass through unchanged,
 * and app requests become a share.
 */
using Facebook.MiniJSON;
using SocialNetworking;
using System.Collections.Generic;
using Calnorex.Commons.Models.Socials;
using Calnorex.Commons.Profiles;
using Calnorex.Commons.Services.Socials.Controllers;
using Calnorex.Commons.Utils.Threading;

namespace Calnorex.Commons.Services.Socials.Adapters.GooglePlus
{
    public class MobileGooglePlusSocialAdapter : BaseGooglePlusSocialAdapter
    {
        private IGooglePlusClient client;

        public MobileGooglePlusSocialAdapter()
        {
        }

        public override void Init()
        {
            this.client = new GooglePlusAndroid();
            this.client.Init(DEFAULT_SCOPE);
        }
        #region ISocialAdapter implementation

        public override bool IsEnabled
        {
            get
            {
                return base.IsEnabled;
            }
        }

        public override AsyncResult<SocialData> Login(bool forceDialog)
        {
            // The wrapper turns the client's GooglePlusCredentials result into SocialData through
            // MapCredentials.
            return new AsyncResultWrapper<GooglePlusCredentials, SocialData>(client.Login(forceDialog), MapCredentials);
        }

        public override AsyncResult<IList<SocialUser>> GetFriendsWithApp(Credentials credentials)
        {
            // The credentials argument is not used; the client's own result is returned directly.
            return client.GetFriends();
        }

        public override AsyncResult<IList<SocialUser>> GetFriendsWithoutApp(Credentials credentials)
        {
            return client.GetInvitableFriends();
        }

        #endregion

        #region ISocialAdapterRequests implementation

        public override bool SupportRequests()
        {
            return true;
        }

        public override AsyncResult<bool> SendAppRequests(IList<string> socialIds, string title, string message, string actionType,
            string objectId)
        {
            // Only message and socialIds are sent, with the market URL; title, actionType and
            // objectId are ignored.
            client.Share(message, ProfileSettings.MarketPublicUrl, socialIds);
            // The result is true at once and does not reflect whether the share succeeded.
            return new AsyncResult<bool>(true);
        }

        #endregion

        protected void RemoveEventListeners()
        {
            if (client != null)
            {
            }
        }

        public void Dispose()
        {
            RemoveEventListeners();
        }
    }
}
