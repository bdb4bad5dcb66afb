/*
 * Handles the copper arriving on a tile. If the copper and robber share a tile, it plays a caught
 * animation and starts two timed sequences: at 0.45 s a "nicked" text and ID parade reveal, and at
 * 0.9 s a jail cell whose bars drop over the tile. Each sequence sets its own flag when its last
 * animation ends. IsComplete is true only once both flags are set, and the next state, the ID
 * parade start, is chosen up front. If they don't share a tile, both flags are set at once and the
 * next state is a new round.
 */
using System;
using Game.Core.GameClasses.Objects;
using Game.Core.GameClasses.Objects.BoardFeature;
using Game.Core.GameClasses.Objects.Achievements;
using Kraken.Core.Audio;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Social;
using OpenTK;
using Kraken.Core.Events;

namespace Game.Core.GameClasses.States.Board.Copper
{
	public class GSBoardAwardCopper : TemplateState<GSBoardAwardCopper>
	{
		private BoardCopper _Copper;
		private BoardRobber _Robber;
		private AnimSprite _CaughAnim;
		/// <summary>
		/// The tile position of the catch is saved on entry, so JailTheRobber can place the cell
		/// there when its timer fires.
		/// </summary>
		private Vector2 _CurrentGridPosition;
		
		private const float FADE_CAUGHT_TIME_IN_SECS = 0.6f;
		/// <summary>
		/// The jail starts at 0.9 s and the ID parade text at 0.45 s, so the two sequences overlap.
		/// </summary>
		private const double TIME_CAUGHT_BEFORE_JAIL = 0.9;

		/// <summary>
		/// There is one completion flag per sequence. Both are reset on every entry because the
		/// state is reached through a shared Instance.
		/// </summary>
		private bool _RobberJailed;
		private bool _IDParadeShown;

		protected override void OnEnter()
		{
			Game.StatePrinter.Text = StateName;

			_RobberJailed = false;
			_IDParadeShown = false;

			_Copper = Game.BoardScene.Copper;
			_Robber = Game.BoardScene.Robber;
			_CaughAnim= Game.BoardScene.CaughtAnimation;
			if (_Copper.CurrentBoardTileIndex == _Robber.CurrentBoardTileIndex)
			{
				_CurrentGridPosition = Game.BoardScene.Board.ConvertGridIndexToPosition(_Copper.CurrentBoardTileIndex);
				_CaughAnim.Position = _CurrentGridPosition;
				_CaughAnim.Visible = true;
				_CaughAnim.Playing = true;
				// Both characters are hidden and their animations paused while the caught
				// animation plays in their place.
				_Copper.Visible = false;
				_Robber.Visible = false;
				_Copper.BoardAnimations.Playing = false;
				_Robber.BoardAnimations.Playing = false;

				AudioManager.PlayAudio("BoardFight", -1);

				new TimedCallback(TimeSpan.FromSeconds(0.45), NickedIDParadeShown);
				new TimedCallback(TimeSpan.FromSeconds(TIME_CAUGHT_BEFORE_JAIL), JailTheRobber);


				// A catch breaks any run of consecutive board moves, so both counters start again.
				SocialManager.ResetProgress(Achievements.FiveConsecBoardMoves);
				SocialManager.ResetProgress(Achievements.TenConsecBoardMoves);
				SetNextGameState(TemplateState<IDParade.GSBoardIDParadeStart>.Instance);
			}
			else
			{
				// Nothing was caught, so both flags are set now and IsComplete is true straight
				// away.
				_RobberJailed = true;
				_IDParadeShown = true;
				SetNextGameState(TemplateState<GSBoardNewRound>.Instance);
			}
		}

