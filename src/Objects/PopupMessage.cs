/*
 * Builds a message popup from a background sprite, centred text and two small running character
 * animations, all placed relative to the background. The Position, Alpha and Visible setters pass
 * their values on to the parts, so they move, fade and animate together, and the hit-test
 * rectangle follows the background. Callers queue actions with AddOnReleaseAction, which registers
 * the popup with the input manager on first use. A mouse release runs and clears the queued
 * actions, and Dispose unregisters the popup.
 */
using Kraken.Core;
using Kraken.Core.Assets;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.GameLogic;
using Kraken.Core.Interfaces;
using Kraken.Core.Layout;
using Kraken.Core.Input;
using OpenTK;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Game.Core.GameClasses.Objects
{
	public class PopupMessage : GameObject, IAlphable, Kraken.Core.Interfaces.IDisposable, System.IDisposable, IInputListener, INameable
	{
		private Sprite _PopupBackground;
		private TextPrinter _PopupMessageTextPrinter;
		private AnimSprite _SmallCop;
		private AnimSprite _SmallRobber;
		private const int BOXWIDTH = 879;

		private bool _ListeningForInput;
		private Rect _Bounds;
		private readonly List<Action> _OnReleaseActions = new List<Action>();

		static readonly Vector2 _EndPosition = new Vector2(529, 710);
		static readonly Vector2 _StartPosition = new Vector2(-BOXWIDTH, 710);

		internal PopupMessage(string message)
			: base(true)
		{
			 // The clipper limits all parts to a 1920x1080 area, so any portion outside it is not
			 // drawn.
			 _PopupBackground = new Sprite(LayoutOrders.GetZValue("AchievementPopupBg"), TextureManager.GetTexture("Graphics/OptionsMenu/PopupMenu/Popup_Item_on.png"))
			{
				Position = _EndPosition,
				ClipperState = true,
				ClipperBounds = new Vector4(0, 0, 1920, 1080),
				Visible = true
			};
			AddSprite(_PopupBackground);
			// This rectangle is used by PerformHitTest and must be rebuilt whenever the background
			// moves, as the Position setter does.
			_Bounds = new Rect(_PopupBackground.Position, _PopupBackground.Size);
			_PopupMessageTextPrinter = new TextPrinter(LayoutOrders.GetZValue("AchievementPopupText"), "Graphics/Fonts/OutlinedFont")
			{
				HorizontalAlign = Sprite.HorizontalAlignment.Centre,
				VerticalAlign = Sprite.VerticalAlignment.Centre,
				Scale = 0.8f,
				Text = message,
				Visible = true,
				TextAlign = TextPrinter.TextAlignment.Center,
				Position = _PopupBackground.GetCenterPosition() - new Vector2(0, 5),
				ClipperState = true,
				ClipperBounds = new Vector4(0, 0, 1920, 1080),
				Colour = new Colour(1f, 1f, 1f, 1f),
				};
			AddSprite(_PopupMessageTextPrinter);
			_SmallRobber = new AnimSprite("Graphics/GameWide/Robber/Run", 9, "ROBBER_RUN_RIGHT_{0:00}")
			{
				Z = LayoutOrders.GetZValue("AchievementPopupAnimations"),
				Fps = 24,
				Colour = Colour.Black,
				Scale = 0.65f,
				Visible = true,
				Position = _PopupBackground.Position + new Vector2(_PopupBackground.Size.X - 130, 10),
				Playing = true
			};
			AddSprite(_SmallRobber);
			_SmallCop = new AnimSprite("Graphics/GameWide/Copper/Run", 8, "COPPER_RUN_RIGHT_{0:00}")
			{
				Z = LayoutOrders.GetZValue("AchievementPopupAnimations"),
				Fps = 24,
				Colour = Colour.Black,
				Scale = 0.6f,
				Visible = true,
				Position = _PopupBackground.Position + new Vector2(40, 4),
				Playing = true
			};
			AddSprite(_SmallCop);

			// Going through the Visible override also stops both animations until the popup is
			// shown.
			Visible = false;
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
				_SmallCop.Playing = value;
				_SmallRobber.Playing = value;
			}
		}

		/// <summary>
		/// The part offsets here must match those used in the constructor, or the parts would shift
		/// after the first move.
		/// </summary>
		public override Vector2 Position
		{
			get { return _PopupBackground.Position; }
			set
			{
				_PopupBackground.Position = value;
				_PopupMessageTextPrinter.Position = _PopupBackground.GetCenterPosition() - new Vector2(0, 5);
				_SmallRobber.Position = _PopupBackground.Position + new Vector2(_PopupBackground.Size.X - 130, 10);
				_SmallCop.Position = _PopupBackground.Position + new Vector2(40, 4);
				_Bounds = new Rect(_PopupBackground.Position, _PopupBackground.Size);
			}
		}

		public void ChangeText(string newString)
		{
			_PopupMessageTextPrinter.Text = newString;
		}

		/// <summary>
		/// The argument is applied directly, so passing true shows both runner sprites and false
		/// hides them.
		/// </summary>
		public void HideSilhouettes(bool visible)
		{
			_SmallCop.Visible = visible;
			_SmallRobber.Visible = visible;
		}

		public override void Update(TimeSpan timeSinceLastUpdate)
		{}

		public float Alpha 
		{
			// Only the background's alpha is reported; the setter writes the same value to every
			// part.
			get { return _PopupBackground.Alpha; }
			set { _PopupBackground.Alpha = value;
				_SmallCop.Alpha = value;
				_SmallRobber.Alpha = value;
				_PopupMessageTextPrinter.Alpha = value;}
		}

		public List<Action> OnReleaseActions
		{
			// A copy is returned, so changes made by callers do not affect the queued actions.
			get { return _OnReleaseActions.ToList(); }
		}

		public void AddOnReleaseAction(Action onReleaseAction)
		{
			// The popup registers with the input manager only on the first queued action; later
			// calls just append.
			if(!_ListeningForInput)
			{
				InputManager.RegisterInputListener(this);
			}
			_ListeningForInput = true;

			_OnReleaseActions.Add(onReleaseAction);
		}

		public bool OnMousePress(int id, Vector2 position, out bool shouldConfume)
		{
			// Every press is accepted and consumed.
			shouldConfume = true;
			return true;
		}

		public void CancelPress()
		{
		}

		public bool OnMouseMove(int id, Vector2 position)
		{
			return true;
		}

		public void OnMouseRelease(int id, Vector2 position)
		{
			foreach (var action in _OnReleaseActions)
			{
				if (action != null)
				{
					action();
				}
			}
			// Clearing after the run means each queued action fires at most once. The listener
			// stays registered for actions added later.
			_OnReleaseActions.Clear();
		}

		public bool PerformHitTest(Vector2 position)
		{
			return _Bounds.Contains(position);
		}

		public bool InputEnabled
		{
			get; set;
		}

		public int TouchPriority
		{
			get; set;
		}

		public override void Dispose()
		{
			// Unregistering happens only if AddOnReleaseAction registered the popup.
			if (_ListeningForInput)
			{
				InputManager.UnRegisterInputListener(this);
			}

			base.Dispose();
		}
	
	}
}
