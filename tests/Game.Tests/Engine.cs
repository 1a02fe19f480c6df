using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Every test shares one stand-in engine and one context, so they run one at a time.</summary>
	[CollectionDefinition("engine")]
	public class EngineCollection { }
}
