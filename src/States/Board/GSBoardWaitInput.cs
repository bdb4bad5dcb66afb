/*
 * Waits for the player to roll the robber's dice. On entry it queues Game.GSBoardSpinRobber and
 * lays an input button over the dice holder. Both that button and the main start button are wired
 * to one handler. A release while this state is active sets _EndState, so IsComplete lets the
 * state machine move on, and disables the start button. OnExit unhooks both handlers and disposes
 * the button.
 */
using Game.Core.GameClasses.States.Board.Copper;
using Game.Core.GameClasses.States.Board.Robber;
using Kraken.Core.Assets;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Input;

namespace Game.Core.GameClasses.States.Board
{
    public class GSBoardWaitInput : TemplateState<GSBoardWaitInput>
    {
        private bool _EndState;

        private Button _DiceButton;

        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;
            // Reset on every entry because the singleton instance is reused each round.
            _EndState = false;

            // The next state is queued up front. The move itself waits for IsComplete to return
            // true.
            SetNextGameState(Game.GSBoardSpinRobber);
            
            // The button's black-pixel sprite is sized to the holder, so the whole holder area
            // takes the release.
            _DiceButton = new Button(Game.BoardScene.DicerHolder.Z, new Sprite(TextureManager.GetBlackPixel())
                {
                    Size = Game.BoardScene.DicerHolder.Size
                })
                { Position = Game.BoardScene.DicerHolder.Position, InputEnabled = true };
            _DiceButton.OnRelease += RollButton_OnRelease;
            // The shared start button keeps its subscribers, so OnExit must remove this handler or
            // later releases would still reach it.
            Game.MainScene.StartButton.OnRelease += RollButton_OnRelease;
            Game.MainScene.StartButton.InputEnabled = true;
            Game.MainScene.StartButton.State = Button.ButtonState.PRESSED;
        }

        public override bool IsComplete()
        {
        	return _EndState;
        }

        protected override void OnExit()
        {
            Game.MainScene.StartButton.OnRelease -= RollButton_OnRelease;
            _DiceButton.OnRelease -= RollButton_OnRelease;
            _DiceButton.Dispose();
            _DiceButton = null;

            base.OnExit();
        }

        protected virtual void RollButton_OnRelease(Button button)
        {
            // Releases arriving when this state is not the active one are ignored.
            if (GameStateService.IsGameStateActive(GSBoardWaitInput.Instance) == false)
                return;
            
            EndState();
        }

        private void EndState()
        {
        	_EndState = true;

            Game.MainScene.StartButton.InputEnabled = false;
            Game.MainScene.StartButton.State = Button.ButtonState.DISABLED;
        }
    }
}
