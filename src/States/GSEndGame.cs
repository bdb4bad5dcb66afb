/*
 * Closes a finished round and returns to GSIdle. It refreshes stats, adds the post-gamble win to
 * the running total, and reports that total to the leaderboard and stores it. It also logs a
 * CompletedGame analytics event with the win and stake, resets the cashbox temporary credit and
 * the win display, and ends the game on the controller.
 */
using System;
using System.Collections.Generic;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Platform.Analytics;
using Game.Core.GameClasses.Stats;
using Kraken.Core.Social;



namespace Game.Core.GameClasses.States
{
    public class GSEndGame : TemplateState<GSEndGame>
    {
        protected override void OnEnter()
        {
			Game.StatePrinter.Text = StateName;
			
            Game.Tracker.UpdateStats();
            // Uses the win after the gamble for the running total.
            Game.CurrentTotalWon += Game.GameController.CurrentRoundModel.CurrentSpin.PostGambleWin;
			SocialManager.SetLeaderboardProgress("LEADERBOARD_ID_PLACEHOLDER", "GAME_CENTER_LEADERBOARD_ID_PLACEHOLDER", Game.CurrentTotalWon);

            // Stored after the addition, so the saved CurrentTotal matches what the leaderboard
            // just received.
            DataManager.SetGameValue("CurrentTotal", Game.CurrentTotalWon);
            AnalyticsManager.LogEvent("CompletedGame", new List<Tuple<string, string>>
            {
                new Tuple<string, string>("Win", Game.GameController.CurrentRoundModel.CurrentSpin.PostGambleWin.ToString()),
                new Tuple<string, string>("Stake", Game.GameController.StakeController.CurrentStake.ToString()),
            });

			Game.MainScene.Cashbox.ResetTempCredit();
			
            Game.GameController.EndGame();

            Game.MainScene.WinningsCurrencyField.FakeValue = 0;
            DataManager.SetGameValue("LostCredit", 0);
            SetNextGameState(TemplateState<GSIdle>.Instance);
        }
		
    }
}
