/*
 * Runs the compensation round after the ID parade. On entry it chuckles Bert, flashes Sid and sets
 * the show-win state as next. 1 s later the compensation text bounces in. 1.5 s after that the
 * music restarts, the robber is released and highlighting begins. While highlighting, Update
 * darkens the board at a new random tile about every 0.15 s. Either the Start button or an
 * invisible button over the ID parade ends the state, and OnExit unhooks both handlers and
 * disposes the invisible button.
 */
using System;
using Game.Core.GameClasses.Objects.BoardFeature;
using Kraken.Core.Assets;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Input;
using OpenTK;

namespace Game.Core.GameClasses.States.Board.IDParade.Compensation
{
	public class GSBoardIDParardeCompensation : TemplateState<GSBoardIDParardeCompensation>
	{
		private readonly TimeSpan _IntervalTime = TimeSpan.FromSeconds(0.15f);
		private bool _Highlighting;
		private TimeSpan _CurrentTime = TimeSpan.Zero;
		private int _CurrentHighlightedTile;
		private bool _EndState;
		private Button _IDParadeButton;

		protected override void OnEnter()
		{
			Game.StatePrinter.Text = StateName;
			Game.BoardScene.ChuckleBert(true);
			_EndState = false;
			_Highlighting = false;
			SetNextGameState(TemplateState<GSBoardIDParadeCompensationShowWin>.Instance);

			FlashIDParadeCharacter.Flash(FlashIDParadeCharacter.BoardCharacter.SID);

			new TimedCallback(TimeSpan.FromSeconds(1), delegate()
			{
				Game.BoardScene.BounceTextInsideBoard(Game.BoardScene.Compensation, true, true);
				//Finish this timed event when text is in place
				new TimedCallback(TimeSpan.FromSeconds(1.5f), delegate()
				{
					AudioManager.PlayAudio("BoardMusic", -1, 1, 1, true);
					ReleaseRobber.Run();

					_Highlighting = true;
					// The invisible button is a transparent pixel sprite sized and placed to cover
					// the ID parade, so a tap on it acts like the Start button.
					_IDParadeButton = new Button(Game.BoardScene.IDParade.Z, new Sprite(TextureManager.GetTransparentPixel()) {Size = Game.BoardScene.IDParade.Size, Visible = true})
					{
						Position = Game.BoardScene.IDParade.Position, InputEnabled = true
					};
					_IDParadeButton.OnRelease += WinCompensation_OnRelease;
					Game.MainScene.StartButton.OnRelease += WinCompensation_OnRelease;
					Game.MainScene.StartButton.InputEnabled = true;
					Game.MainScene.StartButton.State = Button.ButtonState.Down;
				});
			});
		}

		public override bool IsComplete()
		{
			return _EndState;
		}

		public override void Update(TimeSpan timeSinceUpdate)
		{
			base.Update(timeSinceUpdate);
			if (!_Highlighting)
			{
				return;
			}
			_CurrentTime += timeSinceUpdate;
			// Time builds up until it passes the interval, and any leftover is dropped on reset.
			// For example, frames of 0.1 s give 0.1 and then 0.2, so the tile changes on every
			// second frame.
			if (_CurrentTime <= _IntervalTime)
			{
				return;
			}
			
			_CurrentTime = TimeSpan.Zero;
			Game.BoardScene.Board.DarkenBoard(GetNextTile());
		}

		protected int GetNextTile()
		{
			int windex;
			// The draw repeats until the index differs from both the last highlighted tile and the
			// robber's tile. So the highlight always moves and never lands on the robber, and the
			// loop ends only if the board has such a tile.
			do
			{
				windex = Game.Random.Next(Game.BoardScene.Board.TotalBoardTiles);
			}
			while (windex == _CurrentHighlightedTile || windex == Game.BoardScene.Robber.CurrentBoardTileIndex);

			_CurrentHighlightedTile = windex;
			return windex;
		}

		protected virtual void WinCompensation_OnRelease(Button button)
		{
			// The Start button handler is shared, so presses while another state is active are
			// ignored.
			if (!GameStateService.IsGameStateActive(this))
			{
				return;
			}
			Game.BoardScene.BounceTextInsideBoard(Game.BoardScene.Compensation, false, false);
			_EndState = true;
		}

		protected override void OnExit()
		{
			Game.MainScene.StartButton.InputEnabled = false;
			Game.MainScene.StartButton.State = Button.ButtonState.Inactive;
			Game.MainScene.StartButton.OnRelease -= WinCompensation_OnRelease;
			_IDParadeButton.OnRelease -= WinCompensation_OnRelease;
			_IDParadeButton.Dispose();
			_IDParadeButton = null;
			base.OnExit();
		}
	}
}
