// Stand-in for the Kraken engine's animation actions (not available here); only what src/ calls.
// Each action moves its property from start to end over its time (linearly: the easing types are
// accepted and not drawn), then calls its callback exactly once. LOOP, REVERSE_LOOP and
// RepeatCycle run until cancelled; every other end behaviour ends and calls back.
using System;
using System.Collections.Generic;
using System.Linq;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Interfaces;
using OpenTK;

namespace Kraken.Core.Graphics.Animation.Actions
{
    public abstract class TAction
    {
        public enum AnimType
        {
            Linear, LINEAR = Linear, LinearInOut, Once, None, StartToFinish, EaseIn, EASEOUT, EaseInCubic,
            SINE, COSINE, InverseQuadratic, InverseExponential, PowIn, EASE_IN_OUT_QUART, Smoothstep
        }

        public enum EndBehaviour { Persist, Reset, CYCLE, Destroy, Hold, LOOP, REVERSE_LOOP, RepeatCycle }

        public delegate void OnActionComplete();

        private readonly float _Time;
        private readonly EndBehaviour _EndBehaviour;
        private OnActionComplete _OnComplete;
        private float _Elapsed;
        private bool _Forwards = true;
        private bool _Cancelled;

        protected TAction(float time, OnActionComplete onComplete, EndBehaviour endBehaviour)
        {
            _Time = Math.Max(0f, time);
            _OnComplete = onComplete;
            _EndBehaviour = endBehaviour;
        }

        /// <summary>Sets the start value and starts running from the next frame.</summary>
        internal TAction Start()
        {
            Apply(0f);
            Runtime.Actions.Add(this);
            return this;
        }

        protected abstract void Apply(float progress);

        /// <summary>Advances the action; true once it is over.</summary>
        internal bool Step(TimeSpan dt)
        {
            if (_Cancelled)
            {
                return true;
            }
            _Elapsed += (float)dt.TotalSeconds;
            float progress = _Time <= 0f ? 1f : Math.Min(1f, _Elapsed / _Time);
            Apply(_Forwards ? progress : 1f - progress);
            if (progress < 1f)
            {
                return false;
            }
            switch (_EndBehaviour)
            {
                case EndBehaviour.LOOP:
                    _Elapsed = 0f;
                    return false;
                case EndBehaviour.REVERSE_LOOP:
                case EndBehaviour.RepeatCycle:
                    _Elapsed = 0f;
                    _Forwards = !_Forwards;
                    return false;
            }
            var onComplete = _OnComplete;
            _OnComplete = null;
            onComplete?.Invoke();
            return true;
        }

        public void Cancel()
        {
            _Cancelled = true;
            _OnComplete = null;
        }

        public void Dispose()
        {
            Cancel();
        }
    }

    public class TranslateAction : TAction
    {
        private readonly List<ITranslatable> _Targets;
        private readonly Vector2 _From;

        internal TranslateAction(List<ITranslatable> targets, Vector2 from, Vector2 to, float time, OnActionComplete onComplete, EndBehaviour endBehaviour)
            : base(time, onComplete, endBehaviour)
        {
            _Targets = targets;
            _From = from;
            FinalPosition = to;
        }

        public Vector2 FinalPosition { get; }

        protected override void Apply(float progress)
        {
            foreach (var target in _Targets)
            {
                target.Position = _From + (FinalPosition - _From) * progress;
            }
        }
    }

    public class FlashingColourAction : TAction
    {
        public enum FlashingType { FlashOnOff, FlashUp, NegAlphaOnly }

        private readonly Action<float> _Apply;

        internal FlashingColourAction(float time, Action<float> apply, OnActionComplete onComplete, EndBehaviour endBehaviour)
            : base(time, onComplete, endBehaviour)
        {
            _Apply = apply;
        }

        protected override void Apply(float progress) => _Apply(progress);
    }

    /// <summary>Any other action: a setter driven by the progress.</summary>
    internal class PropertyAction : TAction
    {
        private readonly Action<float> _Apply;

        internal PropertyAction(float time, Action<float> apply, OnActionComplete onComplete, EndBehaviour endBehaviour)
            : base(time, onComplete, endBehaviour)
        {
            _Apply = apply;
        }

        protected override void Apply(float progress) => _Apply(progress);
    }
}

namespace Kraken.Core.Graphics.Animation
{
    public static class AnimationController
    {
        /// <summary>A bounce of speed s lasts 10 / s seconds.</summary>
        private static float BounceTime(float speed) => speed <= 0 ? 0.5f : 10f / speed;

        public static TAction AddAlphaAction(IAlphable target, float from, float to, float time, TAction.AnimType type = TAction.AnimType.Linear,
            TAction.OnActionComplete onComplete = null, TAction.EndBehaviour endBehaviour = TAction.EndBehaviour.Persist)
        {
            return AddAlphaAction(new List<IAlphable> { target }, from, to, time, type, onComplete, endBehaviour);
        }

