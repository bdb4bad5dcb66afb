/*
 * Builds the board feature for a win. DetermineRewards splits the win into rewards drawn from the
 * fixed win-value table, and DetermineBoardOrder lays those rewards out as the board with its
 * robber and cop paths.
 */
using Game.Core.GameClasses.Stats.Board.CalcBoard.BoardOrder;
using Game.Core.GameClasses.Stats.Board.CalcBoard.Rewards;
using Game.Core.Stats.Board;
using System.Collections.Generic;

namespace Game.Core.GameClasses.Stats.Board.CalcBoard
{
    public class CalculateBoardFeature
    {
        /// <summary>
        /// Ascending table of win values from which both the rewards and the filler cells are
        /// drawn.
        /// </summary>
        private static readonly int[] _WinValues = new[] { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 
                                                           200, 300, 400, 500, 600, 700, 800, 900, 1000, 
                                                           1500, 2000, 2500, 3000, 4000, 5000, 6000, 7000, 
                                                           8000, 9000, 10000, 20000, 40000, 50000, 100000,
                                                           200000,400000,500000,1000000,2000000};
        public static global::Game.Core.Stats.Board.CalcBoard.BoardOrder.BoardOrder Calculate(BoardRules rules, int winValue)
        {
            DetermineRewards determineRewards = new DetermineRewards(_WinValues,rules,winValue);
            int[] selectedWinValues = determineRewards.GetRewards();
            DetermineBoardOrder determineBoardOrder = new DetermineBoardOrder(_WinValues, selectedWinValues, rules);
            return determineBoardOrder.GetOrder();
        }

        /// <summary>
        /// Determines the pool of the values that the reward could be on... this creates a 
        /// subset of the Winvalues array (could create a defensive copy)
        /// </summary>
        /// <param name="indexCap">the index cap where the "highest" win could be</param>
        public static int[] DetermineRewardPool(int[] winvalues, int indexCap = -1)
        {
            // A cap of -1 means no cap, so the whole array is returned.
            if (indexCap == -1) indexCap = winvalues.Length;
            // Arrays no longer than the cap are returned as they are, not copied.
            if (winvalues.Length <= indexCap) return winvalues;
            List<int> ints = new List<int>();
            for (int i = 0; i < indexCap; i++)
            {
                ints.Add(winvalues[(winvalues.Length -1 ) - i]);
            }
            // Collects the last indexCap values backwards, and the reversal restores their order;
            // for [10, 20, 30, 40] with cap 2, the result is [30, 40].
            ints.Reverse();
            return ints.ToArray();
        }
    }
}
