/*
 * Is the resting state of the options menu. While it is active, the options scene buttons, the
 * stake buttons and the shared back and start buttons are wired to its handlers. Each handler
 * either switches to a sub-state (store, help, achievements, leaderboards, closing) or acts in
 * place (gamble toggle, social posts). OnEnter subscribes every handler and OnExit unsubscribes
 * the same set, so sub-states can return here through Instance without handlers being added twice.
 * The social post callbacks grant a one-off 500 credit bonus, record when it was granted and hide
 * the coin sprites shown on that button.
 */
using System;
using System.Collections.Generic;
using Game;
using Game.Core.GameClasses.Objects;
using Game.Core.GameClasses.Scenes;
using Game.Core.GameClasses.States.Options.HelpPages;
using Game.Core.GameClasses.States.Options.Store;
using Kraken.Core;
using Kraken.Core.GameLogic;
using Kraken.Core.Platform;
using Kraken.Core.Platform.Analytics;
using Kraken.Core.Audio;
using Kraken.Core.GameLogic.States;
using Kraken.Core.ErrorManagement;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Input;
using OpenTK;

namespace Game.Core.GameClasses.States.Options
{
	public class GSInputOptionsMenu : TemplateState<GSInputOptionsMenu>
	{
		/// <summary>
		/// Passed to Cashbox.CreateCoins as the velocity range for both social bonus coin sprays.
		/// </summary>
		private static readonly Vector4 _VelocityRange = new Vector4(-30, -100.0f, 30, -30);

		protected override void OnEnter()
		{
			Game.StatePrinter.Text = StateName;
			SMainScene mainScene = Game.MainScene;
			mainScene.StakeUpButton.OnRelease += Game.MainScene.OnStakeUp;
			mainScene.StakeDownButton.OnRelease += Game.MainScene.OnStakeDown;
			mainScene.CheckStakeBounds();

			SOptionsScene optionsScene = Game.OptionsScene;
			// A store scene left over from the store sub-state is disposed on return here;
			// OpenStore creates a fresh one each time.
			Game.StoreScene?.Dispose();
			Game.StoreScene = null;

			mainScene.OptionsBackButton.OnRelease += CloseOptionsMenu;
			// Back and start both close the menu, and CloseOptionsMenu tells them apart by the
			// button passed in.
			mainScene.StartButton.OnRelease += CloseOptionsMenu;

			optionsScene.StoreButton.OnRelease += OpenStore;
			optionsScene.HelpButton.OnRelease += OpenHelp;
			optionsScene.TwitterButton.OnRelease += OpenTwitter;
			optionsScene.AchievementButton.OnRelease += OpenAchievements;
			optionsScene.GambleButton.OnRelease += ToggleGamble;
			optionsScene.FacebookButton.OnRelease += OpenFacebook;
			optionsScene.LeaderboardButton.OnRelease += OpenLeaderboards;

			Game.OptionsScene.EnableButtons();
			Game.MainScene.AutoplayButton.State = Button.ButtonState.DISABLED;
			Game.MainScene.AutoplayButton.InputEnabled = false;

			Game.MainScene.OptionsBackButton.InputEnabled = true;
			Game.MainScene.OptionsBackButton.State = Button.ButtonState.STANDARD;

			// Start is pressable only when CheckEnoughCredit passes; otherwise the menu can only
			// be closed with back.
			bool enableStartButton = Game.MainScene.CheckEnoughCredit();
			Game.MainScene.StartButton.State = enableStartButton ? Button.ButtonState.STANDARD : Button.ButtonState.DISABLED;
			Game.MainScene.StartButton.InputEnabled = enableStartButton;
		}

		protected void OpenStore(Button button)
		{
			// Back is locked so it cannot close the menu while the store opens, and the store
			// scene is created before the state switch.
			Game.MainScene.OptionsBackButton.InputEnabled = false;
			Game.MainScene.OptionsBackButton.State = Button.ButtonState.DOWN;

			Game.StoreScene = new SStoreScene();
			SetNextGameState(GSOpenStore.Instance);
		}

		protected void OpenHelp(Button button)
		{
			SetNextGameState(GSHelpPageStart.Instance);
		}

		protected void OpenTwitter(Button button)
		{
			// Posting failures are logged as warnings and swallowed, so the menu stays usable.
			try
			{
				PalGateway.ActivePal.SendTweet("I've just played Cops 'n' Robbers from @fenveren_ available on the App Store, it was awesome!"
					+ " Try it out free : https://play.google.com/store/apps/details?id=uk.co.fenveren.kraken.copsnrobbers", OnTwitterComplete);
			}
			catch (Exception e)
			{
				Logger.Log(Logger.LogType.WARNING, "Failed tweeting:");
				Logger.Log(Logger.LogType.WARNING, e.Message);
			}
		}

