/*
 * Plays the reward sound and awards the value of the tile the robber stands on. It queues
 * GSBoardSpawnCopper only when AwardValue calls back.
 */
using Game.Core.GameClasses.States.Board.Copper;
using Kraken.Core.Audio;
using Kraken.Core.GameLogic.States;

namespace Game.Core.GameClasses.States.Board.Robber
{
    public class GSBoardAwardRobber : TemplateState<GSBoardAwardRobber>
    {
        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;

            AudioManager.PlayAudio("BoardReward");
            Game.BoardScene.AwardValue(Game.BoardScene.Robber.CurrentBoardTileIndex, () =>
            {
                SetNextGameState(GSBoardSpawnCopper.Instance);
            });
        }
    }
}
