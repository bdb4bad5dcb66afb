/*
 * Shows the ID parade outcome taken from the round model. FREE lights entry 0, goes to the
 * free-to-go state and counts NotCaughtYet and VicCaught. COMPENSATION lights entry 2, goes to the
 * compensation state and counts NotCaughtYet. JAIL lights entry 1 and goes to the caught state.
 * Any other value sets no highlight and no next state, and only the pick sound plays.
 */
using Game.Core.GameClasses.States.Board.IDParade.Caught;
using Game.Core.GameClasses.States.Board.IDParade.Compensation;
using Game.Core.GameClasses.States.Board.IDParade.FreeToGo;
using Game.Core.GameClasses.Stats.Models;
using Kraken.Core.GameLogic.States;
using Game.Core.GameClasses.Objects.Achievements;
using Kraken.Core.Audio;
using Kraken.Core.Social;

namespace Game.Core.GameClasses.States.Board.IDParade
{
	public class GSBoardIDParadeShowResult : TemplateState<GSBoardIDParadeShowResult>
	{
        protected override void OnEnter()
		{
            Game.StatePrinter.Text = StateName;

		    switch (GetParadeResult())
		    {
		        case BoardModel.LineupType.FREE:
		            HighlightIDParade(0);
		            SetNextGameState(GSBoardIDParadeFreeToGo.Instance);
                    SocialManager.IncrementAchievementProgress(Achievements.NotCaughtYet, 1);
                    SocialManager.IncrementAchievementProgress(Achievements.VicCaught, 1);
                    break;

                case BoardModel.LineupType.COMPENSATION:
		            HighlightIDParade(2);
		            SetNextGameState(GSBoardIDParardeCompensation.Instance);
                    SocialManager.IncrementAchievementProgress(Achievements.NotCaughtYet, 1);
                    break;

                case BoardModel.LineupType.JAIL:
		            HighlightIDParade(1);
		            SetNextGameState(GSBoardIDParadeCaught.Instance);
		            break;
		    }
            AudioManager.PlayAudio("PickIDParade");
		}

        private BoardModel.LineupType GetParadeResult()
        {
            // The outcome comes from the round model, not from when the player pressed in
            // GSBoardIDParadeWaitInput.
            return Game.GameController.CurrentRoundModel.GetCurrentLineupOutcome();
        }

        /// <summary>
        /// Only the entry at keepLit is hidden. With keepLit 2 and three dark characters, entries 0
        /// and 1 are shown and entry 2 is hidden.
        /// </summary>
        private void HighlightIDParade(int keepLit)
        {
            int index = 0;
            foreach (var suspect in Game.BoardScene.DarkCharacters)
            {
                suspect.Visible = !(keepLit == index);
                index++;
            }
        }
    }
}
