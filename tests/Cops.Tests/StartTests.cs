using System.Linq;
using Xunit;

namespace Cops.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartCommandComesUpInIdleAndAgainWithTheSameFolder()
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cops-start-" + System.Guid.NewGuid().ToString("N"));
            foreach (int run in new[] { 1, 2 })
            {
                var output = HostProcess.Run(folder, "wait 3", "look");
                var look = output.SkipWhile(l => !l.StartsWith("state: GSIdle")).ToList();
                Assert.Contains("text MainCreditText: 5000", look);
                Assert.Contains("text StakeText: 25", look);
                Assert.Contains(look, l => l.EndsWith(" PlayBtn"));
                Assert.Contains(look, l => l.EndsWith(" AutoplayBtn"));
                Assert.DoesNotContain(look, l => l.EndsWith(" StakeMinusBtn"));
                Assert.DoesNotContain(look, l => l.EndsWith(" ForcerButton"));
            }
        }
    }
}
