/*
 * Declares a named ad provider with an init step and asynchronous readiness and show calls, each
 * yielding a boolean.
 */
using Calnorex.Commons.Utils.Threading;
using Commons.Utils;

namespace Calnorex.Commons.Services.Ads.Adapters
{
    public interface IAdsAdapter
    {
        string Name { get; }

        void Init();

        AsyncResult<bool> GetReady();

        AsyncResult<bool> Show();
    }
}
