/*
 * Drives one reel's spin on top of the shared Reel logic. Spin clears the per-spin flags. After
 * the start delay it lifts the reel slightly, and only when that lift finishes does it start the
 * base spin. SpinEndLogic plays the stop sound and notifies landed symbols the first time the reel
 * bounces, and PostSpinEnd raises ReelStopped and clears the flags. Teasing and WaitTilToldToStop
 * are set from outside before Spin and decide whether the reel starts spin-locked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Core.GameClasses.Objects.Reels.Symbols;
using Kraken.Core;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.GameLogic.Reels;
using OpenTK;

namespace Game.Core.GameClasses.Objects.Reels
{
	public class CopsReel : Reel
	{
        /// <summary>
        /// Raised from PostSpinEnd with the reelset position and the window symbols; Teaser
        /// subscribes here to learn when each reel stops.
        /// </summary>
        public event Action<int, List<Symbol>> ReelStopped;

        public bool Teasing { get; set; }
        public bool WaitTilToldToStop { get; set; }
        /// <summary>
        /// True from the moment Spin is called, through the start delay and lift, until
        /// PostSpinEnd; CopsReelset.IsSpinning reads it.
        /// </summary>
        public bool CRSpinning { get; set; }
        public double DefaultSpinTime { get; set; }

        public bool StartedSpin { get; set; }
        public bool FastStop { get; set; }
        public TranslateAction ResetReelAction { get; set; }

        /// <summary>
        /// Limits the stop sound and landed notifications to once per spin; Spin clears it.
        /// </summary>
        private bool _StopNoiseMade;

        public CopsReel(int id)
            : base(string.Format("MainReelset-{0}", id))
        {
        }

        public override void UpdateClipperBounds(bool overriding = false)
        {
            if (_Symbols == null)
            {
                return;
            }

            foreach (var symbol in _Symbols.Where(s => s != null))
            {
                symbol.UpdateClipperBounds((int)_ReelContainer.X, (int)_ReelContainer.Y, (int)_ReelContainer.Width, (int)_ReelContainer.Height);
            }
        }

        public override void Spin(char[] targetWindow)
        {
            CRSpinning = true;
            StartedSpin = false;
            FastStop = false;
            _StopNoiseMade = false;

            SetSpinTime(DefaultSpinTime);
            SetSpinSpeedDecceleration(0);
            // A teased or waiting reel stays locked until something unlocks it, such as Teaser or
            // CopsReelset.StopReels.
            SetSpinLock(Teasing || WaitTilToldToStop);

            var startPos = Position;
            // Example: a start Y of 100 lifts to 70 over 0.12, then returns to 100.
            var modPos = new Vector2(0, 30f);
            new TimedCallback(TimeSpan.FromMilliseconds(GetSpinStartDelayMs()), () =>
            {
                AnimationController.AddTranslatableAction(
                  this,
                  startPos,
                  startPos - modPos,
                  0.12f,
                  TAction.AnimType.Linear,
                  TAction.AnimType.Linear,
                  () =>
                  {
                      // The return duration is the spin time divided by 2000, so a spin time of
                      // 2000 gives 1.0.
                      var time = (float)GetSpinTime() / 2000f;
                      var action = (TranslateAction)AnimationController.AddTranslatableAction(this, startPos - modPos, startPos, time, TAction.AnimType.Linear, TAction.AnimType.Linear);
                      ResetReelAction = action;
                      // The base spin starts only after the lift, so StartedSpin stays false
                      // during the delay and the lift.
                      base.Spin(targetWindow);
                      StartedSpin = true;
                  });
            });
        }

        protected override bool SpinEndLogic(double distanceFromTarget, TimeSpan timeSinceLastUpdate)
        {
            if (_IsBouncing && !_StopNoiseMade)
            {
                _StopNoiseMade = true;

                if (!FastStop)
                {
                    AudioManager.PlayAudio("ReelStop");
                }

                var symbolsOnReel = GetWindowSymbols();
                foreach (var symbol in symbolsOnReel)
                {
                    if (symbol is DefaultSymbol)
                    {
                        (symbol as DefaultSymbol).OnSymbolLandedOnReel(this);
                    }
                }
            }

            return base.SpinEndLogic(distanceFromTarget, timeSinceLastUpdate);
        }

        protected override void PostSpinEnd()
        {
            if (ReelStopped != null)
            {
                ReelStopped(GetReelsetPositionID(), GetWindowSymbols());
            }

            // These are cleared after the event, so handlers still see this spin's flags, and the
            // next Spin starts from false unless Teaser sets them again.
            CRSpinning = false;
            Teasing = false;
            WaitTilToldToStop = false;
            FastStop = false;

            base.PostSpinEnd();
        }
	}
}
