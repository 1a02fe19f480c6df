using Commons.Events;

namespace Commons.Game.Facades {
    /// <summary>
    /// Social entry point for screens. The token screen only keeps a reference to it. A login whose
    /// identity belongs to another account opens the merge popup, whose choice completes it.
    /// </summary>
    public class SocialFacade {
        public PopupManager PopupManager {
            protected get;
            set;
        }

        /// <summary>
        /// Subscribed to the authentication service's StartMergeUsers.
        /// </summary>
        public void OnStartMergeUsers(object sender, MergeUsersEventArgs e) {
            SocialMergeConfirmationPopup popup = PopupManager.CreatePopup<SocialMergeConfirmationPopup>(SocialMergeConfirmationPopup.PopupPrefabName);
            popup.MergeUsersDef = e.MergeUsersDef;
            PopupManager.ShowPopup(popup);
        }
    }
}
