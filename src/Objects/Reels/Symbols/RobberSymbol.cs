/*
 * A robber symbol that, while animating, hides its own sprite and bobs four part sprites (arms,
 * head, body, sack) in a loop. The parts sit at fixed offsets from the symbol's left edge. Animate
 * moves all parts up 6 over 0.2s. When that finishes, the sack and arms rise 6 more while the head
 * drops 10. The whole group then moves down 8, returns to its starting positions over 0.1s, and
 * Animate runs again. StopAnimating ends the loop, and Copy attaches a landing handler that counts
 * robbers in a shared static counter and picks a stop sound from that count.
 */
using System.Collections.Generic;
using System.Linq;
using Kraken.Core.Assets;
using Kraken.Core.GameLogic.Reels;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Interfaces;
using Kraken.Core.Audio;

using OpenTK;

namespace Game.Core.GameClasses.Objects.Reels.Symbols
{
    public class RobberSymbol : DefaultSymbol
    {


        /// <summary>
        /// Shared by every RobberSymbol and only ever incremented in this file. It indexes FSTOP,
        /// so a landing with a count of 1 plays FSTOP[0].
        /// </summary>
        public static int RobberSymCount = 0;
        private Sprite[] _RobberParts;
        /// <summary>
        /// Holds every pending bob action so a single cancel stops the whole loop.
        /// </summary>
        private List<TAction> _AnimationActions = new List<TAction>();
        /// <summary>
        /// Home positions captured by SetRobberPartsOffsets. Each bob cycle and StopAnimating
        /// return the parts here.
        /// </summary>
        private Vector2[] _RobberPartsStartingPos;
        /// <summary>
        /// Set true only at the end of the constructor and false by StopAnimating. Once it is
        /// false, Animate only cancels actions and returns.
        /// </summary>
        private bool _AllowedToAnimate = false;

        public RobberSymbol(Sprite sprite, char statsChar, Reel parentReel = null) 
            : base(sprite, statsChar, parentReel)
        {
            // The parts start hidden, and MoveAllRobberParts makes them visible when a bob begins.
            _RobberParts = new[]
            {
                new Sprite(TextureManager.GetTexture(SYM_PATH + "SYM_FEATURE/" + "SYM_FEATURE_ARMS.png", true),0, 0, true),
                new Sprite(TextureManager.GetTexture(SYM_PATH + "SYM_FEATURE/" + "SYM_FEATURE_HEAD.png", true),0, 0, true),
                new Sprite(TextureManager.GetTexture(SYM_PATH + "SYM_FEATURE/" + "SYM_FEATURE_BODY.png", true),0, 0, true),
                new Sprite(TextureManager.GetTexture(SYM_PATH + "SYM_FEATURE/" + "SYM_FEATURE_SACK.png", true),0, 0, true)
            };
            foreach (var robberPart in _RobberParts)
            {
                robberPart.Visible = false;
            }
            SetRobberPartsOffsets();
            this._AllowedToAnimate = true;
        }

        private void SetRobberPartsOffsets()
        {
            var symbolSprite = this.GetSprite();
            // The sprite's position is its horizontal centre (Copy sets centre alignment), so
            // subtracting half the width gives the left edge. Example: a sprite at (500, 200) that
            // is 200 wide gives a left edge of (400, 200) and places the arms at (496, 280).
            var leftPos = symbolSprite.Position - new Vector2(symbolSprite.Size.X / 2, 0);
            _RobberParts[0].Position = leftPos + new Vector2(96, 80);
            _RobberParts[1].Position = leftPos + new Vector2(98, 13);
            _RobberParts[2].Position = leftPos + new Vector2(79, 83);
            _RobberParts[3].Position = leftPos + new Vector2(27, 60);
            // Takes a snapshot of the fresh positions as the home positions for resets.
            _RobberPartsStartingPos = _RobberParts.Select(robberPart => robberPart.Position).ToArray();
        }

        public override void UpdatePosition(Vector2 position, int z)
        {
            base.UpdatePosition(position, z);
            // Recomputes offsets so the parts follow the symbol. This also moves them straight to
            // their home positions, even during a bob.
            SetRobberPartsOffsets();
            foreach (var robberPart in _RobberParts)
            {
                robberPart.Z = z;
            }
        }


