/*
 * Integer generator with a settable seed, bounded draws and a LastInteger value.
 */
namespace Commons.Services.Randoms
{
    public interface IRandomGenerator
    {
        int Seed { set; }

        int LastInteger { get; }

        int LessThan(int ceil);

        int Between(int min, int max);
    }
}
