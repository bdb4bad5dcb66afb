/*
 * Splits a win amount into a list of rewards that all come from the win-value table and still sum
 * to the win. GetRewards keeps splitting until there are at least NumberOfSteps rewards and no
 * value repeats more often than MaxDuplicateWinningValues allows. SplitValues runs split passes
 * until every reward is a table value. SplitValueIntoSubValues breaks one value into a large table
 * value plus its remainder's decimal digits.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Core.GameClasses.Objects;
using Game.Core.Stats.Board;

namespace Game.Core.GameClasses.Stats.Board.CalcBoard.Rewards
{
    class DetermineRewards
    {
        private int[] _NewValues;
        private readonly BoardRules _BoardRules;
        private readonly int _WinAmount;
        private readonly int[] _WinValues;

        internal DetermineRewards(int[] winValues, BoardRules boardRules,int winAmount)
        {
            _WinAmount = winAmount;
            _BoardRules = boardRules;
            _WinValues = winValues;
        }
        
        internal int[] GetRewards()
        {
            List<int> rewards = new List<int>{_WinAmount};
            _NewValues = _WinValues.OnlyUseValuesUpTo(_WinAmount);
            
            while (rewards.Count < _BoardRules.NumberOfSteps)
            {
                rewards = SplitValues(rewards);
                for (int j = 0; j < rewards.Count; j++)
                {
                    int value = rewards[j];
                    List<int> dupes = rewards.Duplicates(value);
                    // With too many copies of one value, all copies are removed, their sum is
                    // split again and added back, and j = -1 restarts the scan because the list
                    // changed.
                    if (dupes.Count > _BoardRules.MaxDuplicateWinningValues)
                    {
                        rewards.RemoveAll(k=> k == dupes[0]);
                        int newValue = dupes.Sum();
                        List<int> dupeReplacements = new List<int> {newValue};
                        dupeReplacements = SplitValues(dupeReplacements);
                        rewards.AddRange(dupeReplacements);
                        j = -1;
                    }
                }
            }
            return rewards.ToArray();
        }

        private List<int> SplitValues(List<int> rewards)
        {
            bool allValuesSplit = false;
            while (!allValuesSplit)
            {
                int value = 0;
                foreach (int reward in rewards)
                {
                    if (!_NewValues.Contains(reward))
                    {
                        value = reward;
                        rewards.Remove(reward);
                        break;
                    }
                }

                // Every reward is already a table value, so a random one is split further to grow
                // the list; _NewValues[0] is never picked.
                if (value == 0)
                {
                    do
                    {
                        value = ExtensionMethods.GetFromCollection(Game.Random, rewards);
                    } while (value == _NewValues[0]);
                    rewards.Remove(value);
                }
                // The pass repeats until every reward is a table value. Digit pieces such as 30000
                // are not in the table and get split on a later pass.
                int[] vau = SplitValueIntoSubValues(_NewValues.OnlyUseValuesUpTo(value),value);
                rewards.AddRange(vau);
                allValuesSplit = true;
                foreach (int reward in rewards)
                {
                    allValuesSplit &= _NewValues.Contains(reward);
                }
            }
            return rewards;
        }

        /// <summary>
        /// Splits the value into subvalues: one of the highest allowed values
        /// plus the remainder broken down into its decimal places.
        /// </summary>
        private int[] SplitValueIntoSubValues(int[] subValues, int totalValue)
        {
            //drop up to three of the highest choices (only one when there are less than 3)
            int amountToleft = subValues.Length < 3 ? 1 : Game.Random.Next(3) + 1;
            // Trimming to the value amountToleft places from the top drops the top amountToleft -
            // 1 choices; with 1, nothing is dropped.
            subValues = subValues.OnlyUseValuesUpTo(subValues[subValues.Length - amountToleft]);
            
            List<int> ints = new List<int>();
            int firstVal = subValues[subValues.Length - 1];
            ints.Add(firstVal);

            int value = totalValue - firstVal;
            // an array of 8 
            //so now we can easilly get each 
            //place from the result
            int[] values = new int[8];


            //Now we need to get the values of each placement and save it into the array
            int startValue = 10000000;
            // Reads the lowest eight decimal digits of the remainder, most significant first; the
            // reversal below puts the ones digit first.
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = value / startValue;
                values[i] %= 10; //get the last number
                startValue /= 10;
            }
            
            System.Array.Reverse(values);

            int idk = 1;
            foreach (int index in values)
            {

                // Each nonzero digit becomes a piece scaled by its place. For example, 350 with
                // choices 10 to 100, 200 and 300 and amountToleft 2 gives firstVal 200. The
                // remainder 150 yields digits 0, 5, 1 and pieces 50 and 100, so the result is 200,
                // 50, 100.
                int id = (index * idk);
                if (id > 0)
                {
                    ints.Add(id);
                }
                idk *= 10;
            }
            // and send them back
            return ints.ToArray();
        }
        
        static readonly int[] _ValuesSafeToHalf = new[] { 20, 40, 60, 80, 100, 200, 400, 600, 800, 1000,
                                                 2000, 3000, 4000, 8000, 20000, 40000, 100000,
                                                 200000,400000,2000000 };

        private int[] CombinationVauesToMake(int[] choices, int totalValue)
        {
            choices = (int[])choices.Clone();
            choices.Shuffle();
            for (int i = 0; i < choices.Length; i++)
            {
                for (int j = 0; j < choices.Length; j++)
                {
                    int value = choices[i] + choices[j];
                    if (value == totalValue)
                    {
                        return new[]{choices[i],choices[j]};
                    }
                }
            }
            return null;
        }
    }
}
