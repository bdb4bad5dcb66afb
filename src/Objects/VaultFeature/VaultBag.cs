/*
 * Draws a closed vault bag with a hidden open-bag sprite kept in step with it for position, scale
 * and Z, shown by OpenBag and hidden by CloseBag. Turning Animating on pivots both sprites near
 * the left edge and starts a looping squash between scale (1, 1) and (1.1, 0.9), 0.25 seconds per
 * leg. Each finished leg calls ScaleBag again with start and end swapped, until Animating is
 * false; turning it off tweens the scale back to (1, 1) over 0.5 seconds. Each Update places the
 * optional WhitePix sprite at the bag's coin opening.
 */
using System;

using Game.Core.GameClasses.Stats.Data;

using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Layout;
using Kraken.Core.Assets;

using OpenTK;

namespace Game.Core.GameClasses.Objects.VaultFeature
{
	public sealed class VaultBag : Sprite
	{
		public readonly string BagName;
		private bool _BagOpen;
	    private Vector2 _StartScale = Vector2.One;
        private Vector2 _EndScale = new Vector2(1.1f, 0.9f);
        private readonly float _AnimateTime = 0.25f;
		private readonly Sprite _OpenBag;

		private bool _Animating;
		public bool Animating 
		{
			get { return _Animating; }
			set
			{
				_Animating = value;
				if (_Animating)
				{
					// The scale pivot sits 10% across and halfway down on both sprites, so the
					// squash keeps that point fixed.
					_OpenBag.ScaleOriginPercent = new Vector2(0.1f, 0.5f);
					ScaleOriginPercent = new Vector2(0.1f, 0.5f);
					ScaleBag();
				}
				else
				{
					ResetBag();
				}
                
			}
		}
		private TAction _ScaleAction;

		public Sprite WhitePix;

		public override Vector2 Position
		{
			get { return base.Position; }
			set
			{
				base.Position = value;
				// The open bag sits 2 units lower in Y than the closed bag.
				_OpenBag.Position = value + new Vector2(0, 2);
			}
		}

		public override float Scale
		{
			set
			{
				base.Scale = value;
				// The constructor sets Scale before _OpenBag is assigned, so this setter must
				// tolerate a null open bag.
				if (_OpenBag != null)
				{
					_OpenBag.Scale = value;
				}
			}
		}

		public override float ScaleX
		{
			get { return base.ScaleX; }
			set
			{
				base.ScaleX = value;
				_OpenBag.ScaleX = value;
			}
		}

		public override float ScaleY
		{
			get { return base.ScaleY; }
			set
			{
				base.ScaleY = value;
				_OpenBag.ScaleY = value;
			}
		}

        public ProgressiveData.ProgressiveType BagType { get; set; }

		public Vector2 CoinOpeningPosition
		{
			// Moves up-left from the centre by amounts that shrink with scale: at (500, 300) with
			// scale 0.5 this gives (450, 285).
			get { return new Vector2(Position.X - 100.0f*ScaleX, Position.Y - 30.0f*ScaleY); }
		}

		public VaultBag(string name, Texture openBagTexture, Texture closedBagTexture, Vector2 offset, bool visible = true) :
		base(closedBagTexture, offset.X, offset.Y, visible)
		{
			this.UpdateResume();
			BagName = name;
			Z = LayoutOrders.GetZValue("VaultBags");
			Visible = visible;

			HorizontalAlign = HorizontalAlignment.CENTRE;
			VerticalAlign = VerticalAlignment.CENTRE;

			ParentAnchor = Anchor.GetAnchorByName("VaultSceneRoot");

			Scale = 0.4895288f;
			Offset = offset;

			// The open bag copies the closed bag's alignment, scale, anchor and offset but draws
			// with its own Z and starts hidden.
			Sprite magicBag = new Sprite(openBagTexture, offset.X, offset.Y)
			{
				Z = LayoutOrders.GetZValue("VaultBagMask"),
				HorizontalAlign = HorizontalAlign,
				VerticalAlign = VerticalAlign,
				ScaleX = ScaleX,
				ScaleY = ScaleY,
				ParentAnchor = ParentAnchor,
				Visible = false,
				Offset = offset
			};

			_OpenBag = magicBag;
			AddSprite(_OpenBag);
		}

		public void OpenBag()
		{
			_BagOpen = true;
			_OpenBag.Visible = _BagOpen;
		}

		public void CloseBag()
		{
			_BagOpen = false;
			_OpenBag.Visible = _BagOpen;
		}

		public bool Equals(VaultBag other)
		{
			// Two bags are equal exactly when their names match.
			return BagName == other.BagName;
		}

		private void ScaleBag()
		{
			// Returning here ends the loop, because each scaling action's completion callback is
			// this method.
			if (!Animating)
			{
				return;
			}

		    _ScaleAction?.Dispose();

            _ScaleAction = AnimationController.AddScalingAction(
                this,
                _StartScale,
                _EndScale,
                _AnimateTime,
                TAction.AnimType.LinearInOut,
                TAction.AnimType.LinearInOut,
                ScaleBag
                );

            // Swapping makes the next leg run backwards: (1, 1) to (1.1, 0.9), then (1.1, 0.9) to
            // (1, 1), and so on.
            FlipScales();
        }

        private void FlipScales()
        {
            Vector2 temp = _StartScale;
            _StartScale = _EndScale;
            _EndScale = temp;
        }

		private void ResetBag()
		{
			// Tweens from whatever scale the bag has now back to (1, 1) over half a second.
			AnimationController.AddScalingAction(
					this,
					new Vector2(ScaleX, ScaleY),
					new Vector2(1.0f, 1.0f),
					0.5f,
					TAction.AnimType.LinearInOut
				);
		}

		public override void Update(TimeSpan timeSinceLastUpdate)
		{
			base.Update(timeSinceLastUpdate);
			if (WhitePix != null)
			{
				WhitePix.Position = CoinOpeningPosition;
			}
		}

		public override void SetZ(int newZ)
		{
			base.SetZ(newZ);
			// Keeps the open bag on the same Z as the closed bag.
			_OpenBag.SetZ(newZ);
		}

		public override string ToString()
		{
			return BagName;
		}
	}
}
