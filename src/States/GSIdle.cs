/*
 * Runs the idle phase between rounds, in which the player can start a game, change the stake, open
 * options or, when short of credit, open the store. OnEnter wires the Start, Options and stake
 * buttons, and loads the stored free-credit time. It then either starts a round at once, enables
 * Options, or shows a Get Credit popup. It also hooks coin and credit change events so that each
 * change re-runs CheckStakeBounds. OnStart begins the round and queues GSForcer or GSSpinning.
 * OnExit reverses every hook, and the base OnExit disposes this instance so the next visit gets a
 * fresh one.
 */
using System;
using System.Linq;
using Game.Core.GameClasses.Objects;
using Game.Core.GameClasses.Objects.Achievements;
using Game.Core.GameClasses.Scenes;
using Game.Core.GameClasses.States.Options;
using Game.Core.GameClasses.States.Options.Store;
using Game.Core.GameClasses.Stats;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.Events.Defined;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Input;
using Kraken.Core.Platform;
using Kraken.Core.Platform.Analytics;
using ButtonState = Kraken.Core.Input.Button.ButtonState;

namespace Game.Core.GameClasses.States
{
	public class GSIdle : TemplateState<GSIdle>
	{
		/// <summary>
		/// Holds the stored FreeCreditTime tick count, read on entry, or tick zero when nothing is
		/// stored.
		/// </summary>
		private DateTime _TimeOfPress;
		private bool _GameStarted;

		private bool _ShowGetCreditMessage;
		private PopupMessage _NoCreditMessage;

		private bool _UnHookedCredit;
		protected override void OnEnter()
		{
			Game.StatePrinter.Text = StateName;
			_GameStarted = false;

			Game.MainScene.StakeUpButton.OnRelease += Game.MainScene.OnStakeUp;
			Game.MainScene.StakeDownButton.OnRelease += Game.MainScene.OnStakeDown;

			// A store scene left over from the Get Credit path is disposed on return, because that
			// path builds a new standalone one each time.
			if (Game.StoreScene != null)
			{
				Game.StoreScene.Dispose();
				Game.StoreScene = null;
			}

			// The stored object is unboxed as a long and used as a tick count.
			object timeOfPressVar = DataManager.GetGameValue("FreeCreditTime");
			if (timeOfPressVar != null)
				_TimeOfPress = new DateTime((long) timeOfPressVar);
			else
				_TimeOfPress = new DateTime(0);


			Game.MainScene.StartButton.OnRelease += OnStart;
			Game.MainScene.OptionsButton.OnRelease += OpenOptionsMenu;

			AnalyticsManager.SetGameState("Idle");

			//Determines which buttons are deactivated
			if (Game.MainScene.CheckStakeBounds())
			{
				// This is reached only when CheckStakeBounds returns true. Autoplay or a pending
				// single game then starts the next round with no user input.
				if (Game.GameController.AutoplayActive || Game.MainScene.StartOneGame)
				{
					OnStart(null);//Start new game, Autoplay is active or times X How Many Games To Play
				}
				else
				{
					Game.MainScene.OptionsButton.State = ButtonState.IdleNormal;
					Game.MainScene.OptionsButton.InputEnabled = true;
				}
			}
			else if (Game.MainScene.Cashbox.GetShownCredit() + Coin.GetListOfActiveCoins().Sum(listOfActiveCoin => listOfActiveCoin.Value) >= Game.GameController.StakeController.MinStake)
			{
				// This branch runs when the shown credit plus the value of coins still on screen
				// reaches the minimum stake. For example, 80 shown plus coins of 30 and 10 gives
				// 120 against a minimum of 100.
				Game.MainScene.OptionsButton.State = ButtonState.IdleNormal;
				Game.MainScene.OptionsButton.InputEnabled = true;
			}
			else
			{
				// Neither check passed, so a Get Credit popup is shown. Releasing it logs the tap,
				// builds a standalone store scene and moves to GSOpenStore.
				_ShowGetCreditMessage = true;
				_NoCreditMessage = new PopupMessage("Get Credit!") { Visible = true, InputEnabled = true };
				_NoCreditMessage.Position -= new OpenTK.Vector2(0, 215);
				_NoCreditMessage.AddOnReleaseAction(() =>
				{
					AnalyticsManager.LogEvent("Button-NoCredit");
					Game.StoreScene = new SStoreScene() {StandAlone = true};
					SetNextGameState(GSOpenStore.Instance);
				});
				Game.MainScene.OptionsButton.State = ButtonState.IdleNormal;
				Game.MainScene.OptionsButton.InputEnabled = true;
			}

			// Both hooks are removed again in OnExit. The credit hook is left off when a game has
			// already started above; otherwise OnStart removes it later. _UnHookedCredit tracks it.
			EventsService.HookEvent(Cashbox.OnCoinChange, CheckStateEvent);
			if (!_GameStarted) EventsService.HookEvent(Pal.OnCreditChange, CheckStateEvent);
			_UnHookedCredit = _GameStarted;
		}

