/*
 * Models a played board feature as a list of per-round results and a total win, plus the
 * BoardOrder it came from. A cursor selects the current round; callers step it with IncrementRound
 * and rewind it with Reset.
 */
using System.Collections.Generic;
using Game.Core.Stats.Board.CalcBoard.BoardOrder;
using Kraken.Core;
using Kraken.Core.Platform;

namespace Game.Core.GameClasses.Stats.Models
{
    /// <summary>
    /// A value type, so GetCurrentRound returns a copy; setting properties on that copy does not
    /// change the entry stored in Rounds.
    /// </summary>
    public struct BoardRound
    {
        public int RobberDiceRoll
        {
            get;
            set;
        }

        public int CopDiceRoll
        {
            get;
            set;
        }

        public BoardModel.LineupType LineupResult
        {
            get;
            set;
        }

        public int CompensationSquareId
        {
            get;
            set;
        }

        public Currency CompensationWon
        {
            get;
            set;
        }

        public Currency AmountWon
        {
            get;
            set;
        }
    }

    public class BoardModel : Object
    {
        public enum LineupType
        {
            FREE = 0,
            COMPENSATION = 1,
            JAIL = 2
        }

        /// <summary>
        /// Index of the round being played; starts at 0 and is never bounds-checked.
        /// </summary>
        private int _CurrentRound;

        public List<BoardRound> Rounds
        {
            get;
            set;
        }

        public Currency TotalWon
        {
            get;
            set;
        }

        public BoardOrder BoardInformation
        {
            get;
            set;
        }

        public BoardModel(List<BoardRound> rounds, Currency totalWon, BoardOrder boardInformation)
        {
            Rounds = rounds;
            TotalWon = totalWon;
            BoardInformation = boardInformation;
        }

        public BoardRound GetCurrentRound()
        {
            // The cursor must be below Rounds.Count, otherwise the list indexer throws
            // ArgumentOutOfRangeException.
            return Rounds[_CurrentRound];
        }

        public void IncrementRound()
        {
            // Can step past the last round; the error only shows when GetCurrentRound is next
            // called.
            _CurrentRound++;
        }

        public void Reset()
        {
            _CurrentRound = 0;
        }

        public override void Dispose()
        {
            // Clears the list that was passed to the constructor, so any other holder of that list
            // sees it emptied too.
            Rounds.Clear();
        }
    }
}
