/*
 * Holds the full outcome of one spin: the 5 by 3 symbol window, its line wins, and the optional
 * board, progressive and free spins results with their trigger flags. Reset rewinds feature
 * playback for a replay, while Dispose releases the feature models.
 */
using Kraken.Core;
using System;
using System.Collections.Generic;
using Kraken.Core.Platform;
using Kraken.GameModel.Wins;
using Object = Kraken.Core.Object;

namespace Game.Core.GameClasses.Stats.Models
{
    public class SpinModel : Object
    {
        public Currency PostGambleWin { get; set; }
        public Currency PreGambleWin { get; set; }

        //The meat of a spin
        public char[][] Window { get; set; }

        //Features
        //Linewins
        public List<BaseWin> LineWins { get; set; }

        public Currency LineWinTotal { get; set; }

        //Board
        public BoardModel BoardData { get; set; }

        //Progressive
        public ProgressiveModel ProgressiveData { get; set; }

        //FreeSpins
        public FreeSpinsModel FreeSpinsData { get; set; }

        //Features
        public bool InFreeSpins { get; set; }
        public bool FreeSpinsTriggered { get; set; }
        public bool BoardTriggered { get; set; }
        public bool ProgressiveTriggered { get; set; }
        public bool BigWin { get; set; }
        public int BigWinThreshold { get; set; }
        public bool FiveKindWin { get; set; }

        /// <summary>
        /// Constructor that creates the spin boards and accumulators for spins.+
        /// </summary>
        public SpinModel()
        {
            Window = new char[5][]; // Size(x,y) = 5x3
            for (int i = 0; i < Window.Length; i++)
            {
                Window[i] = new char[3];
            }

            // Starts at zero; SpinFactory then adds line wins and the total of each triggered
            // feature.
            PreGambleWin = 0L;
            PostGambleWin = 0L;
            LineWins = new List<BaseWin>();
            // Default multiple of the stake that the line-win total must reach for BigWin.
            BigWinThreshold = 10;
        }
        /// <summary>
        /// Resets the model state back to initial values.
        /// </summary>
        public void Reset()
        {
            // Window, wins and trigger flags survive the reset, so replaying this spin shows the
            // same outcome.
            FreeSpinsData?.Reset();
            BoardData?.Reset();
            InFreeSpins = false;
        }

        public override void Dispose()
        {
            // Feature models are disposed and set to null, so trigger flags may still be true
            // after disposal while their data is gone.
            LineWins.Clear();
            BoardData?.Dispose();
            BoardData = null;
            ProgressiveData?.Dispose();
            ProgressiveData = null;
            FreeSpinsData?.Dispose();
            FreeSpinsData = null;
        }
    }
}
