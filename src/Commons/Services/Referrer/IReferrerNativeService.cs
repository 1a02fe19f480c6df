/*
 * Native referrer access: the install referrer, the referrer string, and clearing them.
 */
namespace Commons.Services.Referrer
{
    public interface IReferrerNativeService
    {
        string GetInstallReferrer();

        string GetReferrer();
        
        void Clear();
    }
}
