/*
 * Builds the board feature outcome for one spin. An award is drawn from a distribution chosen by
 * the number of triggering reels and multiplied by the stake. CalculateBoardFeature then plans a
 * board for that award. Each planned robber roll becomes a BoardRound that the model later plays
 * back in order.
 */
using System.Collections.Generic;
using Game;
using Game.Core.GameClasses.Stats.Board.CalcBoard;
using Game.Core.GameClasses.Stats.Models;
using Game.Core.GameClasses.Stats.Stakes;
using Game.Core.Stats.Board;
using Game.Core.Stats.Board.CalcBoard.BoardOrder;
using Kraken.Core.Platform;

namespace Game.Core.GameClasses.Stats.Factories
{
    public class BoardFactory
    {
        public static BoardModel BuildBoardModel(GameRoundFactory mainFactory, StakeModel stake, int numSyms)
        {
            // BoardDistributionName is a format string; with 4 triggering reels its {0} becomes 4.
            var distribution = mainFactory.GetDistribution(string.Format(stake.BoardDistributionName, numSyms));
            Currency awardable = distribution.GetValueAtPosition(mainFactory.GetRandom(distribution.GetDistributionWidth())) * stake.Stake;
            List<BoardRound> boardRounds = new List<BoardRound>();
            // These two draws use Game.Random rather than the factory's GetRandom. Next(100) > 45
            // holds for 54 of its 100 results, and Next(3) gives 0, 1 or 2.
            bool hasPatterns = Game.Random.Next(100) > 45;
            int totalRounds = Game.Random.Next(3);
            BoardRules boardRules = new BoardRules(hasPatterns, 2, 5, totalRounds);

            BoardOrder boardOrder = CalculateBoardFeature.Calculate(boardRules, (int) awardable);

            for (int i = 0; i < boardOrder.RobDiceRolls.Length; i++)
            {
                BoardRound round = new BoardRound();
                // The robber index wraps around the board: with 20 reward locations, index 23
                // reads location 3.
                round.AmountWon = boardOrder.RewardLocations[boardOrder.RobDiceIndexes[i] % boardOrder.RewardLocations.Length];
                round.CompensationSquareId = boardOrder.CompensationBoardIndex;
                // The compensation square and its amount come from the plan as a whole, so they
                // are the same in every round.
                round.CompensationWon = boardOrder.RewardLocations[boardOrder.CompensationBoardIndex];
                round.CopDiceRoll = boardOrder.CopDiceRolls[i];
                round.RobberDiceRoll = boardOrder.RobDiceRolls[i];

                // A round missing from CaughtIndexes gets the enum's default value.
                boardOrder.CaughtIndexes.TryGetValue(i, out BoardModel.LineupType result);
                round.LineupResult = result;

                boardRounds.Add(round);
            }

            return new BoardModel(boardRounds, awardable, boardOrder);
        }
    }
}