		protected void JailTheRobber()
		{
			AudioManager.StopAudio("BoardMusic");
			Sprite cell = Game.BoardScene.JailCellBackground;
			Sprite bars = Game.BoardScene.JailCellBars;
			// Subtracting each sprite's Offset lines its image up with the tile position.
			cell.Position = _CurrentGridPosition - cell.Offset;
			bars.Position = _CurrentGridPosition - bars.Offset;
			// The clip rectangle is taken from the bars' bounds at their resting spot. Moving the
			// bars up by their own height then places them wholly outside it, so they start
			// hidden. For example, bars 100 high resting at Y 300 move to Y 200. The bounce later
			// brings them back to 300, and they appear as they enter the clip area.
			bars.SetClipperUseSpriteBounds();
			bars.SetClipperState(true);
			bars.Y -= bars.Height;
			cell.Visible = true;
			bars.Visible = true;
			//Remove the catching sprite 
			AnimationController.AddAlphaAction(_CaughAnim, 1, 0.0f,
			                                   FADE_CAUGHT_TIME_IN_SECS, TAction.AnimType.Linear,
			                                   delegate
			                                   {
													_CaughAnim.Playing = false;
													_CaughAnim.Visible = false;
													// Alpha is set back to 1 after hiding, so the shared
													// caught animation is fully opaque the next time it
													// is shown.
													_CaughAnim.Alpha = 1.0f;

													AudioManager.PlayAudio("CellDoor");
			                                        AnimationController.AddBouncingAction(bars, 50.0f, 0.3f, bars.Position,
			                                                                              new Vector2(bars.X, bars.Y + bars.Height),
			                                                                              TAction.EndBehaviour.Persist,
			                                                                              delegate
			                                                                              {
			                                                                                  // Once the bars have landed, clipping is switched
			                                                                                  // off and the jail half of the state is marked done.
			                                                                                  bars.SetClipperState(false);
			                                                                                  _RobberJailed = true;
			                                                                              });
			                                   });
			// The robber's animations are shown again straight away, not after the fade.
			_Robber.BoardAnimations.Visible = true;
		}

		private void NickedIDParadeShown()
		{
			Sprite logo = Game.BoardScene.BoardLogo;
			// The logo's position is saved so it can be put back after its bounce moves it.
			Vector2 logoStartPos = logo.Position;
			AudioManager.PlayAudio("YourNicked", -1);
			Game.BoardScene.BounceTextInsideBoard(logo, false, false, delegate { logo.Position = logoStartPos;});
			// The end of YourNicked's bounce drives the rest. The text fades out, and only then is
			// the logo hidden and its alpha reset. The ID parade is shown dark and brought up to
			// white by a colour action.
			Game.BoardScene.BounceTextInsideBoard(Game.BoardScene.YourNicked, false, true, delegate
			                                                                    {
																					AnimationController.AddAlphaAction(Game.BoardScene.YourNicked, 1, 0, 0.5f, TAction.AnimType.Linear, delegate
																                    {
																						logo.Visible = false;
																						logo.Alpha = 1;
																					});
			                                                                        Game.BoardScene.IDParade.Colour = new Colour(0.3f, 0.3f, 0.3f);
			                                                                        Game.BoardScene.IDParade.Alpha = 1;
			                                                                        Game.BoardScene.IDParade.Visible = true;
			                                                                        AnimationController.AddColourAction(Game.BoardScene.IDParade,
			                                                                                                            new Colour(0.3f, 0.3f, 0.3f),
			                                                                                                            new Colour(0.7f, 0.7f, 0.7f),
			                                                                                                            Colour.White,
			                                                                                                            0.55f, 0.05f,
			                                                                                                            default(FlashingColourAction.FlashingType),
			                                                                                                            delegate
			                                                                                                            {
																														// The ID parade half is done only when this colour
																														// action ends, which also shows Bert's label.
																														_IDParadeShown = true;
																														Game.BoardScene.BertLabel.Alpha = 1;
																														Game.BoardScene.BertLabel.Visible = true;
			                                                                                                            });
			                                                                    });
		}

		public override bool IsComplete()
		{
			return _IDParadeShown && _RobberJailed;
		}

		protected override void OnExit()
		{
			base.OnExit();
		}
	}
}
