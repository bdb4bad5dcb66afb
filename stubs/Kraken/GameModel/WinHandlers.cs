// Stand-in for the Kraken engine's GameModel (not available here); only what src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Kraken.GameModel.Wins;

namespace Kraken.GameModel.WinHandler
{
    public abstract class BaseWinHandler
    {
        /// <summary>window is [reel][row].</summary>
        public abstract List<BaseWin> DetectWins(char[][] window);
    }

    /// <summary>
    /// Pays runs from the left reel along each win line; the wild stands in for the line's first
    /// other symbol. Values are the pay table's, in hundredths of the stake.
    /// </summary>
    public class LineWinsHandler : BaseWinHandler
    {
        private readonly char _Wild;
        private readonly List<LineWin> _PayTable;
        private WinlineSet _Winlines;

        public LineWinsHandler(char wild, IEnumerable<LineWin> payTable)
        {
            _Wild = wild;
            _PayTable = payTable.ToList();
        }

        public void SetWinlines(WinlineSet set)
        {
            _Winlines = set;
        }

        public IEnumerable<LineWin> GetPossibleWins()
        {
            return _PayTable.Select(p => new LineWin { Symbol = p.Symbol, SymbolCount = p.SymbolCount, Value = p.Value, WinLine = -1 }).ToList();
        }

        public override List<BaseWin> DetectWins(char[][] window)
        {
            if (_Winlines == null)
                throw new InvalidOperationException("SetWinlines must be called before DetectWins.");

            var wins = new List<BaseWin>();
            for (int line = 0; line < _Winlines.Count; line++)
            {
                int[] rows = _Winlines.GetLine(line);
                char[] symbols = new char[rows.Length];
                for (int reel = 0; reel < rows.Length; reel++)
                {
                    symbols[reel] = window[reel][rows[reel]];
                }

                char paying = symbols.FirstOrDefault(s => s != _Wild);
                if (paying == default(char))
                    continue; // only wilds: pays nothing

                int count = 0;
                while (count < symbols.Length && (symbols[count] == paying || symbols[count] == _Wild))
                    count++;

                LineWin pay = _PayTable.FirstOrDefault(p => p.Symbol == paying && p.SymbolCount == count);
                if (pay != null)
                {
                    wins.Add(new LineWin { Symbol = paying, SymbolCount = count, WinLine = line, Value = pay.Value });
                }
            }
            return wins;
        }
    }
}
