/*
 * Draws a helicopter with a spinning rotor, a turning tail blade and a sweeping searchlight; it
 * flies once across the background and then disposes itself. The Visible, Z, Offset and Rotation
 * overrides forward each change to the three child sprites, which sit at fixed offsets from the
 * body. The CurrentState setter drives teardown: assigning DIE calls KillHelicopter, which cancels
 * the looping actions in _HelicopterActions and disposes the helicopter. Move starts the flight
 * and sets DIE when it ends. DestroyHelicopter cuts the flight short with a spinning or flipping
 * fall before the same teardown.
 */
using System;
using System.Collections.Generic;
using Game.Core.GameClasses.Objects.BackgroundController;
using Kraken.Core.Assets;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.Events.Defined;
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
	public class Helicopter : BackgroundVehicle
	{
		protected enum HeliCopterState
		{
			IDLE,
			MOVING,
			DIE
		}

		/// <summary>
		/// Backing field. Assign through CurrentState so that DIE triggers cleanup.
		/// </summary>
		private HeliCopterState _CurrentState;

		protected AnimSprite _TopBladeAnimation;

		/// <summary>
		/// Looping actions that KillHelicopter cancels. The move action is held separately in
		/// _HelicopterMoveAction and is not in this list.
		/// </summary>
		protected List<TAction> _HelicopterActions = new List<TAction>();

		protected Sprite _TailBlade;

		protected TAction _RotateTailBlade;

		protected Sprite _SpotLight;

		protected TAction _RotateSpotLight;

		protected TAction _HelicopterMoveAction;

		/// <summary>
		/// Last rotation assigned. The getter returns this value instead of reading base.Rotation.
		/// </summary>
		private float _Rotation;

		protected HeliCopterState CurrentState
		{
			get
			{
				return _CurrentState;
			}
			set
			{
				_CurrentState = value;
				// Only DIE has a side effect. IDLE and MOVING are just recorded.
				if (_CurrentState == HeliCopterState.DIE)
				{
					KillHelicopter();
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
				if (_TopBladeAnimation != null)
				{
					_TopBladeAnimation.Visible = value;
				}
				if (_TailBlade != null)
				{
					_TailBlade.Visible = value;
				}
				if (_SpotLight != null)
				{
					_SpotLight.Visible = value;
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
				if (_TopBladeAnimation != null)
				{
					_TopBladeAnimation.Z = value;
				}
				if (_TailBlade != null)
				{
					_TailBlade.Z = value;
				}
				if (_SpotLight != null)
				{
					_SpotLight.Z = value;
				}
				base.Z = value;
			}
		}

		public override Vector2 Offset
		{
			get
			{
				return base.Offset;
			}
			set
			{
				base.Offset = value;
				if (_TopBladeAnimation != null)
				{
					// Child positions relative to the body: rotor at (20, -14), tail blade at
					// (-48, -30) and searchlight at (35.5, 32).
					_TopBladeAnimation.Offset = value + new Vector2(20f, -14f);
				}
				if (_TailBlade != null)
				{
					_TailBlade.Offset = value + new Vector2(-48f, -30f);
				}
				if (_SpotLight != null)
				{
					_SpotLight.Offset = value + new Vector2(35.5f, 32f);
				}
			}
		}

		public override float Rotation
		{
			get
			{
				return _Rotation;
			}
			set
			{
				_Rotation = value;
				base.Rotation = value;
				if (_TopBladeAnimation != null)
				{
					_TopBladeAnimation.Rotation = value;
				}
				if (_TailBlade != null)
				{
					_TailBlade.Rotation = value;
				}
				if (_SpotLight != null)
				{
					_SpotLight.Rotation = value;
				}
			}
		}

		public Helicopter()
			: base(TextureManager.GetTexture("Graphics/GameWide/Reelscreen/Background/Vehicles/Helicopter/HELICOPTOR.png"))
		{
			base.ParentAnchor = Game.BackgroundTopContainer.TopLeftAnchor;
			string text = (BackgroundController.IN_FREESPINS ? "_FS" : "");
			base.Texture = TextureManager.GetTexture($"Graphics/GameWide/Reelscreen/Background/Vehicles/Helicopter{text}/HELICOPTOR.png");
			base.VerticalAlign = Sprite.VerticalAlignment.BOTTOM;
			base.HorizontalAlign = Sprite.HorizontalAlignment.LEFT;
			// Rotor animation built from 4 frames whose names are HELICOPTOR_ROTORS_TOP_ followed
			// by a zero-padded three-digit index, played at 24 fps.
			_TopBladeAnimation = new AnimSprite($"Graphics/GameWide/Reelscreen/Background/Vehicles/Helicopter{text}/BladeAnimation", 4, "HELICOPTOR_ROTORS_TOP_{0:000}", 1)
			{
				ParentAnchor = Game.BackgroundTopContainer.TopLeftAnchor,
				Fps = 24.0,
				Playing = true,
				Visible = true,
				VerticalAlign = Sprite.VerticalAlignment.BOTTOM,
				HorizontalAlign = Sprite.HorizontalAlignment.LEFT,
				Z = base.Z
			};
			AddSprite(_TopBladeAnimation);
			_TailBlade = new Sprite(TextureManager.GetTexture($"Graphics/GameWide/Reelscreen/Background/Vehicles/Helicopter{text}/HELICOPTOR_ROTORS_BACK.png"))
			{
				ParentAnchor = Game.BackgroundTopContainer.TopLeftAnchor,
				RotationOrigin = new Vector2(13f, 13f),
				Z = base.Z
			};
			AddSprite(_TailBlade);
			// The tail blade turns half a turn (0 to pi) around (13, 13) every 0.23 s, restarting
			// each loop.
			_RotateTailBlade = AnimationController.AddRotatingAction(_TailBlade, 0f, (float)Math.PI, 0.23f, TAction.AnimType.LINEAR, null, TAction.EndBehaviour.LOOP);
			_HelicopterActions.Add(_RotateTailBlade);
			_SpotLight = new Sprite(TextureManager.GetTexture("Graphics/GameWide/Reelscreen/Background/Vehicles/HELPICOPTOR_SEARCHLIGHT.png"))
			{
				ParentAnchor = Game.BackgroundTopContainer.TopLeftAnchor,
				RotationOrigin = new Vector2(0f, 0f),
				Z = base.Z
			};
			AddSprite(_SpotLight);
			// The searchlight sweeps between 0 and 0.5 radians over 1.8 s, reversing direction
			// each time. Its texture has no free-spins variant.
			_RotateSpotLight = AnimationController.AddRotatingAction(_SpotLight, 0f, 0.5f, 1.8f, TAction.AnimType.LINEAR, null, TAction.EndBehaviour.REVERSE_LOOP);
			_HelicopterActions.Add(_RotateSpotLight);
			// Initial position until Move sets the real starting point.
			Offset = new Vector2(500f, 0f);
			Z = LayoutOrders.GetZValue("HelicopterLayer");
		}

		public void Move(float startingY)
		{
			CurrentState = HeliCopterState.MOVING;
			Visible = true;
			// Starts two body widths left of the anchor at startingY. The path covers the window
			// width plus ten body widths in 5 s: with a 1280-wide window and a 100-wide body it
			// runs from x = -200 to x = 2080.
			Vector2 vector = (Offset = new Vector2(0f - Width * 2f, startingY));
			Vector2 a = new Vector2(GraphicsManager.GetWindow(0).GetWidth() + Width * 10f, 0f);
			_HelicopterMoveAction = AnimationController.AddTranslatableOffsetAction(this, vector, vector + a, 5f, TAction.AnimType.LINEAR, TAction.AnimType.LINEAR, delegate
			{
				// Reaching the end sets DIE, which cancels the loops and disposes the helicopter.
				CurrentState = HeliCopterState.DIE;
			});
		}

		public override void Update(TimeSpan timeSinceLastUpdate)
		{
			base.Update(timeSinceLastUpdate);
		}

		protected void KillHelicopter()
		{
			foreach (TAction helicopterAction in _HelicopterActions)
			{
				helicopterAction?.Cancel();
			}
			Dispose();
		}

		protected void DestroyHelicopter(Button butt)
		{
			// Stops the flight so that only the fall animation moves the helicopter. The Z change
			// then draws it on the Particles layer.
			_HelicopterMoveAction?.Cancel();
			Z = LayoutOrders.GetZValue("Particles");
			// Uses Game.Random.Next(10). Values above 5 spin a full turn every 0.6 s; otherwise
			// the helicopter flips horizontally by scaling X between 1 and -1 and back.
			TAction heliAction = ((Game.Random.Next(10) > 5) ? AnimationController.AddRotatingAction(this, 0f, (float)Math.PI * 2f, 0.6f, TAction.AnimType.LINEAR, null, TAction.EndBehaviour.LOOP) : AnimationController.AddScalingAction(this, Vector2.One, new Vector2(-1f, 1f), 0.6f, TAction.AnimType.LINEAR, TAction.AnimType.LINEAR, null, TAction.EndBehaviour.REVERSE_LOOP));
			// Falls from its current spot to a random x within the window width, at the window
			// height, over 5 s. It then cancels the spin or flip, which is not in
			// _HelicopterActions, and tears down.
			AnimationController.AddTranslatableOffsetAction(this, base.Offset, new Vector2(Game.Random.Next((int)GraphicsManager.GetWindow(0).GetWidth()), GraphicsManager.GetWindow(0).GetHeight()), 5f, TAction.AnimType.LINEAR, TAction.AnimType.LINEAR, delegate
			{
				heliAction?.Cancel();
				KillHelicopter();
			});
		}

		protected override void UpdateTextures(bool freespins)
		{
			string arg = (freespins ? "_FS" : "");
			base.Texture = TextureManager.GetTexture($"Graphics/GameWide/Reelscreen/Background/Vehicles/Helicopter{arg}/HELICOPTOR.png");
			// Swaps the body, rotor frames and tail blade. The searchlight keeps its single
			// texture.
			_TopBladeAnimation.SetTexturePack($"Graphics/GameWide/Reelscreen/Background/Vehicles/Helicopter{arg}/BladeAnimation", 4, "HELICOPTOR_ROTORS_TOP_{0:000}", 1);
			_TailBlade.Texture = TextureManager.GetTexture($"Graphics/GameWide/Reelscreen/Background/Vehicles/Helicopter{arg}/HELICOPTOR_ROTORS_BACK.png");
		}
	}
}
