using Commons.Models.Capabilities;

namespace Calnorex.Commons.Models.Capabilities
{
    /// <summary>
    /// Transferable capability interface.
    /// </summary>
    public interface ITransferable : IDynamicCapability
    {
        /// <summary>
        /// Transfers the capability data to the and instance.
        /// </summary>
        /// <param name="capable">Capable receptor.</param>
        void TransferTo(ICapable capable);
    }
}
