/*
 * A reel symbol that adds a one-shot scale pulse to highlighting, a copy operation, and a landing
 * event that subclasses use to play stop sounds. HighlightStart sets the scale origin and calls
 * Highlight. Highlight chains three scaling actions through completion callbacks: from 1 to 0.9
 * over 0.2s, then to 1.1 over 0.3s, then back to 1 over 0.2s. Every action handle goes into
 * HighlightActions so that a restart or HighlightStop can cancel the pulse part-way.
 * OnSymbolLandedOnReel raises OnSymbolLandOnReel for whatever handlers Copy attached.
 */
using System;
using System.Collections.Generic;
using Kraken.Core.Assets;
using Kraken.Core.GameLogic.Reels;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Interfaces;
using Kraken.Core.Input;
using Kraken.Core.Layout;
using Kraken.Core.Audio;

using OpenTK;

namespace Game.Core.GameClasses.Objects.Reels.Symbols
{
	public class DefaultSymbol : Symbol, IUpdateable
	{
        /// <summary>
        /// Base texture folder for symbols; the subclasses prepend it to their own sub-paths.
        /// </summary>
        protected const string SYM_PATH = "Graphics/GameWide/Reelscreen/SYMS/";

        /// <summary>
        /// Scales for the three pulse steps. StartScale is 1, so the pulse ends at the sprite's
        /// normal size.
        /// </summary>
        private Vector2 StartScale = Vector2.One;
        private Vector2 MiddleScale = new Vector2(0.9f, 0.9f);
        private Vector2 EndScale = new Vector2(1.1f, 1.1f);

        public DefaultSymbol(Sprite sprite, char statsChar, Reel parentReel = null)
			:base(sprite, parentReel, statsChar)
		{
		}

        public event Action<Reel> OnSymbolLandOnReel;

        /// <summary>
        /// Null until the first HighlightStart and again after HighlightStop. HighlightStop accepts
        /// either state.
        /// </summary>
        private List<TAction> HighlightActions;

        public override void HighlightStart()
        {
            base.HighlightStart();
			// The pulse scales around this origin, given as fractions of the sprite: x 0, y 0.5.
			_CurrentSprite.ScaleOriginPercent = new Vector2(0f, 0.5f);
            // Highlight iterates this list, so it must not be null when Highlight runs.
            HighlightActions = HighlightActions ?? new List<TAction>();
            this.Highlight();
        }

        private void Highlight()
        {
            // Cancels a pulse still in progress so two chains never scale the same sprite at once.
            foreach (var action in HighlightActions)
            {
                if (action != null)
                {
                    action.Cancel();
                }
            }
            HighlightActions = new List<TAction>();
            // Each step is created inside the previous step's completion callback, so the list
            // grows from one to three handles as the pulse plays. The last step has no callback,
            // so the pulse does not repeat.
            HighlightActions.Add(AnimationController.AddScalingAction(_CurrentSprite, StartScale, MiddleScale, 0.2f, TAction.AnimType.EASEOUT, TAction.AnimType.EASEOUT, () =>
            {
                HighlightActions.Add(AnimationController.AddScalingAction(_CurrentSprite, MiddleScale, EndScale, 0.3f, TAction.AnimType.LINEAR, TAction.AnimType.LINEAR, () =>
                {
                    HighlightActions.Add(AnimationController.AddScalingAction(_CurrentSprite, EndScale, StartScale, 0.2f, TAction.AnimType.LINEAR, TAction.AnimType.LINEAR));
                }));
                
            }));
			
        }

        public override void HighlightStop()
        {
            base.HighlightStop();

            // Clears the highlighted flag here as well as in the base call.
            _Highlighted = false;
            foreach (var action in HighlightActions ?? new List<TAction>())
            {
                if (action != null)
                {
                    action.Cancel();
                }
            }
            HighlightActions = null;
            // Cancelling can leave the sprite part-way between 0.9 and 1.1, so its scale is forced
            // back to 1.
            _CurrentSprite.Scale = 1;
        }

		public override Symbol Copy(Reel parentReel = null)
		{
			// Copies the sprite, the stats character and the colour, highlight and dim flags. The
			// new instance starts with an empty OnSymbolLandOnReel, so handlers must be attached
			// again.
			var copy = new DefaultSymbol((Sprite)_CurrentSprite.Copy(), _StatsSymbol, parentReel)
			{
				_GraphicColour = _GraphicColour,
				_Highlighted = _Highlighted,
				_Dimmed = _Dimmed
			};
			copy.SetHorizontalAlignment(this._CurrentSprite.HorizontalAlign);
			return copy;
		}

        public virtual void Update(TimeSpan timeSinceUpdate)
        {
        }

        public bool CanUpdate()
        {
            // Update has no body; the symbol only counts as updatable while it has a sprite.
            return GetSprite() != null;
        }

        public virtual void OnSymbolLandedOnReel(Reel reel)
        {
            OnSymbolLandOnReel?.Invoke(reel);
        }
	}
}
