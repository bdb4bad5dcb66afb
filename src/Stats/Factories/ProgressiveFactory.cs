/*
 * Picks which progressive pot a trigger wins from one draw of 100, and pays that pot's current
 * value.
 */
using Game.Core.GameClasses.Stats.Data;
using Game.Core.GameClasses.Stats.Models;

namespace Game.Core.GameClasses.Stats.Factories
{
    public class ProgressiveFactory
    {
        public static ProgressiveModel BuildProgressiveModel(GameRoundFactory mainFactory)
        {
            int prob = mainFactory.GetRandom(100);

            //Probability of each pot, Red = 30%, Gold = 20%, Green = 50%
            ProgressiveData.ProgressiveType type;
            if (prob < 50) 
            {
                type = ProgressiveData.ProgressiveType.GREEN;
            }
            else if (prob < 80) 
            {
                type = ProgressiveData.ProgressiveType.RED;
            }
            else 
            {
                type = ProgressiveData.ProgressiveType.GOLD;
            }

            // Reads the pot without resetting it, so the model holds the value as it was when the
            // spin was generated.
            var totalWon = ProgressiveData.GetPotValue(type);

            return new ProgressiveModel(totalWon, type);
        }
    }
}
