// Stand-in for the Kraken engine's Android activity (not available here); only what the game and
// the host call. OnCreate sets up the platform stand-ins, creates the game from the type handed in
// and runs Init -> LoadContent -> PostLoadContent; the view then runs one engine frame per call.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Kraken.Core;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Input;
using Kraken.Core.Platform;
using Kraken.Core.Platform.IAP;

namespace Kraken.Android
{
    public abstract class KrakenActivity : Activity
    {
        /// <summary>The permissions the app asks the player for.</summary>
        private static readonly string[] _Permissions = { "android.permission.GET_ACCOUNTS" };

        private static KrakenActivity _Singleton;
        private readonly Type _GameType;

        protected KrakenActivity(Type gameType, bool fullScreen)
        {
            _GameType = gameType;
        }

        public static KrakenActivity GetSingleton() => _Singleton;

        public static KrakenGameView GameView { get; private set; }

        public GameCore Game { get; private set; }

        /// <summary>Title and text of each permission request, as the player would see them.</summary>
        public List<Tuple<string, string>> PermissionRequests { get; } = new List<Tuple<string, string>>();

        public abstract int GetMainContentView();
        public abstract int GetMainContentViewId();
        public abstract int GetGameContentView();
        public abstract int GetGameSplash();
        public abstract int GetGameIcon();
        public abstract int GetNotificationIcon();
        public abstract string GetActivityStartAction();
        public abstract string[] GetLicenseParts();
        public abstract int[] GetLicenseOrder();
        protected abstract string GetPermissionTitle(string permission);
        protected abstract string GetPermissionDescription(string permission);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _Singleton = this;
            SetContentView(GetMainContentView());

            var parts = GetLicenseParts();
            var order = GetLicenseOrder();
            if (order.Length != parts.Length || order.OrderBy(i => i).Where((v, i) => v != i).Any())
            {
                throw new InvalidOperationException("The licence order must hold each part index exactly once");
            }
            PurchaseManager.Connect(string.Concat(order.Select(i => parts[i])));

            foreach (var permission in _Permissions)
            {
                PermissionRequests.Add(Tuple.Create(GetPermissionTitle(permission), GetPermissionDescription(permission)));
            }

            GameCore.CurrentGameMode = GameCore.GameMode.Android_Free;
            DataManager.Open(FilesDir.AbsolutePath);
            PalGateway.ActivePal = new PlatformLayer(new NotificationHandler(GetNotificationIcon(), GetActivityStartAction()));
            GameView = new KrakenGameView(GetMainContentViewId());

            Game = (GameCore)Activator.CreateInstance(_GameType, true);
            if (!Game.Start())
            {
                throw new InvalidOperationException("The game failed to start");
            }
        }

        protected override void OnPause()
        {
            DataManager.Save();
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            DataManager.Save();
            base.OnDestroy();
        }
    }

    /// <summary>
    /// The view the game runs in. Each frame advances the engine; what a frame shows is described
    /// in text (the current state, the visible text, with line breaks written \n, and the buttons a
    /// finger can touch).
    /// </summary>
    public class KrakenGameView
    {
        internal KrakenGameView(int viewId)
        {
            ViewId = viewId;
        }

        public int ViewId { get; }

        public void RenderFrame(TimeSpan timeSinceLastFrame)
        {
            Runtime.Frame(timeSinceLastFrame);
        }

        public string CurrentStateName => GameStateService.CurrentState?.StateName;

        public List<string> DescribeFrame()
        {
            var lines = new List<string> { "state: " + CurrentStateName };
            lines.AddRange(Runtime.Objects.OfType<TextPrinter>().Where(t => t.IsSeen()).Select(t => "text " + t.Name + ": " + (t.Text ?? "").Replace("\n", "\\n")));
            var targets = InputManager.GetTouchTargets();
            lines.AddRange(targets.Select((t, i) => "button " + (i + 1) + " " + t.Name));
            return lines;
        }

        public List<GameObject> GetTouchTargets() => InputManager.GetTouchTargets();

        public void TouchDown(GameObject target) => InputManager.Press(target);

        public void TouchUp(GameObject target) => InputManager.Release(target);
    }
}
