/*
 * Declares the one member a login action must offer: its request body as a JSONObject.
 */
namespace Commons.Backend
{
    public interface ILoginAction
    {
        Commons.Utils.JSONObject RequestJSON { get; }
    }
}
