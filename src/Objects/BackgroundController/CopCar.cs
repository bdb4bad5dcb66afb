/*
 * Draws a police car that crosses the background once with flashing siren lights and a pulsing
 * headlight, then disposes itself. The Offset, Visible and Z overrides pass each change on to the
 * child light sprites, so moving, hiding or layering the body carries the lights with it. The
 * constructor builds those sprites and their looping alpha animations before it sets these
 * properties. Move picks a side, places the car off screen there and animates it across, with
 * Dispose as the completion callback. Dispose cancels the light animations before the base
 * teardown.
 */
using System;
using System.Collections.Generic;
using Game.Core.GameClasses.Objects.BackgroundController;
using Kraken.Core.Assets;
using Kraken.Core.Events;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Input;
using Kraken.Core.Interfaces;
using Kraken.Core.Layout;
using OpenTK;

namespace Game.Core.GameClasses.Objects.BackgroundController
{
	public class CopCar : BackgroundVehicle
	{
		/// <summary>
		/// The constructor draws one of these layer names at random to set the car's Z.
		/// </summary>
		protected string[] _VehicleZOrders = new string[4] { "VehicleLayerA", "VehicleLayerB", "VehicleLayerC", "VehicleLayerD" };

		private Sprite _HeadLight;

		private readonly List<Sprite> _SirenLights = new List<Sprite>();

		/// <summary>
		/// Looping animations started in the constructor. Only Dispose stops them.
		/// </summary>
		private readonly List<TAction> _LightActions = new List<TAction>();

		/// <summary>
		/// Direction of the last Move. It decides which side of the body the headlight is placed
		/// on.
		/// </summary>
		private bool _Left;

		public override Vector2 Offset
		{
			get
			{
				return base.Offset;
			}
			set
			{
				base.Offset = value;
				foreach (Sprite sirenLight in _SirenLights)
				{
					// Both siren lights share one spot, 3 units left of and 15 up from the body
					// offset.
					sirenLight.Offset = value + new Vector2(-3f, -15f);
				}
				if (_HeadLight != null)
				{
					// The headlight sits 33 units to the side of the body's offset: to the right
					// when Move sends the car left (_Left), otherwise to the left.
					_HeadLight.Offset = value + (_Left ? new Vector2(33f, 0f) : new Vector2(-33f, 0f));
				}
			}
		}

