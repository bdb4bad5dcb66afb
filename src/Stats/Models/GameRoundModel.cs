/*
 * Wraps the base spin of one game round and exposes it to play code. CurrentSpin follows the
 * round's position: while the base spin is in free spins, it returns the free spin being played.
 * Line win, board and progressive queries therefore read from that free spin, while free spins
 * bookkeeping and PreGambleWin always read the base spin. MoveToFreeSpins switches position,
 * IncrementFreeSpins and IncrementBoardRound advance playback, and ResetProgress rewinds playback
 * so the same outcome can be replayed.
 */
using Game.Core.GameClasses.Stats.Data;
using System;
using System.Collections.Generic;
using Kraken.Core;
using Kraken.GameModel.Wins;
using Kraken.Core.Platform;

namespace Game.Core.GameClasses.Stats.Models
{
    public class GameRoundModel : Kraken.Core.Object
    {
        SpinModel _CurrentSpin;
        public SpinModel CurrentSpin
        {
            get 
            {
                if(InFreeSpins())
                {
                    // The returned spin depends on the free spins model's counter, so it changes
                    // after IncrementFreeSpins.
                    return _CurrentSpin.FreeSpinsData.CurrentFreeSpin();
                }
                return _CurrentSpin;
            }
            set 
            {
                _CurrentSpin = value;
            }
        }
        /// <summary>
        /// Always the base spin's total, which includes every feature, even while a free spin is
        /// being shown.
        /// </summary>
        public Currency PreGambleWin { get { return _CurrentSpin.PreGambleWin; } }

        public GameRoundModel()
        {
        }

        public char[][] GetTargetWindow()
        {
            return CurrentSpin.Window;
        }

        /// <summary>
        /// Resets all progress without dumping the main spin model.
        /// </summary>
        public void ResetProgress()
        {
            // The window and wins are kept; only free spins and board playback and the
            // in-free-spins flag go back to their start.
            _CurrentSpin.Reset();
        }

        /// <summary>
        /// Moves Current spin to free spins (true) or base game (false).
        /// </summary>
        public void MoveToFreeSpins(bool toSpins)
        {
            // Moving either into or out of free spins requires free spins data on the base spin.
            if(_CurrentSpin.FreeSpinsData == null)
            {
                throw new InvalidOperationException("Free spins are not present on this spin");
            }

            _CurrentSpin.InFreeSpins = toSpins;
        }

        public bool InFreeSpins()
        {
            return _CurrentSpin.InFreeSpins;
        }

        public void IncrementFreeSpins()
        {
            _CurrentSpin.FreeSpinsData.IncrementCounter();
        }

        public bool FreeSpinsRemaining()
        {
            return _CurrentSpin.FreeSpinsData.FreeSpinsRemaining();
        }

        public Currency FreespinsTotalWon()
        {
            return _CurrentSpin.FreeSpinsData.TotalWon;
        }

        public List<BaseWin> GetLineWins()
        {
            return CurrentSpin.LineWins;
        }

        public bool FreeSpinsTriggered()
        {
            return CurrentSpin.FreeSpinsTriggered;
        }

        public bool BoardTriggered()
        {
            return CurrentSpin.BoardTriggered;
        }

        public bool ProgressiveTriggered()
        {
            return CurrentSpin.ProgressiveTriggered;
        }

        public bool IsFreeSpinsComplete()
        {
            // Requires free spins data on the base spin, like the other free spins queries.
            return !_CurrentSpin.FreeSpinsData.FreeSpinsRemaining();
        }

        /// <summary>
        /// Reads board data through CurrentSpin, so during free spins it returns the board of the
        /// free spin being shown.
        /// </summary>
        public BoardRound CurrentBoardRound()
        {
            return CurrentSpin.BoardData.GetCurrentRound();
        }

        public void IncrementBoardRound()
        {
            CurrentSpin.BoardData.IncrementRound();
        }

        public int GetCurrentCopperDiceRoll()
        {
            return CurrentBoardRound().CopDiceRoll;
        }

        public int GetCurrentRobberDiceRoll()
        {
            return CurrentBoardRound().RobberDiceRoll;
        }

        public BoardModel.LineupType GetCurrentLineupOutcome()
        {
            return CurrentBoardRound().LineupResult;
        }

        public int GetCompensationSquareId()
        {
            return CurrentBoardRound().CompensationSquareId;
        }

        public Currency GetCurrentBoardTotalWon()
        {
            return CurrentSpin.BoardData.TotalWon;
        }

        public Currency GetCurrentBoardCompensation()
        {
            return CurrentBoardRound().CompensationWon;
        }

        public ProgressiveData.ProgressiveType GetProgressiveTypeWon()
        {
            return CurrentSpin.ProgressiveData.Type;
        }

        /// <summary>
        /// Returns the planned board's reward locations, the same array the board rounds index
        /// into.
        /// </summary>
        internal int[] GetBoardRewards()
        {
            return CurrentSpin.BoardData.BoardInformation.RewardLocations;
        }

        public Currency GetProgressiveAmountWon()
        {
            return CurrentSpin.ProgressiveData.TotalWon;
        }

        public override void Dispose()
        {
            // _CurrentSpin is set to null, so this model is not reused after disposal;
            // GenerateGameRound replaces it instead.
            _CurrentSpin.Dispose();
            _CurrentSpin = null;
        }
    }
}
