/*
 * Drives the host program in separate processes, each on a new temporary data folder, and checks
 * what the folder carries between starts: credit, pots and a pending interrupted win. Each run is
 * a full start and quit.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Cops.Tests
{
    /// <summary>The start command, and what it keeps in its data folder from one start to the next.</summary>
    public class StartTests
    {
        private static string NewFolder() => System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cops-start-" + System.Guid.NewGuid().ToString("N"));

        /// <summary>The lines of a run's last look, from its state line on.</summary>
        private static string[] LastLook(string[] output) => output.Skip(System.Array.FindLastIndex(output, l => l.StartsWith("state: "))).ToArray();

        /// <summary>
        /// A button line ends with a space and the button's name, so the name is matched at the
        /// end.
        /// </summary>
        private static bool HasButton(string[] look, string name) => look.Any(l => l.StartsWith("button ") && l.EndsWith(" " + name));

        private static string[] CreditAndPots(string[] look) => look.Where(l => l.StartsWith("text ") && (l.Contains("CreditText: ") || l.Contains("PotText: "))).ToArray();

        [Fact]
        public void TheStartCommandComesUpInIdleAndARestartKeepsTheCreditAndThePots()
        {
            string folder = NewFolder();
            var look = HostProcess.Run(folder, "wait 3", "look").SkipWhile(l => !l.StartsWith("state: GSIdle")).ToArray();
            Assert.Contains("text MainCreditText: 5000", look);
            Assert.Contains("text StakeText: 25", look);
            Assert.True(HasButton(look, "PlayBtn") && HasButton(look, "AutoplayBtn"));
            // A fresh folder starts at stake 25 with no way to go lower and no debug forcer
            // button.
            Assert.False(HasButton(look, "StakeMinusBtn") || HasButton(look, "ForcerButton"));
            string[] played = null;
            // A round at the top stake, again if it stopped in a feature waiting for the player.
            for (int run = 0; run < 5 && (played == null || played[0] != "state: GSIdle"); run++)
            {
                // Each try clears an interrupt box if one is up, raises the stake three steps and
                // plays, for up to five tries.
                played = LastLook(HostProcess.Run(folder, "wait 3", "tap InteruptMessageBox", "wait 10", "tap StakePlusBtn", "tap StakePlusBtn", "tap StakePlusBtn", "tap PlayBtn", "wait 20", "look"));
            }
            Assert.Equal("state: GSIdle", played[0]);
            // Playing must change the credit or a pot, and a bare restart must show exactly the
            // values the last run ended with.
            Assert.NotEqual(CreditAndPots(look), CreditAndPots(played));
            Assert.Equal(CreditAndPots(played), CreditAndPots(LastLook(HostProcess.Run(folder, "wait 3", "look"))));
        }

        [Fact]
        public void AWinInterruptedMidSpinIsPaidOnceAtTheNextStart()
        {
            string folder = NewFolder();
            string[] start = null;
            for (int run = 0; run < 40 && (start == null || !HasButton(start, "InteruptMessageBox")); run++)
            {
                // Quitting half a second after PlayBtn cuts the round short; runs repeat, up to
                // 40, until a start shows the interrupt box for a cut-off win.
                start = HostProcess.Run(folder, "wait 3", "look", "tap PlayBtn", "wait 0.5");
            }
            Assert.True(HasButton(start, "InteruptMessageBox"));
            Assert.False(HasButton(start, "PlayBtn"));
            long credit = long.Parse(start.First(l => l.StartsWith("text MainCreditText: ")).Split(' ').Last());
            long awarded = long.Parse(Regex.Match(start.First(l => l.Contains("Interrupted Game")), @"\d+$").Value);

            HostProcess.Run(folder, "wait 3", "tap InteruptMessageBox", "wait 10");
            var restart = LastLook(HostProcess.Run(folder, "wait 3", "look"));
            // After one run dismisses the box, the next start shows the credit raised by that
            // amount once, and no box again.
            Assert.Contains("text MainCreditText: " + (credit + awarded), restart);
            Assert.False(HasButton(restart, "InteruptMessageBox"));
        }
    }
}