        public void Animate()
		{
            CancelAllAnimationActions();
            if (!this._AllowedToAnimate)
            {
                return;
            }
            
            _CurrentSprite.Visible = false;
            // Worked vertical trace: the head goes -6, then +10, then +8, then back home. The sack
            // and arms go -6, -6, +8. The body goes -6, then +8.
            MoveAllRobberParts(new Vector2(0, -6), 0.2f, () => {
                _AnimationActions.Add(AnimationController.AddTranslatableAction(_RobberParts[3], _RobberParts[3].Position, _RobberParts[3].Position + new Vector2(0, -6), 0.15f));
                _AnimationActions.Add(AnimationController.AddTranslatableAction(_RobberParts[0], _RobberParts[0].Position, _RobberParts[0].Position + new Vector2(0, -6), 0.15f));
                _AnimationActions.Add(AnimationController.AddTranslatableAction(_RobberParts[1], _RobberParts[1].Position, _RobberParts[1].Position + new Vector2(0, 10), 0.15f, TAction.AnimType.LINEAR, TAction.AnimType.LINEAR, () =>
                {
                    MoveAllRobberParts(new Vector2(0, 8), 0.2f, () =>
                    {
                        // Passing Animate as the last callback makes the loop. Animate's own
                        // cancel clears the finished handles before it adds new ones.
                        ResetAllRobbertPartsToPositions(0.1f, Animate);
                    });
                }));
            });
		}

        public void StopAnimating()
        {
			// Clearing the flag first means any Animate call reached later stops after cancelling.
			this._AllowedToAnimate = false;
            CancelAllAnimationActions();
            for (int i = 0; i < this._RobberParts.Length; i++)
            {
                // Puts each part back at its home position and hides it, so only the original
                // sprite shows.
                _RobberParts[i].Position = _RobberPartsStartingPos[i];
                _RobberParts[i].Visible = false;
            }
            _CurrentSprite.Visible = true;
        }

        private void CancelAllAnimationActions()
        {
            foreach (var action in _AnimationActions)
            {
                if (action != null)
                {
                    action.Cancel();
                }
            }

            // Replaces the list instead of clearing it.
            this._AnimationActions = new List<TAction>();
        }

        private void ResetAllRobbertPartsToPositions(float time, TAction.OnActionComplete finishAction = null)
        {
            for (int i = 0; i < _RobberParts.Length; i++)
            {
                var robberPart = _RobberParts[i];
                // Only the last part gets finishAction, so the follow-up runs once per step rather
                // than four times. All four moves use the same duration.
                _AnimationActions.Add(
                    AnimationController.AddTranslatableAction(robberPart, robberPart.Position, _RobberPartsStartingPos[i], time, TAction.AnimType.LINEAR,
                        TAction.AnimType.LINEAR, i < _RobberParts.Length - 1 ? null : finishAction));
            }
        }

        private void MoveAllRobberParts(Vector2 direction, float time, TAction.OnActionComplete completeAction = null)
        {
            for (int i = 0; i < _RobberParts.Length; i++)
            {
				var robberPart = _RobberParts[i];
                robberPart.Visible = true;
                _AnimationActions.Add(AnimationController.AddTranslatableAction(robberPart, robberPart.Position, robberPart.Position + direction, time, TAction.AnimType.LINEAR,
                    TAction.AnimType.LINEAR, i < _RobberParts.Length - 1 ? null : completeAction));
            }
        }

		public override Symbol Copy(Reel parentReel = null)
		{
            // Alignment is forced to centre, which the left-edge calculation in
            // SetRobberPartsOffsets depends on.
            var copy = new RobberSymbol((Sprite)GetSprite().Copy(), GetStatsSymbol(), parentReel)
			{
                _Dimmed = _Dimmed,
				_Highlighted = _Highlighted,
				_GraphicColour = _GraphicColour
			};
			copy.SetHorizontalAlignment(Sprite.HorizontalAlignment.Center);
			copy.OnSymbolLandOnReel += reel =>
			{
				RobberSymCount++;
				// Converts the 0-based reelset position to a 1-based reel number.
				var reelsetPositionID = reel.GetReelsetPositionID() + 1;
				// Stays silent only when fewer than 3 robbers have landed, the reel is past 3, and
				// the case is not reel 4 with a count of 2. Example: the first robber on reel 2
				// has count 1 and plays FSTOP[0], while a first robber on reel 5 plays nothing.
				if (RobberSymCount < 3 && reelsetPositionID > 3 && (reelsetPositionID != 4 || RobberSymCount != 2) && (reelsetPositionID != 5 || RobberSymCount != 3)) return;
				AudioManager.PlayAudio(string.Format("{0}", Constants.Sound.FSTOP[RobberSymCount - 1]));
			};
			return copy;
		}

	    public override void Dispose()
	    {
            // Stops the bob loop first, so no pending step re-enters Animate on disposed parts.
            StopAnimating();
            // Parts are disposed after StopAnimating has cancelled their actions, then the array
            // is dropped.
            base.Dispose();
			foreach (var robberPart in _RobberParts)
			{
				robberPart.Dispose();
			}
            _RobberParts = null;
	    }
    }
}
