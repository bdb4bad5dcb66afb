/*
 * Runs one paid game round from start to end. StartNewGame checks that no round is open and that
 * the credit bank covers the current stake, takes the stake through PalGateway.ActivePal, grows
 * and saves the progressive pots, and then builds the whole outcome with GameRoundFactory before
 * play begins. EndGame closes the round. Between start and end, the caller can test a gamble
 * against the pre-gamble win and bank that win with RegisterPreGambleWin. Every stake amount is
 * read from StakeController's current stake model.
 */
using System;
using System.Collections.Generic;
using Game.Core.GameClasses.Objects.Debug;
using Game.Core.GameClasses.Stats.Data;
using Game.Core.GameClasses.Stats.Factories;
using Game.Core.GameClasses.Stats.Models;
using Game.Core.GameClasses.Stats.Stakes;
using Kraken.Core;
using Kraken.Core.Platform;

namespace Game.Core.GameClasses.Stats.Controllers
{
    public class GameController : Kraken.Core.Object
    {
        public bool AutoplayActive { get; set; }
        public bool GambleActive { get; set; }

        protected StakeController _StakeController;
        protected readonly GameRoundFactory _GameRoundFactory;
        protected GameRoundModel _CurrentRoundModel;
        public GameRoundModel CurrentRoundModel { get { return _CurrentRoundModel; } }

        protected bool _GambleActive;
        protected bool _InGame;
        public bool InGame { get { return _InGame; } }
        public GameRoundFactory GameFactory { get { return _GameRoundFactory; }}
        public StakeController StakeController { get { return _StakeController; } }

        public List<string> PurchaseIds = new List<string>
        {
            "com.lannenor.cops.safecracker.consumable.1",
            "com.lannenor.cops.safecracker.consumable.1.2",
            "com.lannenor.cops.safecracker.consumable.1.3",
            "com.lannenor.cops.safecracker.consumable.1.4",
            "com.lannenor.cops.safecracker.consumable.1.5",
            "com.lannenor.cops.safecracker.consumable.1.6",
            "com.lannenor.cops.safecracker.consumable.1.7",
            "com.lannenor.cops.safecracker.consumable.1.8",
            "com.lannenor.cops.safecracker.consumable.1.9"
        };

        public GameController()
        {
            // The same factory, and so the same random source, serves every round this controller
            // generates and every gamble it settles.
            _GameRoundFactory = new GameRoundFactory("MainGameStats");
            _StakeController = new StakeController();
            _GambleActive = false;
        }

        public void StartNewGame(bool forcing)
        {
            if (_InGame)
            {
                throw new InvalidOperationException("Start game was called while another was in progress!");
            }

            // The credit check runs before anything is banked, so a refused start leaves credit,
            // pots and the current round model unchanged.
            if (PalGateway.ActivePal.GetCreditBank(true) < GetCurrentStakeModel().Stake)
            {
                throw new InvalidOperationException("Error trying to start a game with not enough credit");
            }

            PalGateway.ActivePal.StartGame();
            // The stake is banked and the pots grown before the outcome is chosen, so a forced
            // replay of the previous game is still paid for and still feeds the pots.
            PalGateway.ActivePal.NormalBankStake(GetCurrentStakeModel().Stake, true);

            // IncrementPots does not persist anything, so the Save that follows is what writes the
            // grown pots.
            ProgressiveData.IncrementPots(_StakeController.CurrentPotIncrements);
            ProgressiveData.Save();

            // The whole round is decided here, before play; _InGame is set only once generation
            // succeeds. Forcing the previous game replays the last round from its start instead.
            if (forcing && _CurrentRoundModel != null && Game.ForcerController.GetForcer().ForcerType == ForcerController.ForceType.FORCE_PREVIOUS_GAME)
            {
                _CurrentRoundModel.ResetProgress();
            }
            else
            {
                GenerateGameRound(forcing);
            }

            _InGame = true;

            //We know that a spin has just finished after we attempt to start a new one.
            Compensator.Instance.Save();
        }

        public void GenerateGameRound(bool forcing)
        {
            // The previous round is disposed before it is replaced. A replay through ResetProgress
            // skips this path and keeps the same spin model.
            _CurrentRoundModel?.Dispose();
            _CurrentRoundModel = _GameRoundFactory.BuildGameRoundModel(this, GetCurrentStakeModel(), forcing);
        }

        public StakeModel GetCurrentStakeModel()
        {
            return _StakeController.CurrentStakeModel;
        }

        public void EndGame()
        {
            if (!_InGame)
            {
                throw new InvalidOperationException("EndGame was called without a game in progress!");
            }
            PalGateway.ActivePal.EndGame(null);
            _InGame = false;
        }

        public bool ShouldWinGamble(Currency staked, Currency gambleTo)
        {
            // Delegates to the factory, so the gamble draw comes from the same random source as
            // the round outcome.
            return _GameRoundFactory.ShouldWinGamble(staked, gambleTo);
        }

        public bool CanGamble()
        {
            // Gambling needs both the flag and a positive pre-gamble win. Because of short-circuit
            // order, the round model is only read when the flag is set.
            return _GambleActive && _CurrentRoundModel.PreGambleWin > 0;
        }

        public void RegisterPreGambleWin()
        {
            // Banks the base spin's full pre-gamble win, which includes board, progressive and
            // free spin totals, even while the round is showing a free spin.
            PalGateway.ActivePal.NormalBankWin(_CurrentRoundModel.PreGambleWin, true);
        }

        public override void Dispose()
        {
        }
    }
}