		public override bool Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
				base.Visible = value;
				foreach (Sprite sirenLight in _SirenLights)
				{
					sirenLight.Visible = value;
				}
				if (_HeadLight != null)
				{
					_HeadLight.Visible = value;
				}
			}
		}

		public override int Z
		{
			get
			{
				return base.Z;
			}
			set
			{
				foreach (Sprite sirenLight in _SirenLights)
				{
					sirenLight.Z = value;
				}
				if (_HeadLight != null)
				{
					_HeadLight.Z = value;
				}
				base.Z = value;
			}
		}

		public CopCar()
			: base(TextureManager.GetTexture("Graphics/GameWide/Reelscreen/Background/Vehicles/COP_CAR.png"))
		{
			base.ParentAnchor = Game.BackgroundTopContainer.TopLeftAnchor;
			// Free-spins mode selects the _FS body texture. UpdateTextures makes the same swap
			// later, and it changes only the body, not the lights.
			string text = (BackgroundController.IN_FREESPINS ? "_FS" : "");
			base.Texture = TextureManager.GetTexture($"Graphics/GameWide/Reelscreen/Background/Vehicles/COP_CAR{text}.png");
			base.VerticalAlign = Sprite.VerticalAlignment.BOTTOM;
			base.HorizontalAlign = Sprite.HorizontalAlignment.LEFT;
			_SirenLights = new List<Sprite>
			{
				new Sprite(TextureManager.GetTexture("Graphics/GameWide/Reelscreen/Background/Vehicles/BLUE_LIGHT.png"), 0f, 0f, registerSprite: true)
				{
					ParentAnchor = Game.BackgroundTopContainer.TopLeftAnchor,
					VerticalAlign = Sprite.VerticalAlignment.BOTTOM,
					HorizontalAlign = Sprite.HorizontalAlignment.LEFT,
					Visible = true,
					Alpha = 0f
				},
				new Sprite(TextureManager.GetTexture("Graphics/GameWide/Reelscreen/Background/Vehicles/RED_LIGHT.png"), 0f, 0f, registerSprite: true)
				{
					ParentAnchor = Game.BackgroundTopContainer.TopLeftAnchor,
					VerticalAlign = Sprite.VerticalAlignment.BOTTOM,
					HorizontalAlign = Sprite.HorizontalAlignment.LEFT,
					Visible = true,
					Alpha = 0f
				}
			};
			foreach (Sprite sirenLight in _SirenLights)
			{
				AddSprite(sirenLight);
			}
			// The blue light fades from 1 to 0 while the red fades from 0 to 1, both over 0.5 s
			// and reversing each loop, so the two alternate.
			_LightActions.Add(AnimationController.AddAlphaAction(_SirenLights[0], 1f, 0f, 0.5f, TAction.AnimType.LINEAR, null, TAction.EndBehaviour.REVERSE_LOOP));
			_LightActions.Add(AnimationController.AddAlphaAction(_SirenLights[1], 0f, 1f, 0.5f, TAction.AnimType.LINEAR, null, TAction.EndBehaviour.REVERSE_LOOP));
			_HeadLight = new Sprite(TextureManager.GetTexture("Graphics/GameWide/Reelscreen/Background/Vehicles/WHITE_LIGHT.png"), 0f, 0f, registerSprite: true)
			{
				ParentAnchor = Game.BackgroundTopContainer.TopLeftAnchor,
				VerticalAlign = Sprite.VerticalAlignment.BOTTOM,
				HorizontalAlign = Sprite.HorizontalAlignment.LEFT,
				Alpha = 0f,
				Visible = true
			};
			AddSprite(_HeadLight);
			// The headlight pulses from invisible to full over 0.8 s and back again.
			_LightActions.Add(AnimationController.AddAlphaAction(_HeadLight, 0f, 1f, 0.8f, TAction.AnimType.LINEAR, null, TAction.EndBehaviour.REVERSE_LOOP));
			// Assigned after all lights exist so the overrides place them too. The car starts one
			// body width left of the anchor at height 158 until Move repositions it.
			Offset = new Vector2(0f - Width, 158f);
			Z = LayoutOrders.GetZValue(Game.Random.GetFromCollection(_VehicleZOrders));
			Visible = true;
		}

		/// <summary>
		/// Drives across the background: from the right edge to the left when left is true, otherwise
		/// from the left edge to the right, taking time seconds, then removes itself.
		/// </summary>
		public void Move(bool left, float time)
		{
			// Set before Offset is assigned so the headlight lands on the correct side for this
			// trip.
			_Left = left;
			Vector2 offLeft = new Vector2(0f - Width, Offset.Y);
			// With a 1280-wide window and a 100-wide car, Move(true, t) runs from x = 1280 to x =
			// -100 and Move(false, t) runs the reverse, keeping the current Y.
			Vector2 offRight = new Vector2(GraphicsManager.GetWindow(0).GetWidth(), Offset.Y);
			Offset = left ? offRight : offLeft;
			Visible = true;
			AnimationController.AddTranslatableOffsetAction(this, Offset, left ? offLeft : offRight, time, TAction.AnimType.LINEAR, TAction.AnimType.LINEAR, Dispose);
		}

		protected override void UpdateTextures(bool freespins)
		{
			string arg = (freespins ? "_FS" : "");
			base.Texture = TextureManager.GetTexture($"Graphics/GameWide/Reelscreen/Background/Vehicles/COP_CAR{arg}.png");
		}

		public override void Dispose()
		{
			// Cancels the endless light loops before the base teardown. The null check skips any
			// AddAlphaAction result that is null.
			foreach (TAction lightAction in _LightActions)
			{
				lightAction?.Cancel();
			}
			base.Dispose();
		}

		/// <summary>
		/// Empty override that does not call base.Update. All motion comes from animation actions.
		/// </summary>
		public override void Update(TimeSpan timeSinceLastUpdate)
		{
		}
	}
}
