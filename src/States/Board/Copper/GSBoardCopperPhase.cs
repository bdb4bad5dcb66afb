/*
 * Three linked states move the copper: spawn, then spin the dice, then run. Each one picks the
 * next with SetNextGameState, and the run finally hands over to GSBoardAwardCopper. The spin and
 * run states read the same copper dice roll from the current round model. The spin animates the
 * "CopDice" roll, and the run moves the copper. Spawning animates the copper in only when it is
 * not yet visible.
 */
using System;
using Game.Core.GameClasses.Objects.BoardFeature;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Graphics.Sprites;
using OpenTK;

namespace Game.Core.GameClasses.States.Board.Copper
{
	public class GSBoardRunCopper : GSBoardRun
	{
		public GSBoardRunCopper() : base("BoardRunCopper") {}

		/// <summary>
		/// GSBoardRun is given the copper through this override.
		/// </summary>
		protected override BoardCharacter GetBoardCharacter()
		{
			return Game.BoardScene.Copper;
		}

		protected override int GetDiceRoll()
		{
			return Game.GameController.CurrentRoundModel.GetCurrentCopperDiceRoll();
		}

		protected override Action FinishedMovingAction()
		{
			return delegate()
			{
				SetNextGameState(TemplateState<GSBoardAwardCopper>.Instance);
			};
		}

		protected override void OnExit()
		{
		}
	}

	public class GSBoardSpawnCopper : TemplateState<GSBoardSpawnCopper>
	{
		private BoardCopper _BoardCopper;

		protected override void OnEnter()
		{
			Game.StatePrinter.Text = StateName;

			_BoardCopper = Game.BoardScene.Copper;
			if (!_BoardCopper.Visible)
			{
			    AudioManager.PlayAudio("SpawnCopper");
				AudioManager.PlayAudio("LetsHaveYou");

				// The copper is lifted by two thirds of a tile height, so the translation below
				// drops it onto its tile. For example, with tiles 90 high it starts 60 above.
				_BoardCopper.BoardAnimations.Position = new Vector2(_BoardCopper.BoardAnimations.Position.X,
				                                                    _BoardCopper.BoardAnimations.Position.Y - Game.BoardScene.Board.TileHeight/1.5f);
				Vector2 endScaling = new Vector2(1, 1);
				// The end scale keeps the facing direction: a ScaleX below 1, such as -1, ends at
				// -1, and anything else ends at 1. The value is read before Scale is set to 0.
				endScaling.X = _BoardCopper.BoardAnimations.ScaleX < 1 ? -1 : 1;
				_BoardCopper.Visible = true;
				_BoardCopper.BoardAnimations.Scale = 0;
				AnimationController.AddScalingAction(_BoardCopper.BoardAnimations, Vector2.Zero, endScaling, 0.35f, TAction.AnimType.Linear, TAction.AnimType.Linear, delegate()
				{ _BoardCopper.BoardAnimations.SetNextAnim("Idle", true); });

				// The scale and the move run together. LeaveState is called when the 0.4 s move
				// ends, which is after the 0.35 s scale has finished.
				AnimationController.AddTranslatableAction(_BoardCopper.BoardAnimations, _BoardCopper.BoardAnimations.Position,
														Game.BoardScene.Board.ConvertGridIndexToPosition(_BoardCopper.CurrentBoardTileIndex),
														0.4f, TAction.AnimType.InverseQuadratic, TAction.AnimType.InverseQuadratic, LeaveState);
			}
			else
			{
				LeaveState();
			}
		}

		protected void LeaveState()
		{
			// The reference is dropped before moving on to the spin state.
			_BoardCopper = null;
			SetNextGameState(Game.GSBoardSpinCopper);
		}

		protected override void OnExit()
		{
			base.OnExit();
		}
	}

	public class GSBoardSpinCopper : GSBoardSpinDice
	{
		public GSBoardSpinCopper() : base("BoardSpinCopper") {}

		protected override string DiceNameInScene()
		{
			return "CopDice";
		}

		protected override AnimSprite DiceRollAnimSprite()
		{
			return Game.BoardScene.CopDiceRoll;
		}

		protected override int GetDiceRoll()
		{
			return Game.GameController.CurrentRoundModel.GetCurrentCopperDiceRoll();
		}

		protected override void HandleAfterDiceRollFinished(int diceRoll)
		{
			SetNextGameState(Game.GSBoardRunCopper);
		}

		protected override void OnExit()
		{
		}
	}
}
