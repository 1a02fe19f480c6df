using Xunit;

namespace Game.Tests
{
	/// <summary>C1: the shipped context boots through GameLoader and the player loop.</summary>
	[Collection("engine")]
	public class StartTests
	{
		[Fact]
		public void LoaderBuildsTheContextAndObjectsAreFoundById()
		{
			var context = Boot.Context();
			Assert.True(context.Initialized);
			Assert.NotNull(context.GetObject<TimerManager>("timerManager"));
		}
	}
}
