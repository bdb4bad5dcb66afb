/*
 * Keeps three progressive pots in static memory, loading them lazily from the game value store and
 * writing them back through Save. Each value is held at 100 times its currency amount, so
 * fractional per-game increments build up instead of being lost. Readers get the value divided
 * back down, with integer truncation. Every public method except Save loads the pots first,
 * falling back to defaults when any stored key is missing or SkipIO is set. Changes raise
 * OnValueChange with the new and old amounts in currency units. IncrementPots leaves saving to the
 * caller, while ResetPot saves at once.
 */
using System;
using Kraken.Core;
using Kraken.Core.GameLogic;
using Kraken.Core.Platform;

namespace Game.Core.GameClasses.Stats.Data
{
    public class ProgressiveData
    {
        /// <summary>
        /// Scale factor between stored units and currency: a stored 123456 reads as 1234, and the
        /// remaining 56 is fractional progress toward the next unit.
        /// </summary>
        private const long POT_SCALING_VALUE = 100L;
        /// <summary>
        /// When set, Load reports failure and Save does nothing, so the pots start at their
        /// defaults and exist only in memory.
        /// </summary>
        public static bool SkipIO { get; set; }

        /// <summary>
        /// Defaults are in currency units and are multiplied by the scale factor wherever they are
        /// assigned, so green starts at 50000 stored units.
        /// </summary>
        private const long DEFAULT_GREEN = 500L;
        private const long DEFAULT_RED = 5000L;
        private const long DEFAULT_GOLD = 10000L;

        public enum ProgressiveType
        {
            GREEN,
            RED,
            GOLD,
        }

        private static long _GreenValue;
        private static long _RedValue;
        private static long _GoldValue;
        /// <summary>
        /// Set by a complete Load or by default initialisation and never cleared here, so loading
        /// happens at most once.
        /// </summary>
        private static bool _Loaded;

        /// <summary>
        /// Arguments are the pot, its new value and its old value, both already divided by the
        /// scale factor.
        /// </summary>
        public static event Action<ProgressiveType, long, long> OnValueChange;

        /// <summary>
        /// Get all the current pod values
        /// </summary>
        public static Currency[] GetPotValues()
        {
            if (!_Loaded)
            {
                InitialisePots();
            }
            // Order is green, red, gold, matching the enum.
            return new Currency[] { (Currency)(_GreenValue / POT_SCALING_VALUE), (Currency)(_RedValue / POT_SCALING_VALUE), (Currency)(_GoldValue / POT_SCALING_VALUE) };
        }

        /// <summary>
        /// Get a single pot value
        /// </summary>
        public static Currency GetPotValue(ProgressiveType type)
        {
            if (!_Loaded)
            {
                InitialisePots();
            }
            long val;
            switch (type)
            {
                case ProgressiveType.GREEN:
                    val = _GreenValue;
                    break;
                case ProgressiveType.RED:
                    val = _RedValue;
                    break;
                case ProgressiveType.GOLD:
                    val = _GoldValue;
                    break;
                default:
                    throw new ArgumentException("Given progressive type does not exist!");
            }

            return (Currency)(val / POT_SCALING_VALUE);
        }

        /// <summary>
        /// Initialise the pots if they were not correctly loaded
        /// </summary>
        private static void InitialisePots()
        {

            // A failed load may already have written green or red, so all three pots are
            // overwritten with defaults to keep them consistent, and the defaults are saved at
            // once.
            if (!Load())
            {
                _GreenValue = DEFAULT_GREEN * POT_SCALING_VALUE;
                _RedValue = DEFAULT_RED * POT_SCALING_VALUE;
                _GoldValue = DEFAULT_GOLD * POT_SCALING_VALUE;
                _Loaded = true;
                Save();
            }
        }

        /// <summary>
        /// Reset a progressive pot to its default value.
        /// </summary>
        public static void ResetPot(ProgressiveType type)
        {
            if (!_Loaded)
            {
                InitialisePots();
            }
            long newValue = -1;
            long old = -1;
            switch (type)
            {
                case ProgressiveType.GREEN:
                    newValue = DEFAULT_GREEN * POT_SCALING_VALUE;
                    old = _GreenValue;
                    _GreenValue = newValue;
                    break;
                case ProgressiveType.RED:
                    newValue = DEFAULT_RED * POT_SCALING_VALUE;
                    old = _RedValue;
                    _RedValue = newValue;
                    break;
                case ProgressiveType.GOLD:
                    newValue = DEFAULT_GOLD * POT_SCALING_VALUE;
                    old = _GoldValue;
                    _GoldValue = newValue;
                    break;
            }

            // Fired after the field changes and before saving. Resetting gold with the defaults
            // reports 10000 as the new value.
            OnValueChange?.Invoke(type, newValue / POT_SCALING_VALUE, old / POT_SCALING_VALUE);

            Save();
        }

        /// <summary>
        /// Increment all the pot values by the specified values
        /// </summary>
        public static void IncrementPots(double[] potValues)
        {
            if (!_Loaded)
            {
                InitialisePots();
            }
            long oldValue = _GreenValue;
            // potValues must hold at least three entries, in green, red, gold order. Each entry is
            // scaled and truncated, so 0.257 adds 25 stored units, a quarter of a currency unit.
            _GreenValue += (long)(potValues[0] * POT_SCALING_VALUE);
            // Both amounts are truncated, so the event often reports equal old and new values
            // until the accumulated fraction crosses a whole unit.
            OnValueChange?.Invoke(ProgressiveType.GREEN, _GreenValue / POT_SCALING_VALUE, oldValue / POT_SCALING_VALUE);

            oldValue = _RedValue;
            _RedValue += (long)(potValues[1] * POT_SCALING_VALUE);
            OnValueChange?.Invoke(ProgressiveType.RED, _RedValue / POT_SCALING_VALUE, oldValue / POT_SCALING_VALUE);

            oldValue = _GoldValue;
            _GoldValue += (long)(potValues[2] * POT_SCALING_VALUE);
            OnValueChange?.Invoke(ProgressiveType.GOLD, _GoldValue / POT_SCALING_VALUE, oldValue / POT_SCALING_VALUE);
        }

        /// <summary>
        /// Loads the progressive pot data from the stored game values.
        /// </summary>
        private static bool Load()
        {
            if (SkipIO)
            {
                return false;
            }
            // Keys are read in turn and the method stops at the first missing one, possibly after
            // assigning earlier pots; the caller then replaces all three.
            if (DataManager.GetGameValue("GreenPot") == null)
            {
                return false;
            }

            _GreenValue = (long)DataManager.GetGameValue("GreenPot");

            if (DataManager.GetGameValue("RedPot") == null)
            {
                return false;
            }
            _RedValue = (long)DataManager.GetGameValue("RedPot");

            if (DataManager.GetGameValue("GoldPot") == null)
            {
                return false;
            }

            _GoldValue = (long)DataManager.GetGameValue("GoldPot");
            // _Loaded is set here only when all three keys were found.
            _Loaded = true;
            return true;
        }

        /// <summary>
        /// Saves the progressive pot data into the stored game values
        /// </summary>
        public static void Save()
        {
            if (SkipIO)
            {
                return;
            }
            // Stores the scaled values, so the stored numbers are 100 times what GetPotValue
            // reports.
            DataManager.SetGameValue("GreenPot", _GreenValue);
            DataManager.SetGameValue("RedPot", _RedValue);
            DataManager.SetGameValue("GoldPot", _GoldValue);
        }
    }
}
