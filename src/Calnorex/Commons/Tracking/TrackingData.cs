namespace Calnorex.Commons.Tracking
{
    /// <summary>
    /// The install, session or referrer data an ITrackingDataExtractor returns. Nothing in the game
    /// reads its members yet.
    /// </summary>
    public class TrackingData
    {
    }
}
