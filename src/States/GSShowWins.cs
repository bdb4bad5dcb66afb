/*
 * Shows the current spin's line wins and updates win-related achievements, then hands over to
 * GSPostWins. On entry the line win total is added to the winnings display at once, and
 * highlighting starts with FinishedWinlines as its completion callback. While it runs, a Start
 * release skips the highlighting. The state is complete when there were no line wins or when the
 * callback has fired. OnExit clears the display and removes the skip hook.
 */
using System.Collections.Generic;
using Game.Core.GameClasses.Objects;
using Kraken.Core.Audio;
using Kraken.Core.Events.Defined;
using Kraken.Core.GameLogic;
using Kraken.Core.Input;
using Kraken.Core.Platform;
using Kraken.Core.Social;
using Kraken.GameModel.Wins;
using OpenTK;
using Game.Core.GameClasses.Objects.Achievements;
using ButtonState = Kraken.Core.Input.Button.ButtonState;

namespace Game.Core.GameClasses.States
{
	public class GSShowWins : TemplateState<GSShowWins>
	{
		private bool _StartButtActive;

		private bool _NoWinlines;
		private bool _EndOfWinlines;

		protected override void OnEnter()
		{
			Game.StatePrinter.Text = StateName;
			SetNextGameState(GSPostWins.Instance);
			_StartButtActive = false;

			// The winnings field's shown value jumps by the whole line total before any
			// highlighting plays.
			Game.MainScene.WinningsCurrencyField.FakeValue += (long) Game.GameController.CurrentRoundModel.CurrentSpin.LineWinTotal;

			List<BaseWin> lineWins = Game.GameController.CurrentRoundModel.GetLineWins();
			if (lineWins.Count > 0)
			{
				Game.MainScene.StartButton.InputEnabled = true;
				Game.MainScene.StartButton.State = ButtonState.IdleNormal;
				Game.MainScene.StartHighlighting(lineWins, false, false, 0, FinishedWinlines);

				//Achievements
				Currency totalWinnings = new Currency(0);
				Currency bet = Game.GameController.StakeController.CurrentStake;
				foreach (BaseWin win in lineWins)
					totalWinnings += win.Value;

				// The thresholds are checked one by one, so a single win can advance several
				// achievements. With a bet of 2 and a total of 250, the 10x, 20x, 50x and 100x
				// achievements advance, but 500x (1000) does not.
				if (totalWinnings > bet * 50)
					SocialManager.IncrementAchievementProgress(Achievements.FiftyTimesBet, 1);

				if (totalWinnings > bet * 10)
					SocialManager.IncrementAchievementProgress(Achievements.TenTimesBet, 1);

				if (totalWinnings > bet * 20)
					SocialManager.IncrementAchievementProgress(Achievements.TwentyTimesBet, 1);

				if (totalWinnings > bet * 100)
					SocialManager.IncrementAchievementProgress(Achievements.HundredTimesBet, 1);

				if (totalWinnings > bet * 500)
					SocialManager.IncrementAchievementProgress(Achievements.FiveHundredTimesBet, 1);

				if (Game.GameController.CurrentRoundModel.CurrentSpin.FiveKindWin)
					SocialManager.IncrementAchievementProgress(Achievements.FiveKind, 1);

				SocialManager.IncrementAchievementProgress(Achievements.FiveConsecWin, 1);
				SocialManager.ResetProgress(Achievements.AlwaysLose);
			}
			else
			{
				SocialManager.IncrementAchievementProgress(Achievements.AlwaysLose, 1);
				SocialManager.ResetProgress(Achievements.FiveConsecWin);
				_NoWinlines = true;
				// Returning here leaves SkipWinlines unhooked and _StartButtActive false, so
				// OnExit does not try to remove it.
				return;
			}

			_StartButtActive = true;
			Game.MainScene.StartButton.OnRelease += SkipWinlines;
		}

		protected void SkipWinlines(Button button)
		{
			// A release while the button already shows the pressed look is ignored, so only the
			// first Start press skips.
			if (button.State == ButtonState.IdlePressing)
				return;

			Game.MainScene.StartButton.State = ButtonState.IdlePressing;
			Game.MainScene.WinlineDisplay.Skip();
		}

		protected void FinishedWinlines()
		{
			_EndOfWinlines = true;

			List<BaseWin> lineWins = Game.GameController.CurrentRoundModel.GetLineWins();
			foreach (BaseWin win in lineWins)
			{
				// Counts every five-symbol line win on symbol 'I' once the highlighting has
				// finished.
				if (win.Symbol == 'I' && win.SymbolCount == 5)
				{
					SocialManager.IncrementAchievementProgress(Achievements.FiveCnR, 1);
				}
			}
		}

		public override bool IsComplete()
		{
			return _NoWinlines || _EndOfWinlines;
		}

		protected override void OnExit()
		{
			_NoWinlines = false;
			_EndOfWinlines = false;
			Game.MainScene.WinlineDisplay?.Dispose();
			Game.MainScene.WinlineDisplay = null;
			
			// In free spins, Start stays locked after the wins are shown.
			if (Game.GameController.CurrentRoundModel.InFreeSpins())
			{
				Game.MainScene.StartButton.State = ButtonState.IdlePressing;
				Game.MainScene.StartButton.InputEnabled = false;
			}

			if (_StartButtActive)
			{
				Game.MainScene.StartButton.OnRelease -= SkipWinlines;
			}

			base.OnExit();
		}
	}
}
