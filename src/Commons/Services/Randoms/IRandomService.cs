using System;
namespace Commons.Services.Randoms
{
    public interface IRandomService
    {
        /// <summary>
        /// Generate a Seed for the Random based on a timestamp.
        /// </summary>
        /// <param name="timestamp">A timestamp to be used as a seed base.</param>
        void GenerateSeed(long timestamp);

        /// <summary>
        /// Generates an integer between 0 and 99.
        /// </summary>
        /// <returns>A random number between 0 and 99.</returns>
        int Probability();

        /// <summary>
        /// Result is below ceil.
        /// </summary>
        int LessThan(int ceil);

        /// <summary>
        /// The last integer produced, without drawing a new one.
        /// </summary>
        int LastInteger();

        /// <summary>
        /// Bounds follow the underlying generator.
        /// </summary>
        int Between(int min, int max);
    }
}
