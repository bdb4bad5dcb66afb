/*
 * Runs one spin of the reels. OnEnter clears the per-spin symbol counters and saves the round's
 * pre-gamble win as LostCredit, which GSInitialStart pays out if the game is interrupted. It then
 * spins the reels to the target window and plays the siren outside free spins. The next state is
 * queued as GSBigWin or GSShowWins up front. Start stays locked for 0.9 seconds. After that, a
 * press snaps pending reel resets and asks Update to stop the reels. The state completes when the
 * reelset stops spinning, and OnExit unhooks the skip and zeroes each reel's deceleration.
 */
using System;

using Game.Core.GameClasses.Objects.Achievements;
using Game.Core.GameClasses.Objects.Reels;
using Game.Core.GameClasses.Objects.Reels.Symbols;

using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.Events.Defined;
using Kraken.Core.Graphics;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.Reels;
using Kraken.Core.Input;
using Kraken.Core.Platform;
using Kraken.Core.Platform.Analytics;
using Kraken.Core.Social;

using OpenTK;

using Stopwatch = System.Diagnostics.Stopwatch;
using ButtonState = Kraken.Core.Input.Button.ButtonState;

using Console = System.Console;

namespace Game.Core.GameClasses.States
{
	public class GSSpinning : TemplateState<GSSpinning>
	{
		private bool _WantingToSkip;

		private TimeSpan _TimeTilAbleToSkip;

		private bool _CanSkip;

		private bool _CalledStop;
		protected override void OnEnter()
		{
			Game.StatePrinter.Text = StateName;

			AnalyticsManager.SetGameState(Game.GameController.CurrentRoundModel.InFreeSpins() ? "Spinning-Freespins" : "Spinning");
			
			// Restart state framing variables
			VaultSymbol.VaultSymCount = 0;
			RobberSymbol.RobberSymCount = 0;
			SwagBagSymbol.LastReelSwagStop = 0;

			// The countdown is reduced in Update. With 100 ms updates, the tenth update leaves
			// exactly zero, and the eleventh goes below zero and unlocks Start.
			_TimeTilAbleToSkip = TimeSpan.FromSeconds(0.9);
			_CanSkip = false;

			SocialManager.IncrementAchievementProgress(Achievements.HundredSpins, 1);
			SocialManager.IncrementAchievementProgress(Achievements.ThousandSpins, 1);

			DataManager.SetGameValue("LostCredit", (long) Game.GameController.CurrentRoundModel.PreGambleWin);

			char[][] window = Game.GameController.CurrentRoundModel.GetTargetWindow();

			// Can either spin like normal, or the GSForcer state can set things up
			Game.MainScene.Reelset.Spin(window);
			_WantingToSkip = false;
			_CalledStop = false;
			Game.MainScene.LogoAnimation.CurrentFrame = 0;
			Game.MainScene.LogoAnimation.Visible = true;
			Game.MainScene.LogoAnimation.Playing = true;

			if (!Game.GameController.CurrentRoundModel.InFreeSpins())
			{
				// Stopping a siren that is still playing lets the new one start from the
				// beginning.
				if (AudioManager.IsAudioPlaying("TitleSiren"))
				{
					AudioManager.StopAudio("TitleSiren");
				}
				AudioManager.PlayAudio("TitleSiren", -1, 1f, 1f);
			}

			if (Game.GameController.CurrentRoundModel.CurrentSpin.BigWin)
				SetNextGameState(GSBigWin.Instance);
			else
				SetNextGameState(GSShowWins.Instance);

			Game.MainScene.StartButton.InputEnabled = false;
			Game.MainScene.StartButton.State = ButtonState.IdlePressing;

			Game.MainScene.StartButton.OnRelease += SkipSpin;
		}

		private void SkipSpin(Button butt)
		{
			// The skip acts only in IdleNormal, which Update sets once the countdown has passed.
			// The skip then re-locks the button so it fires once.
			if (butt.State != ButtonState.IdleNormal)
				return;

			butt.State = ButtonState.IdlePressing;
			butt.InputEnabled = false;

			// Reels with a pending reset are placed at that action's final position before it is
			// cancelled, so skipping does not leave them part-way.
			foreach (Reel r in Game.MainScene.Reelset.GetReels())
			{
				CopsReel reel = (CopsReel) r;
				if (reel.ResetReelAction == null)
					continue;
				reel.Position = reel.ResetReelAction.FinalPosition;
				reel.ResetReelAction.Cancel();
				reel.ResetReelAction = null;
			}
			_WantingToSkip = true;
		}

		public override void Update(TimeSpan timeSinceUpdate)
		{
			base.Update(timeSinceUpdate);

			_TimeTilAbleToSkip -= timeSinceUpdate;

			if (!_CanSkip && _TimeTilAbleToSkip < TimeSpan.Zero)
			{
				_CanSkip = true;
				Game.MainScene.StartButton.InputEnabled = true;
				Game.MainScene.StartButton.State = ButtonState.IdleNormal;
			}

			if (!_WantingToSkip)
				return;
			if (_CalledStop)
				return;

			// The stop is deferred until the last reel in the set reports StartedSpin. _CalledStop
			// limits StopReels to one call per entry.
			Reel reel = Game.MainScene.Reelset.GetReel(Game.MainScene.Reelset.GetReels().Length - 1);
			if (!((CopsReel)reel).StartedSpin)
				return;
			Game.MainScene.Reelset.StopReels();
			_CalledStop = true;
		}

		public override bool IsComplete()
		{
			return !Game.MainScene.Reelset.IsSpinning();
		}
		protected override void OnExit()
		{
			Game.MainScene.StartButton.OnRelease -= SkipSpin;
			// In free spins, Start stays locked after the spin.
			if (!Game.GameController.CurrentRoundModel.InFreeSpins())
			{
				Game.MainScene.StartButton.InputEnabled = true;
				Game.MainScene.StartButton.State = ButtonState.IdleNormal;
			}

			foreach (Reel reel in Game.MainScene.Reelset.GetReels())
			{
				reel.SetSpinSpeedDecceleration(0);
			}

			base.OnExit();
		}
	}
}
