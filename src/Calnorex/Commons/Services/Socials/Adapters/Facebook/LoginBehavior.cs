/*
 * Login behavior options for the Facebook adapter, ranging from native with fallback to device
 * authentication.
 */
namespace Calnorex.Commons.Services.Socials.Adapters.Facebook {
    public enum LoginBehavior
    {
        NATIVE_WITH_FALLBACK,
        NATIVE_ONLY,
        KATANA_ONLY,
        WEB_ONLY,
        WEB_VIEW_ONLY,
        DEVICE_AUTH
    }
}
