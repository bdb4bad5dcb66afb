using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Views;
using Kraken.Android;
using Xunit;

namespace Cops.Tests
{
    /// <summary>
    /// Starts the game once, the way the host does (MainActivity on a 1920x1080 display with a fresh
    /// data folder), and plays it: frames, looks and taps. The game keeps its state in statics, so
    /// every test that plays it belongs to the "Game" collection and runs one after another.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        private static readonly TimeSpan _Frame = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);

        public GameFixture()
        {
            DataDirectory = Path.Combine(Path.GetTempPath(), "cops-tests-" + Guid.NewGuid().ToString("N"));
            Activity = new Cops.Android.MainActivity();
            Activity.Attach(new WindowManager(new Display(1920, 1080)), DataDirectory);
            Activity.PerformCreate(null);
            Activity.PerformResume();
            Wait(3);
        }

        public string DataDirectory { get; }

        public Cops.Android.MainActivity Activity { get; }

        public KrakenGameView View => KrakenActivity.GameView;

        public string State => View.CurrentStateName;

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

        public List<string> Buttons => View.GetTouchTargets().Select(t => t.Name).ToList();

        public string Text(string name)
        {
            var line = View.DescribeFrame().FirstOrDefault(l => l.StartsWith("text " + name + ": "));
            return line?.Substring(("text " + name + ": ").Length);
        }

        public void Tap(string name)
        {
            var target = View.GetTouchTargets().FirstOrDefault(t => t.Name == name);
            Assert.True(target != null, "no button " + name + " in " + string.Join(", ", Buttons));
            View.TouchDown(target);
            View.RenderFrame(_Frame);
            View.TouchUp(target);
            View.RenderFrame(_Frame);
        }

        public void Dispose()
        {
            Activity.PerformPause();
            Activity.PerformDestroy();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
