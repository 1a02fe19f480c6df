/*
 * Produces a checksum as a long and takes no input.
 */
namespace Commons.Services.Checksums
{
    public interface IChecksumGenerator
    {
        long Generate();
    }
}
