/*
 * Opens the robber's jail cell as a chained animation. The robber goes to idle, and the clipped
 * cell bars slide by their full height in -Y over 0.5. Next, the reward on the robber's current
 * tile is hidden and the cell background fades out over 0.25. The last callback hides the bars and
 * background and turns clipping off. It also restores the background alpha to 1 so the next
 * showing starts opaque, then calls finishAction.
 */
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using OpenTK;

namespace Game.Core.GameClasses.Objects.BoardFeature
{
    public class ReleaseRobber
    {
        private ReleaseRobber()
        {
        }

        public static void Run(System.Action finishAction = null)
        {
            Game.BoardScene.Robber.BoardAnimations.SetNextAnim("Idle", false);

            var theBars = Game.BoardScene.JailCellBars;
            var theBg = Game.BoardScene.JailCellBackground;
            theBars.SetClipperState(true);
            Vector2 startBarPos = theBars.Position;
            Vector2 endBarPos = startBarPos + new Vector2(0f, -theBars.Height);
            float barOpenTime = 0.5f;
            AnimationController.AddTranslatableAction(theBars, startBarPos, endBarPos, barOpenTime, TAction.AnimType.Linear, TAction.AnimType.Linear,
                () =>
                {
                    Game.BoardScene.Board.BoardRewardSprites[Game.BoardScene.Robber.CurrentBoardTileIndex].Visible = false;
                    AnimationController.AddAlphaAction(theBg, 1f, 0, barOpenTime / 2,
                        TAction.AnimType.Linear, () =>
                        {
                            theBars.Visible = false;
                            theBars.SetClipperState(false);
                            theBg.Alpha = 1f;
                            theBg.Visible = false;
                            if (finishAction != null) finishAction();
                        });
                });
        }
    }
}
