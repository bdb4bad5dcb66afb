/*
 * Runs the caught ending after the ID parade. It first disables the Start button, then flashes
 * Bert. After the flash it shows him caught and plays a sound. 1.2 s later it bounces the "fair
 * cop" text in, and 1 s after that lands it moves on to the final win state.
 */
using System;
using Game.Core.GameClasses.Objects.BoardFeature;
using Game.Core.GameClasses.Objects.Achievements;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Input;
using Kraken.Core.Social;

namespace Game.Core.GameClasses.States.Board.IDParade.Caught
{
	public class GSBoardIDParadeCaught : TemplateState<GSBoardIDParadeCaught>
	{
		protected override void OnEnter()
		{
			Game.StatePrinter.Text = StateName;
			Game.MainScene.StartButton.InputEnabled = false;
			Game.MainScene.StartButton.State = Button.ButtonState.Inactive;

			FlashIDParadeCharacter.Flash(FlashIDParadeCharacter.BoardCharacter.BERT, AfterFlashBert);
		}

		private void AfterFlashBert()
		{
			Game.BoardScene.BertCaughtSprite.Visible = true;
			AudioManager.PlayAudio("CorBlimey");
			new TimedCallback(TimeSpan.FromSeconds(1.2f), delegate()
			{
				Game.BoardScene.BounceTextInsideBoard(Game.BoardScene.FairCop, true, true, delegate
				{
					new TimedCallback(TimeSpan.FromSeconds(1), delegate
					{
						SetNextGameState(TemplateState<GSBoardShowFinalWin>.Instance);
					});
				});
			});
		}
	}
}
