using Xunit;

namespace Cops.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        private readonly GameFixture _Game;

        public StartTests(GameFixture game)
        {
            _Game = game;
        }

        [Fact]
        public void TheGameStartsThroughMainActivityToIdle()
        {
            Assert.True(_Game.WaitFor("GSIdle"));
            Assert.Equal("25", _Game.Text("StakeText"));
            Assert.Contains("PlayBtn", _Game.Buttons);
            Assert.Contains("MenuBtn", _Game.Buttons);
            Assert.DoesNotContain("StakeMinusBtn", _Game.Buttons);
        }
    }
}
