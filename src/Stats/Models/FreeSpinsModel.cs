/*
 * Tracks a free-spins feature as an ordered list of spin results, a total win and a spin count,
 * with a cursor over the spins. Callers check FreeSpinsRemaining, read CurrentFreeSpin or
 * GetLineWins, then call IncrementCounter; Reset rewinds the cursor and each spin.
 */
using System.Collections.Generic;
using Kraken.Core;
using Kraken.Core.Platform;
using Kraken.GameModel.Wins;

namespace Game.Core.GameClasses.Stats.Models
{
    public class FreeSpinsModel : Object
    {
        private int _CurrentSpin;

        public List<SpinModel> Spins;

        public int Retriggers
        {
            get;
            internal set;
        }

        public Currency TotalWon;

        public int NumberOfSpins;

        public FreeSpinsModel(List<SpinModel> spins, Currency totalWon, int numberOfSpins)
        {
            Spins = spins;
            NumberOfSpins = numberOfSpins;
            TotalWon = totalWon;
            _CurrentSpin = 0;
        }

        public void IncrementCounter()
        {
            _CurrentSpin++;
        }

        public bool FreeSpinsRemaining()
        {
            // Compares against Spins.Count, not NumberOfSpins; with 5 spins the cursor values 0 to
            // 4 return true and 5 returns false.
            return _CurrentSpin < Spins.Count;
        }

        public SpinModel CurrentFreeSpin()
        {
            // Only valid while FreeSpinsRemaining is true; otherwise the list indexer throws
            // ArgumentOutOfRangeException.
            return Spins[_CurrentSpin];
        }

        public List<BaseWin> GetLineWins()
        {
            var currentFreeSpin = CurrentFreeSpin();
            return currentFreeSpin.LineWins;
        }

        public void Reset()
        {
            foreach (var spinModel in Spins)
            {
                spinModel.Reset();
            }
            _CurrentSpin = 0;
        }

        public override void Dispose()
        {
            foreach (var spin in Spins)
            {
                spin.Dispose();
            }
            Spins.Clear();
            // After Dispose, Spins is null, so every other member that touches the list throws
            // NullReferenceException.
            Spins = null;
        }
    }
}
