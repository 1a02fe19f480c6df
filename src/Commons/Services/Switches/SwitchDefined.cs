/*
 * Switch codes, each given an explicit integer value from 0 to 5.
 */
namespace Commons.Services.Switches
{
    public enum SwitchDefined
    {
        LOCAL = 0,
        SERVER = 1,
        NOTFOUND = 2,
        DISABLED = 3,
        UNLOCK = 4,
        LOCK = 5
    }
}