		private void CheckStateEvent(object data)
		{
			Game.MainScene.CheckStakeBounds();
		}
		public override void Update(TimeSpan timeSinceUpdate)
		{
			base.Update(timeSinceUpdate);

			var deltaTsp = (DateTime.Now - _TimeOfPress);
			// The popup is removed once shown credit plus coin values is strictly above the
			// minimum stake, for example 60 plus a 50 coin against 100.
			if (_NoCreditMessage != null)
				if (
					Game.MainScene.Cashbox.GetShownCredit() +
					Coin.GetListOfActiveCoins().Sum(listOfActiveCoin => listOfActiveCoin.Value) >
					Game.GameController.StakeController.MinStake)
				{
					_NoCreditMessage.Dispose();
					_NoCreditMessage = null;
				}
		}

		/// <summary>
		/// Start and Autoplay are locked in the pressed look before the switch, so no round can
		/// begin while the options scene opens.
		/// </summary>
		public void OpenOptionsMenu(Button btn)
		{
			AudioManager.PlayAudio("MenuButton", -1, 1, 1f);
			btn.State = ButtonState.IdlePressing;
			Game.MainScene.AutoplayButton.State = ButtonState.IdlePressing;
			Game.MainScene.AutoplayButton.InputEnabled = false;
			Game.MainScene.StartButton.State = ButtonState.IdlePressing;
			Game.MainScene.StartButton.InputEnabled = false;

			//Switch state to menu state
			Game.OptionsScene = new SOptionsScene();
			SetNextGameState(GSOpenOptionsMenu.Instance);
		}

		public void OnStart(Button btn)
		{
			// This guards against a second start in one visit, such as an auto-start from OnEnter
			// followed by a Start release.
			if (_GameStarted)
				return;
			_GameStarted = true;

			Game.MainScene.StartOneGame = false;

			// Credit changes stop triggering CheckStakeBounds once a round starts. The flag stops
			// OnExit from unhooking the handler a second time.
			if (!_UnHookedCredit)
			{
				_UnHookedCredit = true;
				EventsService.UnHookEvent(Pal.OnCreditChange, CheckStateEvent);
			}

			Game.MainScene.StartButton.InputEnabled = false;
			Game.MainScene.StartButton.State = ButtonState.IdleNormal;

			Game.MainScene.StakeUpButton.Visible = false;
			Game.MainScene.StakeDownButton.Visible = false;
			Game.MainScene.OptionsButton.State = ButtonState.IdlePressing;
			Game.MainScene.OptionsButton.InputEnabled = false;

			// The forcer check is evaluated once, so StartNewGame and the choice of next state
			// agree.
			bool isForcer = Game.ForcerController != null && Game.ForcerController.IsForcerActive();
			Game.GameController.StartNewGame(isForcer);


			// A null round model also resets the field, because null is not equal to true.
			if (Game.GameController.CurrentRoundModel?.InFreeSpins() != true)
			{
				Game.MainScene.WinningsCurrencyField.Reset();
			}

			// Registering the pre-gamble win and saving the Compensator are both skipped while a
			// forcer is active.
			if (Game.ForcerController == null || !Game.ForcerController.IsForcerActive())
			{
				Game.GameController.RegisterPreGambleWin();

				Compensator.Instance.Save();
			}

			Game.Tracker.StartGame();
			SetNextGameState(isForcer ? (GameState) GSForcer.Instance : GSSpinning.Instance);

			var coins = Coin.GetListOfActiveCoins();
			foreach (var coin in coins)
			{
				coin.CollectValue();
			}
		}
		protected override void OnExit()
		{
			Game.MainScene.StartButton.OnRelease -= OnStart;
			Game.MainScene.OptionsButton.OnRelease -= OpenOptionsMenu;

			Game.MainScene.StakeUpButton.OnRelease -= Game.MainScene.OnStakeUp;
			Game.MainScene.StakeDownButton.OnRelease -= Game.MainScene.OnStakeDown;

			Game.MainScene.StakeUpButton.Visible = false;
			Game.MainScene.StakeDownButton.Visible = false;
			_NoCreditMessage?.Dispose();
			_NoCreditMessage = null;

			EventsService.UnHookEvent(Cashbox.OnCoinChange, CheckStateEvent);
			// The credit hook is removed only if it is still attached, that is, no game started
			// during OnEnter and OnStart has not already removed it.
			if (!_UnHookedCredit)
			{
				EventsService.UnHookEvent(Pal.OnCreditChange, CheckStateEvent);
			}

			base.OnExit();
		}
	}
}
