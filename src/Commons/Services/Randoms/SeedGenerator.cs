namespace Commons.Services.Randoms
{
    /// <summary>
    /// Folds a timestamp's 64 bits into a 32-bit seed.
    /// </summary>
    public class SeedGenerator : ISeedGenerator
    {
        public int Generate(long timestamp)
        {
            return (int)(timestamp ^ (timestamp >> 32));
        }
    }
}
