// Stand-in for the Kraken engine's Currency (not available here); only what src/ calls.
// A whole number of credits (or, for prices, of minor units), with the arithmetic the game writes.
using System;
using System.Globalization;

namespace Kraken.Core.Platform
{
    public struct Currency : IEquatable<Currency>
    {
        public enum SupportedRegion { NONE, EUR, USD, GBP }

        private readonly long _Value;

        public Currency(long value)
        {
            _Value = value;
        }

        public static implicit operator Currency(long value) => new Currency(value);
        public static implicit operator long(Currency value) => value._Value;

        public static Currency operator +(Currency a, Currency b) => new Currency(a._Value + b._Value);
        public static Currency operator -(Currency a, Currency b) => new Currency(a._Value - b._Value);
        public static Currency operator -(Currency a) => new Currency(-a._Value);
        public static Currency operator *(Currency a, Currency b) => new Currency(a._Value * b._Value);
        public static bool operator ==(Currency a, Currency b) => a._Value == b._Value;
        public static bool operator !=(Currency a, Currency b) => a._Value != b._Value;
        public static bool operator <(Currency a, Currency b) => a._Value < b._Value;
        public static bool operator >(Currency a, Currency b) => a._Value > b._Value;
        public static bool operator <=(Currency a, Currency b) => a._Value <= b._Value;
        public static bool operator >=(Currency a, Currency b) => a._Value >= b._Value;

        public bool Equals(Currency other) => _Value == other._Value;
        public override bool Equals(object obj) => obj is Currency c && Equals(c);
        public override int GetHashCode() => _Value.GetHashCode();

        public override string ToString() => _Value.ToString(CultureInfo.InvariantCulture);

        /// <summary>NONE gives the plain number; a region gives its symbol and the value as minor units.</summary>
        public string ToString(SupportedRegion region)
        {
            string symbol;
            switch (region)
            {
                case SupportedRegion.EUR: symbol = "€"; break;
                case SupportedRegion.USD: symbol = "$"; break;
                case SupportedRegion.GBP: symbol = "£"; break;
                default: return ToString();
            }
            return symbol + (_Value / 100m).ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
