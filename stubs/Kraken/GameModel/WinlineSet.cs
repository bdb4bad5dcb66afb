// Stand-in for the Kraken engine's GameModel (not available here); only what src/ calls.
using System.Collections.Generic;
using System.Linq;

namespace Kraken.GameModel
{
    /// <summary>Win lines: for each line, the row (0 top .. 2 bottom) it crosses on each reel.</summary>
    public class WinlineSet
    {
        private readonly int[][] _Lines;

        public WinlineSet(IEnumerable<int[]> lines)
        {
            _Lines = lines.ToArray();
        }

        public int Count => _Lines.Length;

        public int[] GetLine(int i) => (int[])_Lines[i].Clone();
    }
}
