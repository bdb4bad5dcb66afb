/*
 * Flashes the dark silhouette of one board character on and off, passing a total time of 0.5 and a
 * flash time of 0.1, then runs the optional finish action. The enum value indexes DarkCharacters,
 * so VIC, BERT and SID must stay in that array's order.
 */
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using OpenTK;

namespace Game.Core.GameClasses.Objects.BoardFeature
{
    public class FlashIDParadeCharacter
    {
        public enum BoardCharacter
        {
            VIC,
            BERT,
            SID
        }

        public static void Flash(BoardCharacter boardChar, System.Action finishAction = null)
        {
            float totalTime = 0.5f;
            float flashTime = 0.1f;

            AnimationController.AddAlphaAction(Game.BoardScene.DarkCharacters[(int)boardChar], 0, totalTime, flashTime, 0, 1, FlashingColourAction.FlashingType.FlashOnOff, () => { if(finishAction != null) finishAction(); });
            
            Game.BoardScene.DarkCharacters[(int)boardChar].Visible = true;

        }

    }
}
