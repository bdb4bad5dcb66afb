/*
 * A currency field that also records which progressive type it shows. The type is fixed at
 * construction, and all counting, display and reset behaviour comes from CurrencyField unchanged.
 */
using System;
using Game.Core.GameClasses.Stats.Data;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Layout;
using Kraken.Core.Platform;

namespace Game.Core.GameClasses.Objects.CurrencyField
{
    public class ProgressiveCurrencyField : CurrencyField
    {
        public ProgressiveData.ProgressiveType ProgressiveType { get; private set; }

        public ProgressiveCurrencyField(TextPrinter textPrinter, TimeSpan animationTime, ProgressiveData.ProgressiveType progressiveType) : base(textPrinter, animationTime)
        {
            ProgressiveType = progressiveType;
        }
    }
}
