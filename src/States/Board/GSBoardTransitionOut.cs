/*
 * Closes the board feature and routes the round onward. OnEnter disposes and clears the four
 * per-feature states made by GSBoardTransitionIn. It then queues the vault, the free-spins pick,
 * the free-spins next round or the pre-end state, following the round model. RollingFeatures
 * progress goes up when another feature follows and is reset otherwise. OnExit restores the main
 * scene and frees the board scene and asset pack. It then awards HundredTimesFeature on a large
 * board win and creates coins for the pre-gamble win when neither gamble nor free spins are
 * active.
 */
using Game.Core.GameClasses.Objects;
using Game.Core.GameClasses.States.Freespins;
using Game.Core.GameClasses.States.Vault;
using Kraken.Core.Assets;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.States;
using Kraken.Core.GameLogic.States.BuiltIn;
using OpenTK;
using Kraken.Core.Social;
using Kraken.Core.Audio;
using Game.Core.GameClasses.Objects.Achievements;

namespace Game.Core.GameClasses.States.Board
{
    public class GSBoardTransitionOut : TemplateState<GSBoardTransitionOut>
    {
        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;
            // These four are used without null checks. GSBoardTransitionIn must have created them
            // in this round.
            Game.GSBoardSpinCopper.Dispose();
            Game.GSBoardSpinCopper = null;
            Game.GSBoardRunCopper.Dispose();
            Game.GSBoardRunCopper = null;
            Game.GSBoardSpinRobber.Dispose();
            Game.GSBoardSpinRobber = null;
            Game.GSBoardRunRobber.Dispose();
            Game.GSBoardRunRobber = null;
            
            // The progressive check comes first. When both progressive and free spins are
            // triggered, the vault state is chosen.
            if (Game.GameController.CurrentRoundModel.ProgressiveTriggered() == true)
            {
                SocialManager.IncrementAchievementProgress(Achievements.RollingFeatures, 1);
                SetNextGameState(GSVaultShowOnReels.Instance);
            }
            else if (Game.GameController.CurrentRoundModel.FreeSpinsTriggered() == true)
            {
                SocialManager.IncrementAchievementProgress(Achievements.RollingFeatures, 1);
                SetNextGameState(GSFreespinsPickVault.Instance);
            }
            else
            {
                SocialManager.ResetProgress(Achievements.RollingFeatures);

                if (Game.GameController.CurrentRoundModel.InFreeSpins() == false)
                    SetNextGameState(GSPreEndGame.Instance);
                else
                    SetNextGameState(GSFreespinsNewRound.Instance);
            }
        }
        
        protected override void OnExit()
        {
            Game.MainScene.VisibleMainSceneAssetsForFeatures(true);
            Game.BoardScene?.Dispose();
            Game.BoardScene = null;
            AssetPack.UnloadAssetPack("Board");

            // The win must be strictly greater. With a stake of 50, a board total of 5000 does not
            // count and 5001 does.
            if (Game.GameController.CurrentRoundModel.GetCurrentBoardTotalWon() >
                Game.GameController.StakeController.CurrentStake * 100)
            {
                SocialManager.IncrementAchievementProgress(Achievements.HundredTimesFeature, 1);
            }

            if (Game.GameController.GambleActive == false && Game.GameController.CurrentRoundModel.InFreeSpins() == false)
            {
                Cashbox.CreateCoins((long)Game.GameController.CurrentRoundModel.PreGambleWin, new Vector2(960, 540), 
                    Vector2.Zero, new Vector4(-80, -250, 80, -90));
            }

            base.OnExit();
        }
    }
}
