/*
 * Waits for the player to pick a vault in the vault feature. While it waits, the pick text pulses
 * between two scales and an ObjectHighlighter cycles over the vault bars; the player taps a vault
 * or presses start to take the highlighted one. The pick stops the pulse and music and flashes the
 * chosen bar. Afterwards it swaps bags so that the bag for the won progressive sits in the chosen
 * slot. IsComplete stays false until half a second after that swap.
 */
using System;
using System.Linq;
using Game;
using Game.Core.GameClasses.Objects;
using Game.Core.GameClasses.Objects.VaultFeature;
using Game.Core.GameClasses.Stats.Data;
using Kraken.Core;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Input;
using Kraken.Core.Layout;
using OpenTK;

namespace Game.Core.GameClasses.States.Vault
{
	public class GSVaultWaitInput : TemplateState<GSVaultWaitInput>
	{
		private float _ScaleSpeed = 0.5f;
		/// <summary>
		/// _StartScale and _EndScale swap after each pulse so each pulse runs the opposite way;
		/// _StopPickText ends the pulse loop and _VaultSelected blocks a second pick.
		/// </summary>
		private Vector2 _StartScale;
		private Vector2 _EndScale;
		private TAction _PickTextScaleAction;
		private bool _StopPickText;
		private ObjectHighlighter _HighlightVaults;
		private bool _EndState;
		private bool _VaultSelected;

		#region State

		protected override void OnEnter()
		{
			Game.StatePrinter.Text = StateName;
			_EndState = false;
			_VaultSelected = false;
			// The next state is chosen at once; IsComplete reports false until _EndState is set
			// after the pick.
			SetNextGameState(GSVaultOpenVault.Instance);
			AudioManager.PlayAudio("PickVaultMusic", -1, 1f, 1f, true);
			_StopPickText = false;

			_HighlightVaults = new ObjectHighlighter(Game.VaultScene.VaultBars.OfType<GameObject>().ToArray(), TimeSpan.FromSeconds(0.2));
			_StartScale = new Vector2(1.8f, 1.8f);
			_EndScale = new Vector2(1.2f, 1.2f);
			ScaleAction();

			foreach (Button button in Game.VaultScene.VaultButtons)
			{
				button.InputEnabled = true;
				button.OnRelease += OnVaultPress;
			}

			Game.MainScene.StartButton.InputEnabled = true;
			Game.MainScene.StartButton.State = Button.ButtonState.OVER;
			Game.MainScene.StartButton.OnRelease += StartPress;
		}

		protected void ScaleAction()
		{
			if (_StopPickText)
			{
				return;
			}

			// Each pass disposes the previous scaling action and starts a new one whose completion
			// callback is this method, giving a loop of 1.8 to 1.2, then 1.2 to 1.8, and so on,
			// with 0.5 per leg.
			_PickTextScaleAction?.Dispose();
			_PickTextScaleAction = null;
			_PickTextScaleAction = AnimationController.AddScalingAction(Game.VaultScene.PickVaultText, _StartScale, _EndScale, _ScaleSpeed, TAction.AnimType.EASE_IN_OUT_QUART,
				TAction.AnimType.EASE_IN_OUT_QUART, ScaleAction);
			FlipScales();
		}

		private void FlipScales()
		{
			Vector2 swap = _StartScale;
			_StartScale = _EndScale;
			_EndScale = swap;
		}

		protected void StartPress(Button butt)
		{
			// Start picks whichever vault the highlighter is showing at that moment, through the
			// same path as a tap.
			OnVaultPress(Game.VaultScene.VaultButtons[_HighlightVaults.IndexShowing]);
		}

