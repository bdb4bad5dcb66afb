/*
 * Tests the robber board feature at three levels. DetermineRewards splits a win into values from
 * the private _WinValues table, and DetermineBoardOrder turns those rewards into dice moves where
 * the copper may catch the robber but never pass it. BoardFactory must build rounds that follow
 * that order and add up to the board total. A forced board feature in the running game must play
 * one robber and one copper spin per round and bank the result. The loops vary the first and last
 * BoardRules arguments with the index, so both compensation cases are covered.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game.Core.GameClasses.Objects.Debug;
using Game.Core.GameClasses.Stats.Board.CalcBoard;
using Game.Core.GameClasses.Stats.Board.CalcBoard.BoardOrder;
using Game.Core.GameClasses.Stats.Board.CalcBoard.Rewards;
using Game.Core.GameClasses.Stats.Factories;
using Game.Core.GameClasses.Stats.Models;
using Game.Core.Stats.Board;
using Xunit;
using CoreGame = Game.Core.Game;

namespace Cops.Tests
{
    [Collection("Game")]
    public class BoardTests
    {
        private readonly GameFixture _Game;

        /// <summary>
        /// Read once by reflection from the private static field of CalculateBoardFeature, so the
        /// checks use the same table the feature draws from. The cast fails if the field is renamed
        /// or changes type.
        /// </summary>
        private static readonly int[] _WinValues = (int[])typeof(CalculateBoardFeature)
            .GetField("_WinValues", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        public BoardTests(GameFixture game)
        {
            _Game = game;
        }

        [Fact]
        public void RewardsAreTableValuesThatSumToTheWin()
        {
            // Four win sizes, each with 200 rule sets, must split into table values that add up
            // exactly to the win. There must be at least NumberOfSteps rewards, and no value may
            // repeat more than MaxDuplicateWinningValues times. For example, 250 could only be
            // 100+100+50 if all three are table values and two equal values are allowed.
            foreach (int win in new[] { 250, 1230, 4000, 37500 })
            {
                for (int i = 0; i < 200; i++)
                {
                    var rules = new BoardRules(i % 2 == 0, 2, 5, i % 3);
                    int[] rewards = new DetermineRewards(_WinValues, rules, win).GetRewards();
                    Assert.Equal(win, rewards.Sum());
                    Assert.All(rewards, r => Assert.Contains(r, _WinValues));
                    Assert.True(rewards.Length >= rules.NumberOfSteps);
                    Assert.All(rewards.GroupBy(r => r), g => Assert.True(g.Count() <= rules.MaxDuplicateWinningValues));
                }
            }
        }

        [Fact]
        public void TheCopperCatchesAsPlannedAndNeverPassesTheRobber()
        {
            // 500 orders are built from a win of 1200. The last move must be the only JAIL catch,
            // and there must be exactly one COMPENSATION catch when the rules allow compensation
            // and none otherwise.
            for (int i = 0; i < 500; i++)
            {
                var rules = new BoardRules(i % 2 == 0, 2, 5, i % 3);
                int[] rewards = new DetermineRewards(_WinValues, rules, 1200).GetRewards();
                var order = new DetermineBoardOrder(_WinValues, rewards, rules).GetOrder();
                int last = order.RobDiceRolls.Length - 1;
                Assert.Equal(BoardModel.LineupType.JAIL, order.CaughtIndexes[last]);
                Assert.Equal(new[] { last }, order.CaughtIndexes.Where(c => c.Value == BoardModel.LineupType.JAIL).Select(c => c.Key));
                Assert.Equal(rules.AllowedCompensation ? 1 : 0, order.CaughtIndexes.Count(c => c.Value == BoardModel.LineupType.COMPENSATION));
                for (int move = 0; move <= last; move++)
                {
                    // At every move the copper's board index is at most the robber's, so the
                    // copper never passes it.
                    Assert.True(order.CopDiceIndexes[move] <= order.RobDiceIndexes[move]);
                }
                // On every caught move the two pieces share an index, and the robber's roll on
                // that move is never 6.
                foreach (int move in order.CaughtIndexes.Keys)
                {
                    Assert.Equal(order.RobDiceIndexes[move], order.CopDiceIndexes[move]);
                    Assert.NotEqual(6, order.RobDiceRolls[move]);
                }
            }
        }

        [Fact]
        public void BoardRoundsFollowTheOrderAndAddUpToTheBoardTotal()
        {
            // Uses the third configured stake and cycles the last BuildBoardModel argument through
            // 3, 4 and 5.
            var stake = CoreGame.GameController.StakeController.Stakes[2];
            for (int i = 0; i < 200; i++)
            {
                var board = BoardFactory.BuildBoardModel(CoreGame.GameController.GameFactory, stake, 3 + i % 3);
                var order = board.BoardInformation;
                Assert.Equal(order.RobDiceRolls, board.Rounds.Select(r => r.RobberDiceRoll));
                Assert.Equal(order.CopDiceRolls, board.Rounds.Select(r => r.CopDiceRoll));
                long total = 0;
                for (int round = 0; round < board.Rounds.Count; round++)
                {
                    var r = board.Rounds[round];
                    // Each round's win is the reward at the robber's index, wrapped by the number
                    // of reward locations. With 20 locations, index 23 reads location 3.
                    Assert.Equal(order.RewardLocations[order.RobDiceIndexes[round] % order.RewardLocations.Length], (int)(long)r.AmountWon);
                    // TryGetValue leaves lineup at the enum default when the round is not a catch,
                    // so uncaught rounds must carry that default as their LineupResult.
                    order.CaughtIndexes.TryGetValue(round, out var lineup);
                    Assert.Equal(lineup, r.LineupResult);
                    // Compensation counts only on a COMPENSATION catch. Round wins plus those
                    // payments must equal TotalWon.
                    total += r.AmountWon + (r.LineupResult == BoardModel.LineupType.COMPENSATION ? (long)r.CompensationWon : 0);
                }
                Assert.Equal((long)board.TotalWon, total);
            }
        }

        [Fact]
        public void ABoardFeaturePlaysItsRoundsAndBanksItsTotal()
        {
            // Stake 100 keeps the bank check exact: the bank falls by 100 and rises by
            // PostGambleWin.
            _Game.SetStake(100);
            _Game.Force(ForcerController.ForceType.FORCE_ROBBER_FEATURE);
            long before = _Game.Bank;
            var states = _Game.PlayRound();
            _Game.StopForcing();
            var spin = CoreGame.GameController.CurrentRoundModel.CurrentSpin;
            int rounds = spin.BoardData.Rounds.Count;
            // PlayRound yields the state names entered. Each board round must show one
            // BoardSpinRobber and one BoardSpinCopper, with a single caught parade overall.
            Assert.Equal(rounds, states.Count(s => s == "BoardSpinRobber"));
            Assert.Equal(rounds, states.Count(s => s == "BoardSpinCopper"));
            Assert.Equal(1, states.Count(s => s == "GSBoardIDParadeCaught"));
            // After the final win the game must fade and then transition out, in that order.
            Assert.Equal(new[] { "GSBoardShowFinalWin", "Fader", "GSBoardTransitionOut" }, states.SkipWhile(s => s != "GSBoardShowFinalWin").Take(3));
            // The win text shows the line win and the board total added together.
            Assert.Equal((long)(spin.LineWinTotal + spin.BoardData.TotalWon), long.Parse(_Game.Text("WinningBankText")));
            Assert.Equal(before - 100 + (long)spin.PostGambleWin, _Game.Bank);
        }
    }
}
