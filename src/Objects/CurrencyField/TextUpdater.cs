/*
 * Counts a TextPrinter's number from a start value up by addValue over a given time, writing the
 * interpolated value on each Update. When the time runs out, or Skip is called, EndBehaviour
 * writes the exact final value, runs the finish action once and disposes the updater. Setting
 * Cancelled to true disposes it instead, with no final value and no callback.
 */
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.GameLogic;
using System;
using Kraken.Core;

namespace Game.Core.GameClasses.Objects.CurrencyField
{
    internal class TextUpdater : GameObject
    {
        private readonly TextPrinter _TextToChange;

        private Action _FinishAction;

        private readonly long _StartingValue;
        private readonly long _FinalValue;

        private long _CurrentValue;

        private TimeSpan _TimeToMove;

        private bool _Cancelled;
        public bool Cancelled
        {
            get { return _Cancelled; }
            set
            {
                _Cancelled = value;
                if (value) Dispose();
            }
        }

        public TextUpdater(TextPrinter textToChange, long startingValue, long addValue, TimeSpan animationTime, Action finishAction = null)
            : base(true, false)
        {
            _TimeToMove = animationTime;
            _TextToChange = textToChange;
            _FinishAction = finishAction;

            _StartingValue = startingValue;
            _FinalValue = _StartingValue + addValue;

            _Cancelled = false;
        }
        private TimeSpan _TimeSoFar = TimeSpan.Zero;
        public override void Update(TimeSpan timeSinceLastUpdate)
        {
            if (_Cancelled) return;
            // With a zero animationTime this test fails on the first Update, so the updater
            // finishes at once and never divides by zero Ticks.
            if (_TimeSoFar < _TimeToMove)
            {
                _TimeSoFar += timeSinceLastUpdate;
                if (_TimeSoFar >= _TimeToMove) _TimeSoFar = _TimeToMove;

                float animationPercentage = (float)_TimeSoFar.Ticks / _TimeToMove.Ticks;
                animationPercentage = UsefulThings.Clamp(animationPercentage, 0f, 1f);

                float startValue = _StartingValue;
                float finalValue = _FinalValue;
                // Linear interpolation, truncated toward zero by the cast. With start 100, add 50
                // and time 2 s, after 0.5 s the fraction is 25%, so 100 + 12.5 shows as 112.
                _CurrentValue = (long)(startValue + (finalValue - startValue) * animationPercentage);

                _TextToChange.Text = _CurrentValue.ToString();
            }
            else
            {
                EndBehaviour();
            }
        }

        private void EndBehaviour()
        {
            _CurrentValue = _FinalValue;
            _TextToChange.Text = _CurrentValue.ToString();
            if (_FinishAction != null) _FinishAction();
            // Cleared so that a later Skip after the natural end does not run the callback twice.
            _FinishAction = null;
            _Cancelled = true;
            Dispose();
        }

        public void Skip()
        {
            EndBehaviour();
        }
    }
}