		protected void OnVaultPress(Button button)
		{
			// _VaultSelected makes the first pick win, whether it came from start or a vault
			// button.
			if (!IsGameStateActive() || _VaultSelected)
			{
				return;
			}
			_VaultSelected = true;
			Game.MainScene.StartButton.OnRelease -= StartPress;
			Game.MainScene.StartButton.InputEnabled = false;
			Game.MainScene.StartButton.State = Button.ButtonState.DISABLED;

			AudioManager.StopAudio("PickVaultMusic");

			_StopPickText = true;
			if (_PickTextScaleAction != null)
			{
				// Cancel plus _StopPickText keep the completion callback from restarting the
				// pulse; the text then shrinks from its current scale to zero.
				_PickTextScaleAction.Cancel();
			}
			Sprite vaultText = Game.VaultScene.PickVaultText;
			var currentScale = new Vector2(vaultText.ScaleX, vaultText.ScaleY);
			AnimationController.AddScalingAction(Game.VaultScene.PickVaultText, currentScale, Vector2.Zero, 0.25f);

			int index = -1;
			// One pass unsubscribes every vault button and finds the index of the pressed one.
			for (var loop = 0; loop < Game.VaultScene.VaultButtons.Length; loop++)
			{
				Game.VaultScene.VaultButtons[loop].OnRelease -= OnVaultPress;
				if (Game.VaultScene.VaultButtons[loop].Equals(button))
				{
					index = loop;
				}
			}
			Game.VaultScene.PlayerVaultSelectionIndex = index;

			for (var count = 0; count < Game.VaultScene.VaultBars.Length; count++)
			{
				// Only the chosen bar stays visible, and the highlighter is disposed so it stops
				// cycling.
				Game.VaultScene.VaultBars[count].Visible = count == index;
			}
			_HighlightVaults.Dispose();
			_HighlightVaults = null;

			const float Holdtime = 0.5f;
			const float Speed = 0.1f;
			var objectToFlash = Game.VaultScene.VaultBars[index];
			AudioManager.PlayAudio("PressWinVault");
			// The flash completes into PositionWinningVaultItems, so bag positioning waits until
			// it has finished.
			AnimationController.AddAlphaAction(objectToFlash, 1, Holdtime, Speed,
				0.0f, 1f, FlashingColourAction.FlashingType.FlashUp, PositionWinningVaultItems);
		}

		protected void PositionWinningVaultItems()
		{
			ProgressiveData.ProgressiveType wonBag = Game.GameController.CurrentRoundModel.GetProgressiveTypeWon();
			// The first bag whose type matches the progressive won this round becomes WonBag.
			foreach (VaultBag bag in Game.VaultScene.VaultBags)
			{
				if (bag.BagType == wonBag)
				{
					Game.VaultScene.WonBag = bag;
					break;
				}
			}

			VaultBag wonBagPlayer = Game.VaultScene.WonBag;
			int playerSelectionIndex = Game.VaultScene.PlayerVaultSelectionIndex;

			int wonBarIndex = -1;
			for (var index = 0; index < Game.VaultScene.VaultBags.Length; index++)
			{
				if (Game.VaultScene.VaultBags[index].Equals(wonBagPlayer))
				{
					wonBarIndex = index;
					break;
				}
			}
			VaultBag playerBag = Game.VaultScene.VaultBags[playerSelectionIndex];

			// Example: the player picks slot 0 and the won bag is in slot 2. The two bags trade
			// positions and array slots, so slot 0 now holds the won bag and the old slot 0 bag
			// sits in slot 2. If the player already picked the won bag, nothing moves.
			if (!playerBag.Equals(wonBagPlayer))
			{
				Vector2 swapTempPosition = wonBagPlayer.Position;
				wonBagPlayer.Position = playerBag.Position;
				Game.VaultScene.VaultBags[playerSelectionIndex] = wonBagPlayer;
				playerBag.Position = swapTempPosition;
				Game.VaultScene.VaultBags[wonBarIndex] = playerBag;
			}

			// The value field moves into the container for the chosen slot and takes the font
			// named after the won bag's string form followed by Bag.
			Game.VaultScene.VaultCurrencyField.SetContainer(Game.VaultScene.VaultValueContainers[playerSelectionIndex]);
			Game.VaultScene.VaultCurrencyField.CurrencyText.SetFont("Graphics/Fonts/" + wonBagPlayer + "Bag");
			// Half a second later IsComplete starts returning true.
			new TimedCallback(TimeSpan.FromSeconds(0.5), () =>
			{
				_EndState = true;
			});

		}

		#endregion State

		public override bool IsComplete()
		{
			return _EndState;
		}

		protected override void OnExit()
		{
			base.OnExit();
		}

	}
}
