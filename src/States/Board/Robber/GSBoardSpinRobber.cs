/*
 * Robber version of GSBoardSpinDice. It shows the "RobDice" sprite and the board scene's
 * RobDiceRoll animation, and takes its roll from the round model. When the roll finishes it queues
 * the per-feature Game.GSBoardRunRobber made in GSBoardTransitionIn. OnExit has an empty body, so
 * base.OnExit does not run on leaving.
 */
using Kraken.Core.Graphics.Sprites;


namespace Game.Core.GameClasses.States.Board.Robber
{
    public class GSBoardSpinRobber : GSBoardSpinDice
    {
        public GSBoardSpinRobber()
            : base("BoardSpinRobber")
        {
        }

        #region overriden stuff
        protected override string DiceNameInScene()
        {
            return "RobDice";
        }

        protected override AnimSprite DiceRollAnimSprite()
        {
            return Game.BoardScene.RobDiceRoll;
        }

        protected override int GetDiceRoll()
        {
            var robDiceRoll = Game.GameController.CurrentRoundModel.GetCurrentRobberDiceRoll();
            return robDiceRoll;
        }

        protected override void HandleAfterDiceRollFinished(int diceRoll)
        {
            SetNextGameState(Game.GSBoardRunRobber);
        }
        #endregion
        
        protected override void OnExit()
        {
        }
    }
}
