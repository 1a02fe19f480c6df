/*
 * Wraps one System.Random. Setting Seed replaces it with a seeded one so that the following draws
 * repeat, and every draw is also kept in LastInteger.
 */
using System;

namespace Commons.Services.Randoms
{
    /// <summary>
    /// IRandomGenerator over System.Random; Between includes min and excludes max.
    /// </summary>
    public class RandomGenerator : IRandomGenerator
    {
        private Random random = new Random();

        public int Seed
        {
            set { random = new Random(value); }
        }

        public int LastInteger { get; private set; }

        public int LessThan(int ceil)
        {
            // Gives 0 to ceil - 1, so LessThan(6) yields 0 to 5; a ceil of 0 yields 0, and a
            // negative ceil throws ArgumentOutOfRangeException.
            return LastInteger = random.Next(ceil);
        }

        public int Between(int min, int max)
        {
            // min > max throws ArgumentOutOfRangeException, and min == max returns min.
            return LastInteger = random.Next(min, max);
        }
    }
}
