namespace Commons.Services.Randoms
{
    /// <summary>
    /// Derives a seed from a timestamp.
    /// </summary>
    public interface ISeedGenerator
    {
        /// <summary>
        /// Generate a random seed.
        /// </summary>
        /// <returns>A relatively random generated seed.</returns>
        int Generate(long timestamp);
    }
}
