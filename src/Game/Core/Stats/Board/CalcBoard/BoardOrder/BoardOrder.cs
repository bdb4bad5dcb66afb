/*
 * Holds one precomputed board outcome: robber and cop dice rolls with their board indexes, the
 * caught positions with their lineup result, reward positions, and the compensation catch and
 * square. It is immutable after construction, and the getters hand back the arrays and dictionary
 * given to the constructor.
 */
using System.Collections.Generic;
using Game.Core.GameClasses.Stats.Models;

namespace Game.Core.Stats.Board.CalcBoard.BoardOrder
{
    public class BoardOrder
    {
        /// <summary>
        /// Arrays and the dictionary are stored by reference, not copied, so a caller that changes
        /// them after construction changes this order too.
        /// </summary>
        public BoardOrder(int[] robDiceRolls, int[] robDiceIndexes, int[] copDiceRolls, int[] copDiceIndexes, Dictionary<int, BoardModel.LineupType> caughtIndexes, int[] rewardLocations, int compensationCaughtIndex, int compensationBoardIndex)
        {
            RobDiceRolls = robDiceRolls;
            RobDiceIndexes = robDiceIndexes;
            CopDiceRolls = copDiceRolls;
            CopDiceIndexes = copDiceIndexes;
            CaughtIndexes = caughtIndexes;
            RewardLocations = rewardLocations;

            CompensationCaughtIndex = compensationCaughtIndex;
            CompensationBoardIndex = compensationBoardIndex;
        }

        public int[] RobDiceRolls
        {
            get;
        } 

        public int[] RobDiceIndexes
        {
            get;
        } 

        public int[] CopDiceRolls
        {
            get;
        } 


        public int[] CopDiceIndexes
        {
            get;
        }
            
        /// <summary>
        /// Maps an int index to the lineup result (free, compensation or jail) recorded for a
        /// catch.
        /// </summary>
        public Dictionary<int, BoardModel.LineupType> CaughtIndexes
        {
            get;
        } 

        public int[] RewardLocations
        {
            get;
        } 

        public int CompensationCaughtIndex
        {
            get;
        }

        public int CompensationBoardIndex
        {
            get;
        }
    }
}