        public static TAction AddAlphaAction(List<IAlphable> targets, float from, float to, float time, TAction.AnimType type = TAction.AnimType.Linear,
            TAction.OnActionComplete onComplete = null, TAction.EndBehaviour endBehaviour = TAction.EndBehaviour.Persist)
        {
            var list = targets.ToList();
            return new PropertyAction(time, p => list.ForEach(t => t.Alpha = from + (to - from) * p), onComplete, endBehaviour).Start();
        }

        /// <summary>Flashes the alpha between low and high every flashTime for totalTime, then leaves it at the start alpha.</summary>
        public static TAction AddAlphaAction(IAlphable target, float startAlpha, float totalTime, float flashTime, float low, float high,
            FlashingColourAction.FlashingType type, TAction.OnActionComplete onComplete = null, TAction.EndBehaviour endBehaviour = TAction.EndBehaviour.Persist)
        {
            return new FlashingColourAction(totalTime, p =>
            {
                int flash = flashTime <= 0 ? 0 : (int)(p * totalTime / flashTime);
                target.Alpha = p >= 1f ? startAlpha : (flash % 2 == 0 ? low : high);
            }, onComplete, endBehaviour).Start();
        }

        public static TAction AddColourAction(IColourable target, Colour from, Colour flash, Colour to, float time, float interval,
            FlashingColourAction.FlashingType type, TAction.OnActionComplete onComplete = null)
        {
            return new FlashingColourAction(time, p => target.Colour = Colour.Lerp(from, to, p), onComplete, TAction.EndBehaviour.Persist).Start();
        }

        public static TAction AddScalingAction(IScalable target, Vector2 from, Vector2 to, float time, TAction.AnimType typeX = TAction.AnimType.Linear,
            TAction.AnimType typeY = TAction.AnimType.Linear, TAction.OnActionComplete onComplete = null, TAction.EndBehaviour endBehaviour = TAction.EndBehaviour.Persist)
        {
            return AddScalingAction(new List<IScalable> { target }, from, to, time, typeX, typeY, onComplete, endBehaviour);
        }

        public static TAction AddScalingAction(List<IScalable> targets, Vector2 from, Vector2 to, float time, TAction.AnimType typeX = TAction.AnimType.Linear,
            TAction.AnimType typeY = TAction.AnimType.Linear, TAction.OnActionComplete onComplete = null, TAction.EndBehaviour endBehaviour = TAction.EndBehaviour.Persist)
        {
            var list = targets.ToList();
            return new PropertyAction(time, p => list.ForEach(t =>
            {
                t.ScaleX = from.X + (to.X - from.X) * p;
                t.ScaleY = from.Y + (to.Y - from.Y) * p;
            }), onComplete, endBehaviour).Start();
        }

        public static TAction AddTranslatableAction(ITranslatable target, Vector2 from, Vector2 to, float time, TAction.AnimType typeX = TAction.AnimType.Linear,
            TAction.AnimType typeY = TAction.AnimType.Linear, TAction.OnActionComplete onComplete = null, TAction.EndBehaviour endBehaviour = TAction.EndBehaviour.Persist)
        {
            return new TranslateAction(new List<ITranslatable> { target }, from, to, time, onComplete, endBehaviour).Start();
        }

        public static TAction AddTranslatableOffsetAction(IOffsetable target, Vector2 from, Vector2 to, float time, TAction.AnimType typeX = TAction.AnimType.Linear,
            TAction.AnimType typeY = TAction.AnimType.Linear, TAction.OnActionComplete onActionComplete = null, TAction.EndBehaviour endBehaviour = TAction.EndBehaviour.Persist)
        {
            return new PropertyAction(time, p => target.Offset = from + (to - from) * p, onActionComplete, endBehaviour).Start();
        }

        public static TAction AddBouncingAction(ITranslatable target, float speed, float bounce, Vector2 from, Vector2 to,
            TAction.EndBehaviour endBehaviour = TAction.EndBehaviour.Persist, TAction.OnActionComplete onComplete = null)
        {
            return new TranslateAction(new List<ITranslatable> { target }, from, to, BounceTime(speed), onComplete, endBehaviour).Start();
        }

        public static TAction AddBouncingOffsetAction(IOffsetable target, float speed, float bounce, Vector2 from, Vector2 to,
            TAction.EndBehaviour endBehaviour = TAction.EndBehaviour.Persist, TAction.OnActionComplete onComplete = null)
        {
            return new PropertyAction(BounceTime(speed), p => target.Offset = from + (to - from) * p, onComplete, endBehaviour).Start();
        }

        public static TAction AddRotatingAction(Sprite target, float from, float to, float time, TAction.AnimType type = TAction.AnimType.Linear,
            TAction.OnActionComplete onComplete = null, TAction.EndBehaviour endBehaviour = TAction.EndBehaviour.Persist)
        {
            return new PropertyAction(time, p => target.Rotation = from + (to - from) * p, onComplete, endBehaviour).Start();
        }
    }
}
