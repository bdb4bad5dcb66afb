// Stand-in for the Kraken engine's platform layer (not available here); only what src/ calls.
// Plain and local: the player's bank is kept through DataManager, shares are printed, web views
// are hidden and notifications are logged.
using System;
using System.Collections.Generic;
using Kraken.Core.Events;
using Kraken.Core.GameLogic;
using Kraken.Core.Platform.Objects;

namespace Kraken.Core.Platform
{
    public static class PalGateway
    {
        public static PlatformLayer ActivePal { get; internal set; }
    }

    /// <summary>
    /// The player's bank. A new player starts with STARTING_CREDIT. StartGame and EndGame bracket a
    /// game; a stake leaves the bank at once; a win inside a game is held as the game's pending win
    /// until EndGame banks it. GetCreditBank does not count the pending win.
    /// </summary>
    public class PlatformLayer
    {
        private const long STARTING_CREDIT = 5000;
        private const string BANK_KEY = "PalCreditBank";
        private const string RATED_KEY = "PalAppRated";

        private long _Bank;
        private long _PendingWin;
        private bool _InGame;
        private readonly NotificationHandler _Notifications;

        internal PlatformLayer(NotificationHandler notifications)
        {
            _Notifications = notifications;
            _Bank = (long?)DataManager.GetGameValue(BANK_KEY) ?? STARTING_CREDIT;
            EventsService.DefineEvent(Kraken.Core.Events.Defined.Pal.OnCreditChange);
            EventsService.DefineEvent(Kraken.Core.Events.Defined.Pal.OnAppRate);
        }

        public Currency GetCreditBank(bool includeTemp) => _Bank;

        internal Currency PendingWin => _PendingWin;

        public bool IsInGame() => _InGame;

        public void StartGame()
        {
            _InGame = true;
            _PendingWin = 0;
        }

        public void NormalBankStake(Currency stake, bool inGame = true)
        {
            ChangeBank(-(long)stake);
        }

        public void NormalBankWin(Currency win, bool inGame = true)
        {
            if (_InGame)
            {
                _PendingWin += win;
            }
            else
            {
                ChangeBank(win);
            }
        }

        /// <summary>The gamble's result takes the place of the game's pending win.</summary>
        internal void ReplacePendingWin(Currency win)
        {
            _PendingWin = win;
        }

        public void EndGame(Action onComplete = null)
        {
            _InGame = false;
            long win = _PendingWin;
            _PendingWin = 0;
            ChangeBank(win);
            onComplete?.Invoke();
        }

        private void ChangeBank(long amount)
        {
            _Bank += amount;
            DataManager.SetGameValue(BANK_KEY, _Bank);
            EventsService.TriggerEvent(Kraken.Core.Events.Defined.Pal.OnCreditChange, (Currency)_Bank);
        }

        public void SetAppRateInfo(int minimumLaunches, string title, string message) { }

        /// <summary>The store reports that the player rated the app; it takes one rating per player.</summary>
        public void ReportAppRated()
        {
            if ((bool?)DataManager.GetGameValue(RATED_KEY) == true)
            {
                return;
            }
            DataManager.SetGameValue(RATED_KEY, true);
            EventsService.TriggerEvent(Kraken.Core.Events.Defined.Pal.OnAppRate);
        }

        public void SendTweet(string text, Action<bool> onComplete)
        {
            Share("tweet", text, onComplete);
        }

        public void PostToFacebook(string text, Action<bool> onComplete)
        {
            Share("facebook", text, onComplete);
        }

        private static void Share(string where, string text, Action<bool> onComplete)
        {
            Console.WriteLine(where + ": " + text);
            new TimedCallback(TimeSpan.Zero, () => onComplete?.Invoke(true));
        }

        public EmbeddedWebView CreateAnEmbeddedWebView(Uri address, Rect area) => new EmbeddedWebView(address, area);

        public NotificationHandler GetNotificationHandler() => _Notifications;
    }

    /// <summary>Logs the notifications the game schedules; a new one with the same id replaces the old.</summary>
    public class NotificationHandler
    {
        private readonly Dictionary<string, DateTime> _Scheduled = new Dictionary<string, DateTime>();
        private readonly int _Icon;
        private readonly string _Action;

        internal NotificationHandler(int icon, string action)
        {
            _Icon = icon;
            _Action = action;
        }

        public void CreateNotification(string id, string title, string text, TimeSpan delay)
        {
            var due = DateTime.Now + (delay < TimeSpan.Zero ? TimeSpan.Zero : delay);
            _Scheduled[id] = due;
            Console.WriteLine($"notification {id} at {due:yyyy-MM-dd HH:mm:ss}: {title} - {text} (icon {_Icon}, action {_Action})");
        }

        public void CancelNotification(string id, string title, string text)
        {
            _Scheduled.Remove(id);
        }
    }
}

namespace Kraken.Core.Platform.Objects
{
    /// <summary>A web view that is never shown here.</summary>
    public class EmbeddedWebView
    {
        internal EmbeddedWebView(Uri address, Rect area)
        {
            Address = address;
        }

        public Uri Address { get; }
        public bool Shown { get; private set; }

        public void Show() { Shown = true; }
        public void Hide() { Shown = false; }
        public void Dispose() { Shown = false; }
    }
}

namespace Kraken.Core.Platform.Analytics
{
    /// <summary>Records the events; sends nothing.</summary>
    public static class AnalyticsManager
    {
        internal static readonly List<string> Events = new List<string>();

        public static void StartSession(string trackingId, string userId) { Events.Add("session " + userId); }
        public static void SetGameState(string state) { Events.Add("state " + state); }
        public static void LogEvent(string name) { Events.Add(name); }

        public static void LogEvent(string name, List<Tuple<string, string>> values)
        {
            Events.Add(name + " " + string.Join(",", values ?? new List<Tuple<string, string>>()));
        }
    }

    /// <summary>Records the events; sends nothing.</summary>
    public static class FacebookLogger
    {
        internal static readonly List<string> Events = new List<string>();

        public static void LogPurchase(Kraken.Core.Platform.IAP.PurchaseManager.Product product, int purchaseCount)
        {
            Events.Add("purchase " + product.ID + " " + purchaseCount);
        }

        public static void LogEvent(string name, Dictionary<string, string> values)
        {
            Events.Add(name + " " + string.Join(",", values));
        }
    }
}

namespace Kraken.Core.ErrorManagement
{
    public static class Logger
    {
        public enum LogType { WARNING, ERROR }

        public static void Log(LogType type, string message)
        {
            Console.Error.WriteLine(type + ": " + message);
        }
    }
}

namespace Kraken.Core.Audio
{
    /// <summary>Records what is playing; plays nothing.</summary>
    public static class AudioManager
    {
        private static readonly Dictionary<string, string> _Files = new Dictionary<string, string>();
        private static readonly Dictionary<string, float> _Playing = new Dictionary<string, float>();

        public static float MasterVolume { get; set; } = 1f;

        public static void RegisterAudioFile(string name, string path) { _Files[name] = path; }

        public static void PlayAudio(string name, int channel = -1, float volume = 1f, float pitch = 1f, bool loop = false)
        {
            _Playing[name] = volume;
        }

        public static bool IsAudioPlaying(string name) => _Playing.ContainsKey(name);

        public static void StopAudio(string name) { _Playing.Remove(name); }

        public static void SetSoundVolume(string name, float volume)
        {
            if (_Playing.ContainsKey(name))
            {
                _Playing[name] = volume;
            }
        }

        public static void FadeTo(string name, float volume, TimeSpan time) => SetSoundVolume(name, volume);
    }
}
