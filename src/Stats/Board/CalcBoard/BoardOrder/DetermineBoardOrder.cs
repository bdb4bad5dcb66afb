/*
 * Lays a list of rewards out on an 18-cell looping board as a robber's dice path, plans a cop's
 * path that catches the robber at chosen steps, and fills the remaining cells with random rewards.
 * GetOrder places the rewards, CalculateCopPositions then reads the robber rolls and positions,
 * and FillInOtherBoardRewards completes the board. The three pass their data through the fields,
 * so they must run in that order. Min, Max and the distance helpers read CopIndex, RobIndex and
 * the head of CaughtIndexes as they stand during the cop loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Core.GameClasses.Objects;
using static Game.Core.GameClasses.Stats.Models.BoardModel;
using Game.Core.Stats.Board;


namespace Game.Core.GameClasses.Stats.Board.CalcBoard.BoardOrder
{
    internal class DetermineBoardOrder
    {
        const int BOARD_SIZE = 18;

        private BoardRules _BoardRules;
        /// <summary>
        /// Rewards to place, in path order; with compensation on, GetOrder moves the last entry out
        /// into _CompReward.
        /// </summary>
        private int[] _RewardsAllowed;
        private readonly int[] _WinValues;
        private readonly int _TotalWin;

        // Cops machiner info
        int[] RobDiceRolls;
        /// <summary>
        /// Robber positions as running sums of RobDiceRolls, not wrapped to the board size; rolls
        /// 3, 4, 2 give 3, 7, 9.
        /// </summary>
        int[] RobIndexes;
        /// <summary>
        /// Robber step indexes where the cop catches him, kept sorted and consumed from the front
        /// while the cop rolls are planned.
        /// </summary>
        List<int> CaughtIndexes;
        int RobIndex;
        int CopIndex;
        List<int> CopDiceRolls;
        List<int> CopIndexes;
        Dictionary<int, LineupType> CaughtIndexInfo;

        int[] _BoardRewardLocations;
        bool _CompensationActive;

        /// <summary>
        /// Robber step at which the compensation catch happens, or -1 with compensation off.
        /// </summary>
        int _CompensationCaughtIndex = -1;
		int _CompensationPrizeIndex;

		int _CompReward;

        public DetermineBoardOrder(int[] winValues, int[] rewardsAllowed, BoardRules boardRules)
        {
            _WinValues = winValues;
            _RewardsAllowed = rewardsAllowed;
            _BoardRules = boardRules;
            _TotalWin = rewardsAllowed.Sum();
        }

        internal global::Game.Core.Stats.Board.CalcBoard.BoardOrder.BoardOrder GetOrder()
        {
            do
            {
                _CompensationActive = _BoardRules.AllowedCompensation;
                if (_CompensationActive)
                {
                    // The compensation reward is held back from the path and later placed in a
                    // random free cell.
                    _CompReward = _RewardsAllowed.Last();
                    List<int> rewardsAllowed = _RewardsAllowed.ToList();
                    rewardsAllowed.RemoveAt(_RewardsAllowed.Length - 1);
                    _RewardsAllowed = rewardsAllowed.ToArray();
                }
                int rewardsAllowedIndexCounter = 0;
                int boardRewardsIndexCounter = 0;
			   _BoardRewardLocations = new int[BOARD_SIZE];
                for (int i = 0; i < _BoardRewardLocations.Length; i++)
                {
                    _BoardRewardLocations[i] = 0;
                }
                List<int> diceRollsList = new List<int>();
                List<int> rewardLocationList = new List<int>();
                while (rewardsAllowedIndexCounter < _RewardsAllowed.Length)
                {
                    int diceRollTarget = RollDice();
                    // The first and last rolls are capped at 5, so a 6 there becomes 5.
                    if (rewardsAllowedIndexCounter == _RewardsAllowed.Length - 1 || rewardsAllowedIndexCounter == 0)
                    {
                        if (diceRollTarget == 6)
                        {
                            diceRollTarget = 5;
                        }
                    }
                    // Cells wrap around: from cell 15, a roll of 5 lands on cell 2.
                    int nextIndex = (boardRewardsIndexCounter + diceRollTarget) % BOARD_SIZE;
                    // A move is kept only if its cell is empty or already holds the same reward.
                    // Otherwise the roll is drawn again for the same reward, so the reward counter
                    // advances only on success.
                    if (_BoardRewardLocations[nextIndex] <= 0 || _BoardRewardLocations[nextIndex] == _RewardsAllowed[rewardsAllowedIndexCounter])
                    {
					    _BoardRewardLocations[nextIndex] = _RewardsAllowed[rewardsAllowedIndexCounter];
                        boardRewardsIndexCounter += diceRollTarget;
                        diceRollsList.Add(diceRollTarget);
                        rewardLocationList.Add(diceRollsList.Sum());
                        rewardsAllowedIndexCounter++;
                    }
                }

                RobDiceRolls = diceRollsList.ToArray();
                RobIndexes = rewardLocationList.ToArray();
            } while (!CalculateCopPositions());

            FillInOtherBoardRewards();

            return new global::Game.Core.Stats.Board.CalcBoard.BoardOrder.BoardOrder(RobDiceRolls, RobIndexes, CopDiceRolls.ToArray(), 
                CopIndexes.ToArray(), CaughtIndexInfo,_BoardRewardLocations,_CompensationCaughtIndex,_CompensationPrizeIndex);
        }
        
        /// <summary>
        /// Fills in the Unused spots on the board with Random values...
        /// </summary>
        private void FillInOtherBoardRewards()
        {
            int[] possibleRewards = _WinValues.OnlyUseValuesUpTo(_TotalWin);

            //To give some more variation within the Sequences the pool only holds 
            //the highest 15 win values up to the total win
            possibleRewards = CalculateBoardFeature.DetermineRewardPool(possibleRewards,15);

            int randomStartPos;
            int rewardLocation;
            do
            {
                // Draws random cells until an empty one is found. With compensation off,
                // _CompReward is still zero, so that cell stays empty and is filled like the rest
                // below.
                randomStartPos = Game.Random.Next(_BoardRewardLocations.Length);
                rewardLocation = _BoardRewardLocations[randomStartPos];
            } while (rewardLocation > 0);

            _CompensationPrizeIndex = randomStartPos;
            _BoardRewardLocations[_CompensationPrizeIndex] = _CompReward;
            for (int i = 0; i < _BoardRewardLocations.Length; i++)
            {
                int rew = _BoardRewardLocations[i];
                if (rew == 0)
                {
                    do
                    {
                        rew = ExtensionMethods.GetFromCollection(Game.Random, possibleRewards);
                    } while (_BoardRewardLocations.Duplicates(rew).Count > _BoardRules.MaxDuplicateWinningValues);
                }
                _BoardRewardLocations[i] = rew;
            }
        }

        private bool CalculateCopPositions()
        {
            CopDiceRolls = new List<int>();
            CopIndexes = new List<int>();
            CaughtIndexes = new List<int>();
            CaughtIndexInfo = new Dictionary<int, LineupType>();
            int amountOfTimesTargeted = _BoardRules.AmountOfTimesCaught;
            List<int> RobIndexesWithoutFinishLine = RobIndexes.ToList();
            RobIndexesWithoutFinishLine.RemoveAt(RobIndexesWithoutFinishLine.Count-1);
            //if compensation found Cop should have one beginning catch... since it has slower pace...
            if (_CompensationActive && amountOfTimesTargeted == 0)
            {
                amountOfTimesTargeted++;
            }
            int robDiceAmountAllowedToCatch = 0;

            for (int index = 0; index < RobDiceRolls.Length - 1; index++) //-1 because you can not catch him on the last spot
            {
                // Only steps rolled without a 6 can be catches, and the catch count is then capped
                // to how many such steps there are.
                robDiceAmountAllowedToCatch += RobDiceRolls[index] == 6 ? 0 : 1;
            }
            if (amountOfTimesTargeted > robDiceAmountAllowedToCatch)
            {
                amountOfTimesTargeted = robDiceAmountAllowedToCatch;
            }

            
            // && binds tighter than ||, so step 0 is a catch either when compensation is on and no
            // step is catchable, or whenever the first roll was a 1.
            if(robDiceAmountAllowedToCatch == 0 && _CompensationActive || RobIndexes[0] == 1)
            {
                //catch him at the beginning when all the moves are 6, or compensation are enabled
                CaughtIndexes.Add(0);
                amountOfTimesTargeted--;
            }

            for (int timesTargeted = 0; timesTargeted < amountOfTimesTargeted; timesTargeted++)
            {
                int index;
                do
                {
                    index = Game.Random.Next(RobIndexesWithoutFinishLine.Count); //Cop can never catch Exitdot
                } while (CaughtIndexes.Contains(index) || (RobDiceRolls[index] == 6)); //check if not rolled 6
                CaughtIndexes.Add(index);
            }
            // The compensation catch is picked among the catches chosen so far, before the finish
            // step is added, so it is never the final JAIL catch.
            _CompensationCaughtIndex = _CompensationActive ? ExtensionMethods.GetFromCollection(Game.Random, CaughtIndexes) : -1;
            CaughtIndexes.Add(RobIndexes.Length - 1); //Cop Always catches him on the last moves...
            //Order the list
            CaughtIndexes =
                CaughtIndexes.OrderBy(i => i).ToList();

            
            for (int i = 0; i < RobIndexes.Length; i++)
            {
                //start of pair look
                RobIndex = RobIndexes[i];

                int minValue = Min(i);
                int maxValue = Max();
                int previousCopIndex = CopIndex;
                // Random.Next excludes its upper bound, so the roll lies in Min..Max-1, except
                // that equal bounds return that value. At a catch step no rolls are left, so Min
                // is the whole remaining distance. For example, with the robber at 9 and the cop
                // at 5, Min and Max are both 4 and the cop lands on 9.
                CopIndex = Game.Random.Next(minValue, maxValue);
                CopDiceRolls.Add(CopIndex);
                CopIndex += previousCopIndex;

                if (CaughtIndexes[0] == i)
                {
                    // The catch at the compensation step is COMPENSATION, the catch on the final
                    // step is JAIL, and every other catch is FREE.
                    LineupType type = _CompensationActive && _CompensationCaughtIndex == i ?
                        LineupType.COMPENSATION : i == RobIndexes.Length - 1 ?
                            LineupType.JAIL : LineupType.FREE;
                    CaughtIndexInfo.Add(CaughtIndexes[0], type);
                    CaughtIndexes.RemoveAt(0);
                }
            }

            for (int i = 0; i < CopDiceRolls.Count; i++)
            {
                CopIndexes.Add(CopDiceRolls.RemoveAfter(i).Sum());
            }
            return true;
        }

        internal int RollDice()
        {
            return Game.Random.Next(6) + 1;
        }

        private int Min(int currentRoll)
        {
            // Lowest roll that still lets the cop reach the next catch in time, counting 6 per
            // remaining roll. For example, a next catch at robber position 9 with the cop at 2 and
            // one roll left after this one gives max(1, 7 - 6) = 1.
            return Math.Max(1, DistanceTilNextCaught() - RollsLeftTilCaught(currentRoll) * 6);
        }

        private int Max()
        {
            return Math.Min(RobIndex - CopIndex, 6);
        }

        private int DistanceTilNextCaught()
        {
            //Do not include current, since its added again...
            return RobIndexes[CaughtIndexes[0]] - CopIndex;
        }

        private int RollsLeftTilCaught(int currentRoll)
        {
            return CaughtIndexes[0] - currentRoll;
        }
    }



}
