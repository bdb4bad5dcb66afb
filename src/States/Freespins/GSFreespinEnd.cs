/*
 * Ends the free-spins feature. On entry it locks autoplay and cross-fades the free-spin background
 * and reel overlay back to the base ones. It slides the free-spins bank and its currency field off
 * to the right, and after the fade it counts any owed win down into the cashbox. The animations
 * and timers started in OnEnter set _ReadyToEnd, and IsComplete waits on that flag. OnExit then
 * checks the feature total for an achievement before play moves on to GSPreEndGame.
 */
using System;
using Game.Core.GameClasses.Objects.Achievements;
using Game.Core.GameClasses.Objects.CurrencyField;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Input;
using Kraken.Core.Platform;
using Kraken.Core.Social;
using OpenTK;

namespace Game.Core.GameClasses.States.Freespins
{
	public class GSFreespinEnd : TemplateState<GSFreespinEnd>
	{
		/// <summary>
		/// This flag is set only from the payout timer or the cashbox callback. It is cleared on
		/// entry so that a repeat visit waits again.
		/// </summary>
		bool _ReadyToEnd = false;

		protected override void OnEnter()
		{
			_ReadyToEnd = false;

			// Autoplay is switched off and its button locked, so no new spin starts while the
			// feature winds down.
			Game.MainScene.AutoplayButton.State = Button.ButtonState.Locked;
			Game.MainScene.AutoplayButton.InputEnabled = false;
			Game.GameController.AutoplayActive = false;

			// The next state is fixed here, before any animation runs, so it is already set once
			// IsComplete turns true.
			SetNextGameState( GSPreEndGame.Instance );

			// This is a one-second cross-fade. The slides use half of it, and the payout timer
			// waits 1.1 times it.
			float time = 1.0f;
			Game.StatePrinter.Text = StateName;

			AudioManager.StopAudio("FreespinsMusic");
			Game.MainScene.LogoAnimation.EndBehaviour = AnimSprite.EndAnimBehaviour.Repeat;

			// The free-spin layers are made visible so that their fade from 1 to 0 is seen while
			// the base layers fade in from 0 to 1.
			Game.MainScene.FreespinsBackground.Visible = true;
			AnimationController.AddAlphaAction(Game.MainScene.GameBackground, 0.0f, 1.0f, time, TAction.AnimType.Linear);
			AnimationController.AddAlphaAction(Game.MainScene.FreespinsBackground, 1.0f, 0.0f, time, TAction.AnimType.Linear);

			Game.MainScene.FreespinsReelOverlay.Visible = true;
			AnimationController.AddAlphaAction(Game.MainScene.ReelOverlay, 0.0f, 1.0f, time, TAction.AnimType.Linear);
			AnimationController.AddAlphaAction(Game.MainScene.FreespinsReelOverlay, 1.0f, 0.0f, time, TAction.AnimType.Linear);




			Sprite bank = Game.MainScene.FreespinsBank;
			CurrencyField bankField = Game.MainScene.FreespinsCurrencyField;
			// The start positions are kept so the slide's end callback can put both items back for
			// the next feature.
			var StartingPositions = new[] { bank.Position, bankField.Position };

			// distance is the total x width of the screen plus how wide the bank is plus the offset to the right of the bank (so it all goes off screen)
			float distance = GraphicsManager.GetWindow().GetWidth() + bank.Size.X - bank.Position.X;
			// For example, in a 1280-wide window a 200-wide bank at x 1000 gets a distance of 480
			// and ends at x 1480.
			var movement = new Vector2(distance, 0.0f);

			Game.MainScene.BackgroundController.ExitFreespins(time);

			AnimationController.AddTranslatableAction(bank, bank.Position, bank.Position + movement, time / 2.0f, TAction.AnimType.EaseInCubic, TAction.AnimType.Linear);
			// Both slides last time / 2 (0.5 s), so the single callback on the field's slide hides
			// and repositions both items together.
			AnimationController.AddTranslatableAction(bankField, bankField.Position, bankField.Position + movement, time / 2.0f, TAction.AnimType.EaseInCubic, TAction.AnimType.Linear, () =>
			{
				bank.Visible = false;
				bank.Position = StartingPositions[0];
				bankField.Visible = false;
				bankField.Position = StartingPositions[1];
				// The round model is told to leave free spins only after the slide, about 0.5 s
				// in.
				Game.GameController.CurrentRoundModel.MoveToFreeSpins(false);
			}, TAction.EndBehaviour.Reset);





			// wait till the background changes
			new TimedCallback(TimeSpan.FromSeconds(time*1.1), () =>
			{
				// With the gamble on, the total stays in the win field to be gambled.
				if (Game.GameController.CurrentRoundModel.PreGambleWin > 0 && !Game.GameController.GambleActive)
				{
					AudioManager.PlayAudio("BoardReward");
					// The win text flashes first, and the count-down starts only when the flash
					// ends.
					AnimationController.AddAlphaAction(Game.MainScene.WinningsCurrencyField.CurrencyText, 1.0f, 0.8f, 0.1f, 0.6f, 1.0f, FlashingColourAction.FlashingType.NegAlphaOnly, () =>
					{
						Action onCreditChange = () =>
						{
							_ReadyToEnd = true;
						};

						// The count-up flag is raised before the callback is registered. The state
						// then ends when the cashbox reports its credit change, not when the text
						// count-down finishes.
						Game.MainScene.Cashbox.CountUpNextCreditChange = true;
						Game.MainScene.Cashbox.OnCreditChange( onCreditChange );

						if(Game.GameController.CurrentRoundModel.PreGambleWin > 0)
						{
							AudioManager.PlayAudio("BoardCountUp");
						}
						// The text counts from PreGambleWin by minus PreGambleWin over about 2.98
						// s, so a win of 500 falls to 0. Then the field's fake value is zeroed and
						// the field is reset.
						new TextUpdater(Game.MainScene.WinningsCurrencyField.CurrencyText, Game.GameController.CurrentRoundModel.PreGambleWin, -Game.GameController.CurrentRoundModel.PreGambleWin, TimeSpan.FromSeconds(2.981), () =>
						{
							AudioManager.PlayAudio("cash2");
							Game.MainScene.WinningsCurrencyField.FakeValue = 0;
							Game.MainScene.WinningsCurrencyField.Reset();
						});
					}, TAction.EndBehaviour.Reset );
				}
				else
				{
					// With nothing to pay now, the state can end right away.
					_ReadyToEnd = true;
				}
			});
		}

		public override bool IsComplete ()
		{
			return _ReadyToEnd;
		}

		protected override void OnExit ()
		{
			// The threshold is 100 times the stake, so a stake of 0.50 gives 50. The achievement
			// advances only when the feature total is strictly above it.
			Currency stakeDouble = Game.GameController.StakeController.CurrentStake * 100;
			if(Game.GameController.CurrentRoundModel.FreespinsTotalWon () > stakeDouble)
			{
				SocialManager.IncrementAchievementProgress(Achievements.HundredTimesFeature);
			}

			base.OnExit ();
		}
	}
}
