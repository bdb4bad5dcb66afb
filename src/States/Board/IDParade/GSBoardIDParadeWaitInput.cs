/*
 * Waits for the player to stop the ID parade. On entry it queues GSBoardIDParadeShowResult and
 * hides every dark character at full alpha. It then starts an ObjectHighlighter cycling over them
 * every 0.1 seconds and lays a transparent button over the parade area. That button and the start
 * button share one handler. A release while active disposes the highlighter, disables the start
 * button, stops the parade music and sets _EndState for IsComplete. OnExit unhooks both handlers
 * and disposes the button.
 */
using Kraken.Core.GameLogic.States;
using Game.Core.GameClasses.Objects;
using Kraken.Core.Input;
using Kraken.Core.GameLogic;
using Kraken.Core.Graphics.Sprites;
using System.Linq;
using System;
using Kraken.Core.Assets;
using Kraken.Core.Audio;

namespace Game.Core.GameClasses.States.Board.IDParade
{
	public class GSBoardIDParadeWaitInput : TemplateState<GSBoardIDParadeWaitInput>
	{
        private ObjectHighlighter _HighlightDarkCharacters;
		private bool _EndState;

        private Button _IDParadeButton;

        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;
            // Reset on every entry because the singleton instance is reused.
            _EndState = false;

            SetNextGameState(GSBoardIDParadeShowResult.Instance);
            
            // Every character starts hidden at alpha 1, so the highlighter begins from the same
            // look each time.
            foreach(var suspect in Game.BoardScene.DarkCharacters)
            {
                suspect.Visible = false;
                suspect.Alpha = 1;
            }
            // OfType keeps only entries that are GameObjects; the highlighter gets a fixed array
            // copy.
            _HighlightDarkCharacters = new ObjectHighlighter(Game.BoardScene.DarkCharacters.OfType<GameObject>().ToArray(), TimeSpan.FromSeconds(0.1f), true);


            _IDParadeButton = new Button(Game.BoardScene.IDParade.Z, new Sprite(TextureManager.GetTransparentPixel())
            {
                Size = Game.BoardScene.IDParade.Size,
                Visible = true
            })
            { Position = Game.BoardScene.IDParade.Position, InputEnabled = true};
            _IDParadeButton.OnRelease += StopButton_OnRelease;
            // The shared start button must lose this handler in OnExit, or later releases would
            // still call it.
            Game.MainScene.StartButton.OnRelease += StopButton_OnRelease;
            Game.MainScene.StartButton.InputEnabled = true;
            Game.MainScene.StartButton.State = Button.ButtonState.PRESSING;
        }

        public override bool IsComplete()
        {
        	return _EndState;
        }

        protected virtual void StopButton_OnRelease(Button button)
        {
            // Releases arriving while another state is active are ignored.
            if (GameStateService.IsGameStateActive(this) == false)
                return;

            EndState();
        }

        protected void EndState()
        {
            // The highlighter is dropped here, at the press, not in OnExit. This stops the cycling
            // before ShowResult sets the final visibility.
            _HighlightDarkCharacters.Dispose();
            _HighlightDarkCharacters = null;

            Game.MainScene.StartButton.InputEnabled = false;
            Game.MainScene.StartButton.State = Button.ButtonState.DISABLED;
            AudioManager.StopAudio("IDParadeMusic");
            _EndState = true;
        }

        protected override void OnExit()
        {
            _IDParadeButton.OnRelease -= StopButton_OnRelease;
            Game.MainScene.StartButton.OnRelease -= StopButton_OnRelease;

            _IDParadeButton.Dispose();
            _IDParadeButton = null;
            
            base.OnExit();
        }
    }
}
