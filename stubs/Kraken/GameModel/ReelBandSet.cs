// Stand-in for the Kraken engine's GameModel (not available here); only what src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Kraken.GameModel
{
    /// <summary>One band per reel.</summary>
    public class ReelBandSet
    {
        private readonly ReelBand[] _Bands;

        public ReelBandSet(IEnumerable<ReelBand> bands)
        {
            _Bands = bands.ToArray();
        }

        public ReelBand GetRealBand(int i) => _Bands[i];

        public ReelBand[] GetBands() => (ReelBand[])_Bands.Clone();
    }

    /// <summary>The symbols of one reel, one character each, in order round the reel.</summary>
    public class ReelBand
    {
        private readonly string _Symbols;

        public ReelBand(string symbols)
        {
            if (string.IsNullOrEmpty(symbols))
                throw new FormatException("A reel band is empty.");
            _Symbols = symbols;
        }

        public int Length => _Symbols.Length;

        public char this[int i] => _Symbols[i];
    }
}
