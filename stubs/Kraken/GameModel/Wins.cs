// Stand-in for the Kraken engine's GameModel (not available here); only what src/ calls.
using Kraken.Core.Platform;

namespace Kraken.GameModel.Wins
{
    public class BaseWin
    {
        public Currency Value { get; set; }
        public char Symbol { get; set; }
        public int SymbolCount { get; set; }
    }

    public class LineWin : BaseWin
    {
        /// <summary>0-based index into the win line set; -1 for a pay-table entry.</summary>
        public int WinLine { get; set; }
    }
}
