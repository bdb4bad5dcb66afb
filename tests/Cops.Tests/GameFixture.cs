using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Views;
using Game.Core.GameClasses.Objects.Debug;
using Kraken.Android;
using Kraken.Core.Platform;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cops.Tests
{
    /// <summary>
    /// Starts the game once, the way the host does (MainActivity on a 1920x1080 display with a fresh
    /// data folder), and plays it: frames, looks and taps. The game keeps its state in statics, so
    /// every test shares this one game and the tests run one after another.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        private static readonly TimeSpan _Frame = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
        private static readonly HashSet<string> _InputStates = new HashSet<string>
        {
            "GSBoardWaitInput", "GSBoardIDParadeWaitInput", "GSBoardIDParardeCompensation", "GSVaultWaitInput",
            "GSFreespinsPickVault", "GSFreespinsWaitInput"
        };

        private readonly StringWriter _Output = new StringWriter();
        private readonly TextWriter _Console = Console.Out;

        public GameFixture()
        {
            Console.SetOut(_Output);
            DataDirectory = Path.Combine(Path.GetTempPath(), "cops-tests-" + Guid.NewGuid().ToString("N"));
            Activity = new Cops.Android.MainActivity();
            Activity.Attach(new WindowManager(new Display(1920, 1080)), DataDirectory);
            Activity.PerformCreate(null);
            Wait(3);
        }

        public string DataDirectory { get; }

        public Cops.Android.MainActivity Activity { get; }

        public KrakenGameView View => KrakenActivity.GameView;

        public string State => View.CurrentStateName;

        public long Bank => PalGateway.ActivePal.GetCreditBank(true);

        public void Wait(double seconds)
        {
            for (int i = 0; i < (int)Math.Round(seconds * 60); i++)
            {
                View.RenderFrame(_Frame);
            }
        }

        /// <summary>Waits until the state is reached, at most maxSeconds of game time.</summary>
        public bool WaitFor(string state, double maxSeconds = 60)
        {
            for (int i = 0; i < maxSeconds * 60 && State != state; i++)
            {
                View.RenderFrame(_Frame);
            }
            return State == state;
        }

        /// <summary>The printed output so far; Mark() then Since(mark) gives what came after.</summary>
        public int Mark() => _Output.GetStringBuilder().Length;

        public List<string> StatesSince(int mark)
        {
            return _Output.GetStringBuilder().ToString(mark, Mark() - mark).Split('\n')
                .Where(l => l.StartsWith("state: ")).Select(l => l.Substring(7).Trim()).ToList();
        }

        public List<string> Buttons => View.GetTouchTargets().Select(t => t.Name).ToList();

        public string Text(string name) => Texts(name).FirstOrDefault();

        public List<string> Texts(string name)
        {
            return View.DescribeFrame().Where(l => l.StartsWith("text " + name + ": ")).Select(l => l.Substring(("text " + name + ": ").Length)).ToList();
        }

        public void Tap(string name, int which = 0)
        {
            var target = View.GetTouchTargets().Where(t => t.Name == name).Skip(which).FirstOrDefault();
            Assert.True(target != null, "no button " + name + " in " + string.Join(", ", Buttons) + " at " + State);
            View.TouchDown(target);
            View.RenderFrame(_Frame);
            View.TouchUp(target);
            View.RenderFrame(_Frame);
        }

        public void SetStake(int stake)
        {
            for (int i = 0; i < 30 && Text("StakeText") != stake.ToString(); i++)
            {
                Tap(int.Parse(Text("StakeText")) < stake ? "StakePlusBtn" : "StakeMinusBtn");
            }
            Assert.Equal(stake.ToString(), Text("StakeText"));
        }

        /// <summary>
        /// Runs the game, tapping PlayBtn wherever it waits for the player, until done says so.
        /// </summary>
        public void PlayUntil(Func<bool> done, double maxSeconds = 300)
        {
            for (int i = 0; i < maxSeconds * 4 && !done(); i++)
            {
                if (_InputStates.Contains(State) && Buttons.Contains("PlayBtn"))
                {
                    Tap("PlayBtn");
                }
                Wait(0.25);
            }
            Assert.True(done(), "still at " + State);
        }

        /// <summary>Plays one round from idle back to idle and returns the states it went through.</summary>
        public List<string> PlayRound()
        {
            Assert.Equal("GSIdle", State);
            int mark = Mark();
            Tap("PlayBtn");
            PlayUntil(() => State == "GSIdle" && StatesSince(mark).Contains("GSEndGame"));
            return StatesSince(mark);
        }

        /// <summary>Makes the next round be of one kind, through the game's own debug forcer.</summary>
        public void Force(ForcerController.ForceType type)
        {
            if (Game.Core.Game.ForcerController == null)
            {
                Game.Core.Game.ForcerController = new ForcerController();
            }
            for (int i = 0; i < 20 && Game.Core.Game.ForcerController.GetForcer().ForcerType != type; i++)
            {
                Game.Core.Game.ForcerController.NextForcer();
            }
        }

        public void StopForcing()
        {
            Game.Core.Game.ForcerController?.Dispose();
            Game.Core.Game.ForcerController = null;
        }

        public void Dispose()
        {
            Activity.PerformPause();
            Activity.PerformDestroy();
            Console.SetOut(_Console);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
