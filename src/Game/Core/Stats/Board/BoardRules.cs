/*
 * Holds the fixed settings for a board feature round: whether compensation is allowed, the
 * duplicate-win limit, the step count and how often the player is caught, with the caught count
 * capped against the step count.
 */
namespace Game.Core.Stats.Board
{
    public class BoardRules
    {
        public BoardRules(bool allowedCompensation, int maxDuplicateWinningValues, int numberOfSteps, int amountOfTimesCaught)
        {
            AllowedCompensation = allowedCompensation;
            MaxDuplicateWinningValues = maxDuplicateWinningValues;
            NumberOfSteps = numberOfSteps;
            AmountOfTimesCaught = amountOfTimesCaught;

            // Caps the catches to one fewer than the steps: with 6 steps and 9 catches requested,
            // AmountOfTimesCaught becomes 5.
            if (AmountOfTimesCaught > NumberOfSteps - 1)
            {
                AmountOfTimesCaught = numberOfSteps - 1;
            }

            // Always 2, whatever arguments are passed.
            MinimumRollsBeforeCaught = 2 ;
        }

        public int MinimumRollsBeforeCaught
        {
            get;
        }

        public bool AllowedCompensation
        {
            get;
        }

        public int MaxDuplicateWinningValues
        {
            get;
        }

        public int NumberOfSteps
        {
            get;
        }

        public int AmountOfTimesCaught
        {
            get;
        }
    }
}
