/*
 * Shows the compensation prize. It calls DarkenBoard with the compensation square from the round
 * model, plays the reward sound and awards that square's value. After the award it fades out the
 * ID parade and the dark tiles, then starts a new round.
 */
using System.Collections.Generic;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;

namespace Game.Core.GameClasses.States.Board.IDParade.Compensation
{
	public class GSBoardIDParadeCompensationShowWin : TemplateState<GSBoardIDParadeCompensationShowWin>
	{
		int _Windex;
		protected override void OnEnter ()
		{
			Game.StatePrinter.Text = StateName;
			_Windex = Game.GameController.CurrentRoundModel.GetCompensationSquareId ();
			Game.BoardScene.Board.DarkenBoard(_Windex);
			Kraken.Core.Audio.AudioManager.PlayAudio("BoardReward", -1, 1, 1, false);
			Game.BoardScene.AwardValue (_Windex, AfterCompReward);
		}

		private void AfterCompReward()
		{
			Game.BoardScene.FadeOutIDParade(null);
			// The dark tiles are copied into an IAlphable list, so one alpha action fades them all
			// from 0.4 to 0 over 1 s.
			List<Kraken.Core.Interfaces.IAlphable> darkTiles = new List<Kraken.Core.Interfaces.IAlphable> ();
			foreach (Kraken.Core.Graphics.Sprites.Sprite tile in Game.BoardScene.Board.DarkTiles)
			{
				darkTiles.Add(tile);
			}
			AnimationController.AddAlphaAction(darkTiles,0.4f,0.0f,1.0f,TAction.AnimType.Linear,delegate()
			{
				// After the fade, DarkenBoard is given -1 and each tile's alpha is put back to 1
				// before the new round.
				Game.BoardScene.Board.DarkenBoard(-1);
				foreach (Kraken.Core.Interfaces.IAlphable tile in darkTiles)
				{
					tile.Alpha = 1;
				}
				SetNextGameState(TemplateState<GSBoardNewRound>.Instance);
			});
		}
	}
}
