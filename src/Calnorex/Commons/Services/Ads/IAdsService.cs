using System;
using Calnorex.Commons.Utils.Threading;
using Commons.Utils;

namespace Calnorex.Commons.Services.Ads
{
    /// <summary>
    /// IsReady answers at once. GetReady and Show return async results, so their outcome arrives
    /// later; OnReady announces readiness.
    /// </summary>
    public interface IAdsService
    {
        /// <summary>
        /// <c>OnReady</c> will be thrown when the Ads is ready to be Show.
        /// </summary>
        event EventHandler<EventArgs> OnReady;

        /// <summary>
        /// Determine if the ad is ready.
        /// </summary>
        /// <returns><c>true</c>, if ready was ad, <c>false</c> otherwise.</returns>
        bool IsReady();

        /// <summary>
        /// Gets whether the ad is ready before show.
        /// </summary>
        /// <returns>The ready.</returns>
        AsyncResult<bool> GetReady();

        /// <summary>
        /// Show the ads.
        /// </summary>
        AsyncResult<bool> Show();
    }
}
