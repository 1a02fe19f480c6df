namespace Commons.Services.Randoms
{
    /// <summary>
    /// Draws from Generator; GenerateSeed seeds it from a timestamp through SeedGenerator, so the
    /// same timestamp gives the same draws again.
    /// </summary>
    public class RandomService : IRandomService
    {
        public IRandomGenerator Generator { protected get; set; }

        public ISeedGenerator SeedGenerator { protected get; set; }

        public void GenerateSeed(long timestamp)
        {
            Generator.Seed = SeedGenerator.Generate(timestamp);
        }

        public int Probability()
        {
            return Generator.LessThan(100);
        }

        public int LessThan(int ceil)
        {
            return Generator.LessThan(ceil);
        }

        public int LastInteger()
        {
            return Generator.LastInteger;
        }

        public int Between(int min, int max)
        {
            return Generator.Between(min, max);
        }
    }
}
