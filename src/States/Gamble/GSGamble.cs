/*
 * Runs the gamble on top of the pie-gamble base state. It fades the main scene and bottom bar out,
 * then builds the gamble scene and starts the base state, which gets that scene from
 * GetGambleScene. The button handlers add sounds around the base behaviour, and each spin's result
 * is saved as LostCredit. After the base pre-exit, the gamble scene fades out while the main scene
 * fades back in, and only then does IsComplete return true and play move to GSEndGame. On exit the
 * final gamble amount is written to the current spin, and the scene and asset pack are released.
 */
using System;
using System.Collections.Generic;
using Game.Core.GameClasses.Objects.Achievements;
using Game.Core.GameClasses.Objects.Debug;
using Game.Core.GameClasses.Scenes;
using Kraken.Core.Assets;
using Kraken.Core.Audio;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.Gambles;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Input;
using Kraken.Core.Interfaces;
using Kraken.Core.Platform;
using Kraken.Core.Platform.Analytics;
using Kraken.Core.Social;

namespace Game.Core.GameClasses.States.Gamble
{
	public class GSGamble : PieGambleState
	{
		private SGambleScene _GambleScene;

		/// <summary>
		/// This is set when the fade-back finishes and cleared in OnExit, so every gamble waits for
		/// its own fade.
		/// </summary>
		private bool RemoveGambleScreen { get; set; }

		/// Default Constructor for GSGamble
		public GSGamble()
			: base("Gamble", TimeSpan.FromSeconds( 30 ), ButtonType.Plus)
		{ }

		/// When the State is entered.
		protected override void OnEnter()
		{
			Game.StatePrinter.Text = StateName;

			AnalyticsManager.SetGameState("Gamble");

			// The pack is loaded under the name "Gamble", which OnExit uses to unload it.
			AssetPack.LoadAssetPack("Content/Graphics/Gamble.pack", "Gamble");

			// Active coins are disposed so none stay over the gamble screen. Null entries are
			// skipped.
			foreach(var o in Objects.Coin.GetListOfActiveCoins())
			{
				if(o != null)
				{
					o.Dispose();
				}
			}

			List<IAlphable> list = Game.MainScene.MainSceneAssetsToRemove();

			list.AddRange(Game.MainScene.GetBottomBar());

			// base.OnEnter is held back until the 0.5 s fade ends, so _GambleScene already exists
			// when the base state starts. Before that, GetGambleScene returns null.
			AnimationController.AddAlphaAction(list, 1.0f, 0.0f, 0.5f, TAction.AnimType.Linear, () =>
			{
				_GambleScene = new SGambleScene();

				AudioManager.PlayAudio("GambleBg", -1, 1f, 1f, true);

				base.OnEnter();
			}, TAction.EndBehaviour.Reset);
		}

		protected override PieGambleScene GetGambleScene()
		{
			return _GambleScene;
		}

		protected override bool GetShouldWin(Currency staked, Currency gambleTo)
		{
			// While the gamble win forcer is chosen, every gamble spin wins.
			if (Game.ForcerController != null && Game.ForcerController.GetForcer().ForcerType == ForcerController.ForceType.FORCE_GAMBLE_WIN)
			{
				return true;
			}
			// Otherwise the game controller decides from the staked amount and the target amount.
			return Game.GameController.ShouldWinGamble(staked, gambleTo);
		}

		public override GameState GetNextGameState()
		{
			return GSEndGame.Instance;
		}

		public override bool IsComplete()
		{
			return RemoveGambleScreen;
		}


		public override void OnPreExitComplete()
		{
			// The base pre-exit runs first, and then both 0.5 s fades start together.
			base.OnPreExitComplete();

			AnimationController.AddAlphaAction(_GambleScene, 1.0f, 0.0f, 0.5f, TAction.AnimType.Linear);

			List<IAlphable> list = Game.MainScene.MainSceneAssetsToRemove();

			list.AddRange(Game.MainScene.GetBottomBar());

			// Only the callback on the main-scene fade sets RemoveGambleScreen, which lets
			// IsComplete finish the state.
			AnimationController.AddAlphaAction(list, 0.0f, 1.0f, 0.5f, TAction.AnimType.Linear, () =>
			{
				RemoveGambleScreen = true;
			}, TAction.EndBehaviour.Reset);
		}


		public override void OnGamble(Button button)
		{
			if( button.State == Button.ButtonState.Normal )
			{
				AudioManager.PlayAudio("GambleSpin");
			}

			// A running win-field animation is skipped so the field shows its settled value before
			// the next gamble.
			if( Game.MainScene.WinningsCurrencyField.Animating )
			{
				Game.MainScene.WinningsCurrencyField.Skip();
			}

			base.OnGamble( button );
		}

		public override void OnSave(Button button)
		{
			// The collect sound plays only when the button is lit and the scene allows saving.
			if( button.Lit && _GambleScene.CanSaveMoney() )
			{
				AudioManager.PlayAudio("GambleCollect");
			}

			base.OnSave(button);
		}

		public override void OnSwap(Button button)
		{
			if( !_GambleScene.IsSpinning )
			{
				AudioManager.PlayAudio("GambleSwap");
			}

			base.OnSwap(button);
		}

		public override void OnCollect(Button button)
		{
			base.OnCollect(button);

			// The base collect runs first. A null button counts as lit, so a collect without a
			// press still plays the sound.
			if( button == null || button.Lit )
			{
				AudioManager.PlayAudio("GambleCollect");
			}
		}

		public override void OnSpinComplete(bool wasWin, Currency totalGambleWinnings)
		{
			AudioManager.PlayAudio(wasWin ? "GambleWin" : "GambleLose");

			// The gamble's result replaces the pending win, so an interrupted game pays this.
			DataManager.SetGameValue("LostCredit", (long) totalGambleWinnings);

			base.OnSpinComplete(wasWin, totalGambleWinnings);
		}

		public override void OnPlus(Button button)
		{
			if( button.Lit )
			{
				AudioManager.PlayAudio("GamblePlus");
			}

			base.OnPlus( button );
		}

		public override void OnMinus(Button button)
		{
			if( button.Lit )
			{
				AudioManager.PlayAudio("GambleMinus");
			}

			base.OnMinus( button );
		}

		public override void OnSaveEnd()
		{
			base.OnSaveEnd();

			AudioManager.PlayAudio("GambleCollect");
		}

		protected override void OnExit()
		{
			AudioManager.StopAudio("GambleBg");

			// The flag is cleared so the next gamble starts incomplete.
			RemoveGambleScreen = false;
			// The final amount is read before the scene is disposed and nulled below.
			Game.GameController.CurrentRoundModel.CurrentSpin.PostGambleWin = _GambleScene.GetFinalGambleAmount();

			if( _GambleScene != null )
			{
				_GambleScene.Dispose();
			}

			_GambleScene = null;

			AssetPack.UnloadAssetPack("Gamble");

			base.OnExit();
		}
	}
}
