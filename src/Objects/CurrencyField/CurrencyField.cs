/*
 * Shows a currency amount through a TextPrinter and animates changes to it. ChangeValueBy builds a
 * TextUpdater that counts from CurrentTotal by the change over a chosen time. The updater's
 * completion callback commits the new total, sets CurrentHeldCurrency, clears Animating, runs the
 * caller's action and drops the updater. At most one updater is referenced at a time, and both a
 * new change and Reset skip the running one before going on. Position, visibility, translation and
 * container all pass straight through to the printer.
 */
using System;
using Game.Core.GameClasses.Stats.Data;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Interfaces;
using Kraken.Core.Layout;
using Kraken.Core.Platform;
using OpenTK;


namespace Game.Core.GameClasses.Objects.CurrencyField
{

    public class CurrencyField : Kraken.Core.Interfaces.IDisposable, System.IDisposable, ITranslatable
    {

        private TextPrinter _TextPrinter;
        public TextPrinter CurrencyText
        {
            get { return _TextPrinter; }
            private set { _TextPrinter = value; }
        }

        public Currency CurrentHeldCurrency { get; private set; }

        public long CurrentTotal { get; set; }

        /// <summary>
        /// Default count duration for ChangeValueBy, used unless skipAnimation is set or an
        /// override time is armed.
        /// </summary>
        public TimeSpan AnimationTime;

        /// <summary>
        /// Setting this also arms a one-shot flag, so the value replaces the normal duration for
        /// the next ChangeValueBy only, even when that call passes skipAnimation.
        /// </summary>
        public TimeSpan OverideAnimationTime
        {
            get { return _OverrideTime; }
            set
            {
                _OverrideTime = value;
                _UseOverrideTime = true;
            }
        }

        public bool Animating { get; private set; }

        /// <summary>
        /// Value that Reset writes into the total, the held currency and the displayed text.
        /// </summary>
        public long FakeValue { get; set; }

        private bool _Disposed;

        private TimeSpan _OverrideTime;
        /// <summary>
        /// Armed by the OverideAnimationTime setter and cleared by every ChangeValueBy, whether or
        /// not the override was used.
        /// </summary>
        private bool _UseOverrideTime;

        /// <summary>
        /// The count in progress, or null once its completion callback has run.
        /// </summary>
        private TextUpdater _TextUpdater;

        /**
         * Create a new Currency Field.
         * @param textPrinter - The Text Printer systems
         * @param animationTime - The Time the field will take to count up.
         */

        public CurrencyField(TextPrinter textPrinter, TimeSpan animationTime)
        {
            CurrencyText = textPrinter;
            AnimationTime = animationTime;
        }

        /// <param name="changeValueBy">How much currency we want to go up/down by.</param>
        /// <param name="finishAction">Action to be completed once finished </param>
        public void ChangeValueBy(long changeValueBy, bool skipAnimation = false, Action finishAction = null)
        {
            // A count still running is finished first, so the new one starts from its total.
            _TextUpdater?.Skip();
            Animating = true;

            // For example, skipAnimation true gives zero time, but an armed override of 2 seconds
            // still wins and the count takes 2 seconds.
            TimeSpan animTime = skipAnimation ? TimeSpan.Zero : AnimationTime;
            if (_UseOverrideTime)
            {
                animTime = OverideAnimationTime;
            }

            // Disarmed here so a later change falls back to AnimationTime.
            _UseOverrideTime = false;



            // CurrentTotal is left unchanged until the callback, so while counting it still holds
            // the old value: from 100 with a change of -30 it reads 100 during the count and 70
            // afterwards.
            _TextUpdater = new TextUpdater(CurrencyText, CurrentTotal, changeValueBy, animTime,
                () =>
                {
                    CurrentTotal += changeValueBy;
                    CurrentHeldCurrency = (Currency)CurrentTotal;
                    Animating = false;
                    finishAction?.Invoke();
                    // Clearing the reference lets Skip, Reset and the next change see that no
                    // count is running.
                    _TextUpdater = null;
                });
        }

        public void Skip()
        {
            _TextUpdater?.Skip();
        }

        public void Translate(Vector2 position)
        {
            CurrencyText.Translate(position);
        }

        public virtual Vector2 Position
        {
            get { return CurrencyText.Position; }
            set { CurrencyText.Position = value; }
        }

        public virtual bool Visible
        {
            get { return CurrencyText.Visible; }
            set { CurrencyText.Visible = value; }
        }

        public void SetContainer(Container cont)
        {
            CurrencyText.TextContainer = cont;
            // Any earlier offset is discarded, so the printer sits at its position inside the new
            // container.
            CurrencyText.Offset = Vector2.Zero;
        }

        public void Dispose()
        {
            _Disposed = true;
            if (_TextUpdater != null)
            {
                _TextUpdater.Cancelled = true;
                _TextPrinter.Dispose();
            }
        }

        public bool IsDisposed()
        {
            return _Disposed;
        }

        /// <summary>
        /// Finishes any running count, then restores the display and totals to FakeValue without
        /// animating.
        /// </summary>
        internal void Reset()
        {
            _TextUpdater?.Skip();
            CurrentTotal = FakeValue;
            CurrentHeldCurrency = (Currency)FakeValue;
            // The text is written directly, so the display shows FakeValue at once rather than
            // counting to it.
            CurrencyText.Text = FakeValue.ToString();
        }

    }

}
