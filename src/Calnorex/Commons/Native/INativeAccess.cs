using Commons.Models.Profiles;
using Calnorex.Commons.Utils.Threading;

namespace Calnorex.Commons.Native
{
    /// <summary>
    /// Reports device and app details from the platform and handles sharing and permission
    /// requests. Version, PackageName and DeviceId each come with a Has flag, so callers check the
    /// flag before relying on the value. The Check methods answer synchronously, while the Request
    /// methods return async results and can force the dialog to show again.
    /// </summary>
    public interface INativeAccess
    {
        /// <summary>
        /// Gets a value indicating whether this instance has version.
        /// </summary>
        /// <value><c>true</c> if this instance has version; otherwise, <c>false</c>.</value>
        bool HasVersion { get; }

        /// <summary>
        /// Gets version.
        /// </summary>
        /// <value>Version.</value>
        string Version { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has package name.
        /// </summary>
        /// <value><c>true</c> if this instance has package name; otherwise, <c>false</c>.</value>
        bool HasPackageName { get; }

        /// <summary>
        /// Gets the name of the package.
        /// </summary>
        /// <value>The name of the package.</value>
        string PackageName { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has device identifier.
        /// </summary>
        /// <value><c>true</c> if this instance has device identifier; otherwise, <c>false</c>.</value>
        bool HasDeviceId { get; }

        /// <summary>
        /// Gets the device identifier.
        /// </summary>
        /// <value>The device identifier.</value>
        string DeviceId { get; }

        /// <summary>
        /// Unlike the values above, the profile has no Has flag, so nothing in this contract tells
        /// whether it is set.
        /// </summary>
        Profile CurrentProfile { get; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="INativeAccess"/> supports sharing.
        /// </summary>
        /// <value><c>true</c> if supports sharing; otherwise, <c>false</c>.</value>
        bool SupportsSharing { get; }

        /// <summary>
        /// Share the specified content.
        /// </summary>
        /// <param name="chooserTitle">Chooser title.</param>
        /// <param name="subject">Subject.</param>
        /// <param name="text">Text.</param>
        /// <param name="imagePath">The path to the image file.</param>
        /// <param name="url">Url.</param>
        AsyncResult<bool> Share(string chooserTitle, string subject, string text, string imagePath, string url);

        /// <summary>
        /// Requests the basic permissions.
        /// </summary>
        /// <param name="force">If set to <c>true</c> force the dialog.</param>
        AsyncResult<RequestPermissionsResult> RequestBasicPermissions(bool force);

        /// <summary>
        /// Requests the storage permission.
        /// </summary>
        /// <param name="force">If set to <c>true</c> force the dialog.</param>
        AsyncResult<RequestPermissionsResult> RequestStoragePermission(bool force);

        /// <summary>
        /// Checks the basic permissions.
        /// </summary>
        bool CheckBasicPermissions();

        /// <summary>
        /// Checks the storage permission.
        /// </summary>
        bool CheckStoragePermission();

        /// <summary>
        /// Opens the app settings.
        /// </summary>
        void OpenAppSettings();
    }
}
