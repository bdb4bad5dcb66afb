/*
 * Base for the dice-rolling states of the board. On entry it hides the static dice found in the
 * board scene by the subclass's name, then shows and plays the subclass's roll animation with its
 * sound. After GetSpinTime seconds a timed callback runs DiceRollFinished, which shows the static
 * dice on the rolled face and hides the animation. It then passes the roll on to the subclass,
 * which picks the next state.
 */
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Graphics.Sprites;
using System;

namespace Game.Core.GameClasses.States.Board
{
    public abstract class GSBoardSpinDice : GameState
    {
        AnimSprite _Dice;
        AnimSprite _DiceRoll;

        #region overridable stuff
        protected abstract string DiceNameInScene();
        protected abstract AnimSprite DiceRollAnimSprite();
        protected abstract int GetDiceRoll();
        protected abstract void HandleAfterDiceRollFinished(int diceRoll);
        #endregion

        protected GSBoardSpinDice(string name)
            : base(name)
        {
        }

        protected float GetSpinTime()
        {
            return 1.236f;
        }

        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;

            // The cast throws if the named scene object is not an AnimSprite.
            _Dice = (AnimSprite)Game.BoardScene.GetObjectFromScene(DiceNameInScene());
            _Dice.Visible = false;


            _DiceRoll = DiceRollAnimSprite();
            AudioManager.PlayAudio("DiceRoll");
            _DiceRoll.Visible = true;
            _DiceRoll.Playing = true;

            new TimedCallback(TimeSpan.FromSeconds(GetSpinTime()), DiceRollFinished);
        }

        private void DiceRollFinished()
        {
            _Dice.Visible = true;
            
            // The roll is treated as 1-based. A roll of 4 shows frame 3, and
            // HandleAfterDiceRollFinished receives the zero-based 3, not 4.
            int currentDiceRoll = GetDiceRoll() - 1;
            _Dice.CurrentFrame = currentDiceRoll;

            _DiceRoll.Visible = false;
            _DiceRoll.Playing = false;

            HandleAfterDiceRollFinished(currentDiceRoll);
        }
    }
}
