// The start (a stand-in for the Android OS, which is not available here): creates the game's
// activity, attaches it to a 1920x1080 display and a data folder, calls its lifecycle, pumps frames
// and hands in touches, one command a line from standard input:
//   look | tap <name|n> | wait <seconds> | rate | quit
using System;
using System.Globalization;
using System.Linq;
using Android.Views;
using Kraken.Android;
using Kraken.Core.Platform;

namespace AndroidHost
{
    public static class Program
    {
        private const int FRAMES_PER_SECOND = 60;
        private static readonly TimeSpan _Frame = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / FRAMES_PER_SECOND);

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: AndroidHost DATA_DIR");
                return 2;
            }

            var activity = new Cops.Android.MainActivity();
            // The display size is fixed at 1920x1080, so every GetMetrics call reports those sizes
            // whatever screen the game would really run on.
            activity.Attach(new WindowManager(new Display(1920, 1080)), args[0]);
            activity.PerformCreate(null);
            var view = KrakenActivity.GameView;

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                string argument = words.Length > 1 ? words[1].Trim() : "";
                if (words[0] == "quit")
                {
                    break;
                }
                switch (words[0])
                {
                    case "look":
                        view.DescribeFrame().ForEach(Console.WriteLine);
                        break;
                    case "wait":
                        if (!double.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds) || seconds < 0)
                        {
                            Console.WriteLine("error: wait needs a number of seconds");
                            break;
                        }
                        for (int i = 0; i < (int)Math.Round(seconds * FRAMES_PER_SECOND); i++)
                        {
                            view.RenderFrame(_Frame);
                        }
                        break;
                    case "tap":
                        var targets = view.GetTouchTargets();
                        var target = int.TryParse(argument, out int number)
                            ? (number >= 1 && number <= targets.Count ? targets[number - 1] : null)
                            : targets.FirstOrDefault(t => t.Name == argument);
                        if (target == null)
                        {
                            Console.WriteLine("error: no button " + argument);
                            break;
                        }
                        view.TouchDown(target);
                        view.RenderFrame(_Frame);
                        view.TouchUp(target);
                        view.RenderFrame(_Frame);
                        break;
                    case "rate":
                        PalGateway.ActivePal.ReportAppRated();
                        break;
                    default:
                        Console.WriteLine("error: unknown command " + words[0]);
                        break;
                }
            }

            // Only create, pause and destroy are called; Android also calls OnStart and OnResume
            // after OnCreate, and OnStop between OnPause and OnDestroy.
            activity.PerformPause();
            activity.PerformDestroy();
            return 0;
        }
    }
}
