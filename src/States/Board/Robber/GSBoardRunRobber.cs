/*
 * Robber movement state built on GSBoardRun. It supplies the robber, its dice roll from the round
 * model and a finish action that queues GSBoardAwardRobber. On entry it fades out a visible start
 * sprite, brings back the last reward, runs the base entry and counts the consecutive-move
 * achievements. OnExit is overridden with an empty body, so base.OnExit does not run on leaving.
 */
using Game.Core.GameClasses.Objects.BoardFeature;
using Kraken.Core.Interfaces;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Social;
using Game.Core.GameClasses.Objects.Achievements;

namespace Game.Core.GameClasses.States.Board.Robber
{
    public class GSBoardRunRobber : GSBoardRun
    {
        public GSBoardRunRobber()
            : base("BoardRunRobber")
        {
        }

        protected override void OnEnter()
        {
            // When visible, the start sprite fades from alpha 1 to 0 over 0.3 seconds and is then
            // hidden.
            if (Game.BoardScene.BoardStartSprite != null && Game.BoardScene.BoardStartSprite.Visible == true)
            {
                Kraken.Core.Graphics.Animation.AnimationController.AddAlphaAction(Game.BoardScene.BoardStartSprite, 1, 0, 0.3f, Kraken.Core.Graphics.Animation.Actions.TAction.AnimType.LINEAR, () =>
                {
                    Game.BoardScene.BoardStartSprite.Visible = false;
                });
            }
            Game.BoardScene.BringBackLastRewardGiven();
            base.OnEnter();

            SocialManager.IncrementAchievementProgress(Achievements.FiveConsecBoardMoves, 1);
            SocialManager.IncrementAchievementProgress(Achievements.TenConsecBoardMoves, 1);
        }
        
        protected override void OnExit()
        {
        }

        protected override BoardCharacter GetBoardCharacter()
        {
            return Game.BoardScene.Robber;
        }

        protected override int GetDiceRoll()
        {
            // This is the same call GSBoardSpinRobber uses, so the face shown and the steps taken
            // come from one value. Here the raw roll is returned, not the zero-based one.
            return Game.GameController.CurrentRoundModel.GetCurrentRobberDiceRoll();
        }

        protected override System.Action FinishedMovingAction()
        {
            return () =>
            {
                SetNextGameState(GSBoardAwardRobber.Instance);
            };
        }
    }
}
