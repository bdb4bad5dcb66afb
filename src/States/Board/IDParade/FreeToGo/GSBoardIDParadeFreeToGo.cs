/*
 * Plays the free-to-go outcome of the ID parade as a chain of callbacks. OnEnter saves the
 * FreeToGo text position and flashes VIC, then calls ChuckleBert. ChuckleBert waits one second and
 * bounces the text in. After 0.6 seconds the text bounces out and is put back in place, and
 * EndOfChuckle restarts the board music. EndOfChuckle then fades out the parade and runs
 * ReleaseRobber before queuing GSBoardNewRound.
 */
using System;

using Kraken.Core.GameLogic.States;
using Game.Core.GameClasses.States.Board.IDParade;
using Game.Core.GameClasses.Objects;
using Kraken.Core.Graphics.Sprites;
using Game.Core.GameClasses.Objects.BoardFeature;
using Kraken.Core.Events;
using OpenTK;

namespace Game.Core.GameClasses.States.Board.IDParade.FreeToGo
{
	public class GSBoardIDParadeFreeToGo : TemplateState<GSBoardIDParadeFreeToGo>
	{
        private Vector2 _ResetFreeToGoLocation;

        protected override void OnEnter()
		{
            // Saved so the bounce-out's movement can be undone once it finishes.
            _ResetFreeToGoLocation = Game.BoardScene.FreeToGo.Position;
            FlashIDParadeCharacter.Flash(FlashIDParadeCharacter.BoardCharacter.VIC, ChuckleBert);
		}

        protected void ChuckleBert()
        {
            Game.BoardScene.ChuckleBert(true);
            new TimedCallback(TimeSpan.FromSeconds(1), () =>
            {
                Game.BoardScene.BounceTextInsideBoard(Game.BoardScene.FreeToGo, true, true, FreeToGoOnScreen);
            });
        }

        protected void FreeToGoOnScreen()
        {
            float chuckleTime = 0.6f;
            new TimedCallback(TimeSpan.FromSeconds(chuckleTime), () =>
            {
                Game.BoardScene.BounceTextInsideBoard(Game.BoardScene.FreeToGo, false, false, () =>
                {
                    Game.BoardScene.FreeToGo.Position = _ResetFreeToGoLocation;
                });
            });
            // Both timers use 0.6 seconds, so EndOfChuckle starts alongside the bounce-out, not
            // after it.
            new TimedCallback(TimeSpan.FromSeconds(0.6f), EndOfChuckle);
        }

        protected void EndOfChuckle()
        {
            Kraken.Core.Audio.AudioManager.PlayAudio("BoardMusic", -1, 1f, 1f, true);
            Game.BoardScene.FadeOutIDParade(() =>
            {
                ReleaseRobber.Run(() =>
                {
                    SetNextGameState(GSBoardNewRound.Instance);
                });
            });
        }
    }
}
