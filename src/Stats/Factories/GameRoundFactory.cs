/*
 * Game model that owns the distributions, reel sets, win handlers and random source used to
 * generate rounds. Construction points both line-win handlers at the Main winline set.
 * BuildGameRoundModel then produces a round from a single base spin, and SpinFactory generates
 * every feature within it.
 */
using System;
using System.Collections.Generic;
using Game.Core.GameClasses.Stats.Controllers;
using Game.Core.GameClasses.Stats.Models;
using Game.Core.GameClasses.Stats.Stakes;
using Kraken.Core.Platform;
using Kraken.GameModel;
using Kraken.GameModel.WinHandler;
using Kraken.GameModel.Wins;

namespace Game.Core.GameClasses.Stats.Factories
{
    public sealed class GameRoundFactory : Kraken.GameModel.GameModel
    {
        public GameRoundFactory(string referenceName) : base(referenceName)
        {
            ((LineWinsHandler)GetWinHandler("MinStakeLineWins")).SetWinlines(GetWinlineSet("Main"));
            ((LineWinsHandler)GetWinHandler("MainLineWins")).SetWinlines(GetWinlineSet("Main"));
        }

        public GameRoundModel BuildGameRoundModel(GameController gameController, StakeModel stakeModel, bool forcing)
        {
            GameRoundModel gameRoundModel = new GameRoundModel();
            // Only the base spin is built here; free spins, board and progressive outcomes are
            // nested inside it.
            gameRoundModel.CurrentSpin = SpinFactory.BuildSpinModel(this, stakeModel, false, forcing);
            return gameRoundModel;
        }

        public bool ShouldWinGamble(Currency staked, Currency gambleTo)
        {
            // Both amounts are truncated to int, so fractions are dropped before the draw.
            int stake = (int) staked;
            int gamble = (int)gambleTo;

            // The player wins when a draw bounded by gambleTo falls below staked. For a stake of
            // 50 gambled up to 100, the outcome turns on whether the draw is under 50.
            return GetRandom(gamble) < stake;
        }

        public override void Init()
        {
        }

        protected override List<BaseWin> CalculateWins(List<BaseWin> winsFoundByHandlers)
        {
            // Wins are found by calling each handler's DetectWins directly in SpinFactory, so this
            // aggregation path is not supported.
            throw new NotSupportedException();
        }
    }
}