		public void OnTwitterComplete(bool isComplete)
		{
			// The bonus needs both a completed post and CheckTwitterButtonFreeCredit; if either
			// fails, nothing changes.
			if (isComplete && Game.MainScene.CheckTwitterButtonFreeCredit())
			{
				// The 500 credit win is bracketed by StartGame and EndGame on the active platform
				// layer. The same amount is then shown as coins bursting from the button's centre
				// (its position plus half its hit box).
				PalGateway.ActivePal.StartGame();
				PalGateway.ActivePal.NormalBankWin(500, true);
				PalGateway.ActivePal.EndGame();

				Button button = Game.OptionsScene.TwitterButton;
				Cashbox.CreateCoins(500, button.Position + new Vector2(button.HitBoxWidth / 2, button.HitBoxHeight / 2), new Vector2(button.HitBoxWidth, button.HitBoxHeight),
					_VelocityRange, false);
				AnalyticsManager.LogEvent("FreeCredit", new List<Tuple<string, string>>
				{
					new Tuple<string, string>("Type", "Twitter"),
				});
				// Stores the grant time in ticks under TwitterTicks, so the moment this bonus was
				// last given persists.
				DataManager.SetGameValue("TwitterTicks", DateTime.Now.Ticks);

				foreach (Sprite sprite in Game.OptionsScene.TwitterFreeCreditCoins)
				{
					sprite.Visible = false;
				}
			}
		}

		protected void OpenAchievements(Button button)
		{
			// Back is held in its pressed look while switching; the achievements and leaderboard
			// states set it back to standard on entry.
			Game.MainScene.OptionsBackButton.InputEnabled = false;
			Game.MainScene.OptionsBackButton.State = Button.ButtonState.DOWN;

			SetNextGameState(GSAchievementScreen.Instance);
		}

		protected void ToggleGamble(Button button)
		{
			Game.GameController.GambleActive = !Game.GameController.GambleActive;
			DataManager.SetGameValue("GambleState", Game.GameController.GambleActive);
			// Example: with gamble on, a press turns it off, saves false under GambleState and
			// shows the button DOWN at half alpha; the next press restores STANDARD at full alpha.
			button.State = Game.GameController.GambleActive ? Button.ButtonState.STANDARD : Button.ButtonState.DOWN;
			button.Alpha = Game.GameController.GambleActive ? 1f: 0.5f;
		}

		protected void OpenFacebook(Button button)
		{
			try
			{
				PalGateway.ActivePal.PostToFacebook("I've just played Cops 'n' Robbers from #Fenveren available on the App Store, it was awesome! Try it now! : https://play.google.com/store/apps/details?id=uk.co.fenveren.kraken.copsnrobbers", OnFacebookComplete);
			}
			catch (Exception e)
			{
				Logger.Log(Logger.LogType.ERROR, "Error posting to facebook:");
				Logger.Log(Logger.LogType.ERROR, e.Message);
			}
		}

		private void OnFacebookComplete(bool success)
		{
			// Follows the same reward path as Twitter, except the analytics event is logged before
			// the credit is granted and the time is stored under FacebookTicks.
			if (success && Game.MainScene.CheckFacebookButtonFreeCredit())
			{
				//Give Credits
				AnalyticsManager.LogEvent("FreeCredit", new List<Tuple<string, string>>
				{
					new Tuple<string, string>("Type", "Facebook"),
				});

				PalGateway.ActivePal.StartGame();
				PalGateway.ActivePal.NormalBankWin(500, true);
				PalGateway.ActivePal.EndGame();

				Button button = Game.OptionsScene.FacebookButton;
				Cashbox.CreateCoins(500, button.Position + new Vector2(button.HitBoxWidth / 2, button.HitBoxHeight / 2), new Vector2(button.HitBoxWidth, button.HitBoxHeight),
					_VelocityRange, false);
				DataManager.SetGameValue("FacebookTicks", DateTime.Now.Ticks);

				foreach (Sprite sprite in Game.OptionsScene.FacebookFreeCreditCoins)
				{
					sprite.Visible = false;
				}
			}
		}

		protected void OpenLeaderboards(Button button)
		{
			Game.MainScene.OptionsBackButton.InputEnabled = false;
			Game.MainScene.OptionsBackButton.State = Button.ButtonState.DOWN;

			SetNextGameState(GSLeaderboards.Instance);
		}

		protected void CloseOptionsMenu(Button button)
		{
			if (IsGameStateActive())
			{
				// StartOneGame is true only when the close came from the start button rather than
				// back.
				Game.MainScene.StartOneGame = button.Equals(Game.MainScene.StartButton);

				AudioManager.PlayAudio("BrokenGlass");

				Game.MainScene.OptionsBackButton.InputEnabled = false;
				Game.MainScene.OptionsBackButton.State = Button.ButtonState.DISABLED;

				SetNextGameState(GSCloseOptionsMenu.Instance);
			}
		}

		protected override void OnExit()
		{
			SOptionsScene optionsScene = Game.OptionsScene;

			Game.MainScene.OptionsBackButton.OnRelease -= CloseOptionsMenu;
			Game.MainScene.StartButton.OnRelease -= CloseOptionsMenu;

			optionsScene.StoreButton.OnRelease -= OpenStore;
			optionsScene.HelpButton.OnRelease -= OpenHelp;
			optionsScene.TwitterButton.OnRelease -= OpenTwitter;
			optionsScene.AchievementButton.OnRelease -= OpenAchievements;
			optionsScene.GambleButton.OnRelease -= ToggleGamble;
			optionsScene.FacebookButton.OnRelease -= OpenFacebook;
			optionsScene.LeaderboardButton.OnRelease -= OpenLeaderboards;

			SMainScene mainScene = Game.MainScene;
			mainScene.StakeUpButton.OnRelease -= Game.MainScene.OnStakeUp;
			mainScene.StakeDownButton.OnRelease -= Game.MainScene.OnStakeDown;

			// Leaving this state for any reason, including a sub-state, hides the stake buttons.
			mainScene.StakeUpButton.Visible = false;
			mainScene.StakeDownButton.Visible = false;

			base.OnExit();
		}


	}
}
