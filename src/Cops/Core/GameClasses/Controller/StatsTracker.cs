/*
 * Keeps lifetime play statistics (total play time, winnings, games played, losses) and persists
 * them as one ordered packet under a single game-value key, which the constructor reloads.
 * StartGame marks when a round begins, and UpdateStats folds that round's duration and final win
 * into the totals, then saves.
 */
using System;
using Kraken.Core.GameLogic;
using Kraken.Core.Graphics;
using Kraken.Core;
using Kraken.Core.Platform;
using Sbatman.Serialize;

namespace Cops.Core.GameClasses.Controller
{
    public class StatsTracker : Kraken.Core.Object
    {
        private DateTime _GameStartTime;

        private int _Losses, _NumFeatures, _NumGames;
        private long _TotalMs, _TotalWinnings;

        public StatsTracker()
        {
            // When no saved packet exists, the counters are zeroed and written at once, so later
            // loads find a packet.
            if (!Load())
            {
                _TotalMs = 0;
                _TotalWinnings = 0;
                _NumGames = 0;
                _NumFeatures = 0;
                _Losses = 0;
                Save();
            }
        }

        public override void Dispose()
        {
        }

        public long TotalGameMs
        {
            get { return _TotalMs; }
        }

        public long GetGamesCount()
        {
            return _NumGames;
        }

        public int GetMinPlayed()
        {
            // Converts milliseconds to whole minutes, truncating; for example, 150000 ms is 2.5
            // minutes and reports 2.
            return (int) (((_TotalMs/1000.0)/60.0));
        }

        public bool Load()
        {
            var packet = (Packet) DataManager.GetGameValue("StatsTracker");
            if (packet == null)
                return false;

            // Values are read by position, so this order and the casts must match the order and
            // types in which Save adds them.
            object[] res = packet.GetObjects();
            _TotalMs = (long) res[0];
            _TotalWinnings = (long) res[1];
            _NumGames = (int) res[2];
            _NumFeatures = (int) res[3];
            _Losses = (int) res[4];
            return true;
        }

        public void Save()
        {
            var p = new Packet(2345);
            p.Add(_TotalMs);
            p.Add(_TotalWinnings);
            p.Add(_NumGames);
            p.Add(_NumFeatures);
            p.Add(_Losses);
            DataManager.SetGameValue("StatsTracker", p);
        }

        public void StartGame()
        {
            _GameStartTime = DateTime.Now;
        }

        public void UpdateStats()
        {
            TimeSpan gameLen = DateTime.Now - _GameStartTime;
            // A DateTime field defaults to year 1, so this check skips adding time when StartGame
            // has not been called yet.
            if (_GameStartTime.Year >= 2015)
                _TotalMs += (int) gameLen.TotalMilliseconds;
            _TotalWinnings += (long) global::Game.Core.Game.GameController.CurrentRoundModel.CurrentSpin.PostGambleWin;
            // A round whose post-gamble win is zero or less counts as a loss, but it still adds to
            // the game count below.
            if (!(global::Game.Core.Game.GameController.CurrentRoundModel.CurrentSpin.PostGambleWin > (Currency) 0))
                _Losses++;

            _NumGames++;
            Save();
        }
    }
}
