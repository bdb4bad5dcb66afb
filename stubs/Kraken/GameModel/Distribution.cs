// Stand-in for the Kraken engine's GameModel (not available here); only what src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Kraken.GameModel
{
    /// <summary>Weighted whole-number values; each value owns a band of positions as wide as its weight.</summary>
    public class Distribution
    {
        private readonly (int Weight, int Value)[] _Entries;
        private readonly int _Width;

        public Distribution(IEnumerable<(int Weight, int Value)> entries)
        {
            _Entries = entries.ToArray();
            if (_Entries.Any(e => e.Weight < 0))
                throw new FormatException("A distribution weight is negative.");
            _Width = _Entries.Sum(e => e.Weight);
            if (_Width <= 0)
                throw new FormatException("A distribution has no weight.");
        }

        /// <summary>Each distinct value once, in document order.</summary>
        public IEnumerable<int> Values => _Entries.Select(e => e.Value).Distinct();

        public int GetDistributionWidth() => _Width;

        /// <summary>The value whose band holds p (0..width-1), bands in document order.</summary>
        public int GetValueAtPosition(int p)
        {
            if (p < 0 || p >= _Width)
                throw new ArgumentOutOfRangeException(nameof(p), p, $"Position must be in 0..{_Width - 1}.");
            foreach (var entry in _Entries)
            {
                if (p < entry.Weight)
                    return entry.Value;
                p -= entry.Weight;
            }
            throw new InvalidOperationException("Unreachable.");
        }
    }
}
