/*
 * Picks the next state after a spin from the round's feature triggers, checked in a fixed
 * priority: the board feature, then the progressive vault, then free spins. Any trigger adds one
 * to the RollingFeatures achievement. A spin with no trigger resets that progress, so the count
 * grows only across consecutive passes that each trigger a feature.
 */
using Game.Core.GameClasses.States.Board;
using Game.Core.GameClasses.States.Freespins;
using Game.Core.GameClasses.States.Vault;
using Kraken.Core.GameLogic.States;


using Game.Core.GameClasses.Objects.Achievements;
using Kraken.Core.Social;

namespace Game.Core.GameClasses.States
{
    public class GSCheckForFeatures : TemplateState<GSCheckForFeatures>
    {
        protected override void OnEnter()
        {
			Game.StatePrinter.Text = StateName;
			
            if (Game.GameController.CurrentRoundModel.BoardTriggered())
            {
                SocialManager.IncrementAchievementProgress(Achievements.RollingFeatures, 1);
			    SetNextGameState(TemplateState<GSBoardShowOnReels>.Instance); 
            }
			else if (Game.GameController.CurrentRoundModel.ProgressiveTriggered())
            {
                SocialManager.IncrementAchievementProgress(Achievements.RollingFeatures, 1);
                SetNextGameState(TemplateState<GSVaultShowOnReels>.Instance);
            }
			else if (Game.GameController.CurrentRoundModel.FreeSpinsTriggered())
            {
                SocialManager.IncrementAchievementProgress(Achievements.RollingFeatures, 1);
                SetNextGameState(TemplateState<GSFreespinsPickVault>.Instance);
            }
            else
            {
                SocialManager.ResetProgress(Achievements.RollingFeatures);
				// With no feature, a free-spin game continues with a new free-spin round;
				// otherwise the game heads for its end.
				SetNextGameState(Game.GameController.CurrentRoundModel.InFreeSpins() ? (GameState)TemplateState<GSFreespinsNewRound>.Instance : TemplateState<GSPreEndGame>.Instance);
            }
        }
    }
}
