/*
 * Anonymous social-network provider that hands sign-in to the backend connector and refuses every
 * social feature: friends, lookups, pictures, app requests and achievements. Assign
 * TelrilorConnector first, then call Init. Init subscribes to the connector's sign-in event, which
 * this service raises again as its own event. Dispose removes that subscription.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

using Commons.Backend;
using Commons.Events;
using Commons.Models.Social;
using Commons.Models.Users;
using Commons.Utils;

namespace Commons.Services.Social {
  public class AnonymousService : IDisposable, ISocialService {
      public AnonymousService() {
      }

      public event AuthenticationHandler AuthenticationDone;

      public ITelrilorConnector TelrilorConnector { get; set; }

      /// <inheritdoc />
      public void Init() {
          // Init must run after TelrilorConnector is assigned, or this subscription fails; each
          // call adds another handler, so calling it twice makes every backend sign-in event fire
          // AuthenticationDone twice.
          TelrilorConnector.AuthenticationDone += OnAuthentication;
      }

      /// <inheritdoc />
      public bool SupportAppRequest { get { return false; } }

      /// <inheritdoc />
      public bool Enabled { get { return true; } }

      /// <inheritdoc />
      public bool HasFriends { get { return false; } }

      /// <inheritdoc />
      public bool HasSocial { get { return false; } }

      /// <inheritdoc />
      public bool HasAnonymousSocial { get { return false; } }

      /// <inheritdoc />
      public bool HasAchievements { get { return false; } }

      /// <inheritdoc />
      public SocialNetwork SocialNetwork { get { return SocialNetwork.Anonymous; } }

      /// <inheritdoc />
      public AsyncResult<Credentials> Authenticate(bool forceDialog) {
          // forceDialog is ignored, and the result comes entirely from the connector's own
          // sign-in.
          return TelrilorConnector.Authenticate();
      }

      /// <inheritdoc />
      public AsyncResult<Credentials> RefreshToken(Credentials credentials) {
          // The given credentials come back unchanged, with no call to the backend, so a token is
          // never actually renewed here.
          return new AsyncResult<Credentials>(credentials);
      }

      /// <inheritdoc />
      public bool IsLoggedIn() {
          // This reports signed-in even before Authenticate has run, and Logout does nothing, so
          // it cannot serve as a session check.
          return true;
      }

      /// <inheritdoc />
      public void Logout() {
      }

      /// <inheritdoc />
      public AsyncResult<IList<SocialUser>> GetFriends(Credentials credentials, int timeout = 0) {
          return AsyncResultHelper.CreateError<IList<SocialUser>>("Not supported");
      }

      /// <inheritdoc />
      public AsyncResult<IList<SocialUser>> GetInvitableFriends(Credentials credentials, int timeout = 0) {
          return AsyncResultHelper.CreateError<IList<SocialUser>>("Not supported");
      }

      /// <inheritdoc />
      public AsyncResult<IList<SocialUser>> GetSocial(IList<string> socialIds, int timeout = 0) {
          return AsyncResultHelper.CreateError<IList<SocialUser>>("Not supported");
      }

      /// <inheritdoc />
      public AsyncResult<string> GetPictureOf(string socialId) {
          return AsyncResultHelper.CreateError<string>("GetPictureOf: not supported on: " + SocialNetwork.Name);
      }

      /// <inheritdoc />
      public void AppRequest(string message, string[] to = null, string filters = "", string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", string actionType = null, string objectId = null, Action<object, string> callback = null) {
      }

      /// <inheritdoc />
      public bool Achieve(Credentials credentials, string achievementId, bool silent) {
          // Returning false tells callers the achievement was not recorded.
          return false;
      }

      /// <inheritdoc />
      public void ShowAchievementsUI() {
      }

      /// <inheritdoc />
      public AsyncResult<IList<IAchievement>> GetAchievements(Credentials credentials) {
          return AsyncResultHelper.CreateError<IList<IAchievement>>("not implemented");
      }

      /// <summary>Fires the login event if someone subscribed to it.</summary>
      /// <param name="sender">Who asked to fire the event.</param>
      /// <param name="e">Event parameters.</param>
      protected void OnAuthentication(object sender, AuthenticationEventArgs e) {
          // Without this null check, raising the event with no subscribers would throw a
          // NullReferenceException. Subscribers receive this service as sender rather than the
          // connector.
          if ( AuthenticationDone != null ) {
              AuthenticationDone( this, e );
          }
      }

      /// <inheritdoc />
      public void Dispose() {
          // The connector must still be assigned here, or this throws. If Init ran twice, one
          // Dispose removes only one of the two handlers, and events keep arriving.
          TelrilorConnector.AuthenticationDone -= OnAuthentication;
      }
  }
}
