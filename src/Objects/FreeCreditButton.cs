/*
 * Implements a timed free-credit button for the options menu. A claim is allowed once WaitDuration
 * has passed since the last press, and that press time is persisted as ticks under the game value
 * "FreeCreditTime". Update recomputes the remaining time every frame, refreshing the attached
 * countdown text and enabling input when the wait runs out. BringOnScreen drops the button in with
 * a bounce. Once it lands with credit available, the button is set On and wiggles. Releasing it
 * while On pays 500 credit, spawns coins, stores the new press time and reschedules the platform
 * notification, and Update then returns it to Off after two seconds.
 */
using Kraken.Core.Audio;
using Kraken.Core.Assets;
using Kraken.Core.Events;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.GameLogic;
using Kraken.Core.Graphics;
using Kraken.Core.Input;
using Kraken.Core.Layout;
using Kraken.Core.Platform;
using Kraken.Core.Platform.Analytics;
using OpenTK;
using System;
using System.Collections.Generic;

namespace Game.Core.GameClasses.Objects
{
	public class FreeCreditButton : Button
	{
		/// <summary>
		/// This is the minimum gap between two claims; the remaining time is this value minus the
		/// time elapsed since _TimeOfPress.
		/// </summary>
		public static readonly TimeSpan WaitDuration = TimeSpan.FromHours(4);

		private readonly TextPrinter _FreecreditCounter;

		//Debounce
		private DateTime _TimeOfPress = DateTime.MinValue;

		private bool _Teasing;
		private bool _Landed;
		/// <summary>
		/// This is the rotation currently applied to the sprite while teasing. It is advanced by
		/// _WiggleSpeed per millisecond of frame time and reverses direction beyond _MaxWiggle.
		/// </summary>
		private float _CurrentWiggle;
		private float _WiggleSpeed = 0.001f;
		private float _MaxWiggle = 0.1f;

		/// <summary>
		/// This is set to _KeptOpenFor on a successful press and counted down in Update until the
		/// state goes back to Off.
		/// </summary>
		private TimeSpan _TilCloseCountDown = TimeSpan.Zero;
		private readonly TimeSpan _KeptOpenFor = TimeSpan.FromSeconds(2.0f);
		private static readonly Vector4 _VelocityRange = new Vector4(-30, -100, 30, -30);

		/// <summary>
		/// The "on" texture is used for both the default sprite and the on-to-mouseover sprite.
		/// Each texture path is folderPath followed directly by the file name, with no separator
		/// added.
		/// </summary>
		public FreeCreditButton(string folderPath, string on, string off, Container container = null, string uniqueName = null)
			: base(LayoutOrders.GetZValue("OptionsFreeButton"),
			  new Sprite(TextureManager.GetTexture(string.Format("{0}{1}", folderPath, @on), true)),
			  ontomouseoversprite: new Sprite(TextureManager.GetTexture(string.Format("{0}{1}", folderPath, @on), true)),
			  offtomouseoversprite: new Sprite(TextureManager.GetTexture(string.Format("{0}{1}", folderPath, @off), true)), container: container, uniqueName: uniqueName
		  )
		{
			var handler = PalGateway.ActivePal.GetNotificationHandler();
			// _TimeOfPress still has zero ticks here, so TimeTilFreeCredit loads the stored press
			// time itself before computing the notification delay.
			handler?.CreateNotification("CREDIT", "Free Credit - Cops N Robbers", "Free Credit is now availiable in Cops N Robbers", TimeTilFreeCredit());

			OnRelease += OnButtonReleased;
			State = ButtonState.Off;

			foreach (var sprite in AllButtonSprites)
			{
				if (sprite != null)
				{
					sprite.VerticalAlign = Sprite.VerticalAlignment.Middle;
					sprite.HorizontalAlign = Sprite.HorizontalAlignment.Centre;
				}
			}
			const float newScale = 1;
			ScaleX = newScale;
			ScaleY = newScale;

			var optionsContainer = Container.GetContainerByName("OptionsMenuContainer");
			// This requires a container named "OptionsMenuContainer". The anchor must be set
			// before the counter is built, because the counter copies ParentAnchor.
			ParentAnchor = optionsContainer.BottomLeftAnchor;

			_FreecreditCounter = new TextPrinter(LayoutOrders.GetZValue("OptionsText"), "Graphics/Fonts/OutlinedFont")
			{
				HorizontalAlign = Sprite.HorizontalAlignment.Left,
				VerticalAlign = Sprite.VerticalAlignment.Middle,
				TextAlign = TextPrinter.TextAlignment.Center,
				ParentAnchor = ParentAnchor,
				Text = "Free Credit not available",
				Scale = 0.5f,
				Visible = true,
			};
			AddSprite(_FreecreditCounter);
			var timer = DataManager.GetGameValue("FreeCreditTime");
			// With no stored value the press time becomes tick 0, so the elapsed time far exceeds
			// four hours and credit shows as available at once.
			_TimeOfPress = timer != null ? new DateTime((long)timer) : new DateTime(0);

			// The counter already exists at this point, so the Offset override also positions it.
			Offset = new Vector2(optionsContainer.Width / 3.5f, 0);
			Visible = false;
		}

		/// <summary>
		/// Lazily loads the stored press time if none is held yet. A negative result means credit
		/// is available; a press one hour ago gives three hours remaining.
		/// </summary>
		public TimeSpan TimeTilFreeCredit()
		{
			if (_TimeOfPress.Ticks == 0)
			{
				var timer = DataManager.GetGameValue("FreeCreditTime");
				_TimeOfPress = (timer != null) ? new DateTime((long)timer) : new DateTime(0);
			}
			var time = DateTime.Now - _TimeOfPress;
			var timeTilWait = WaitDuration - time;
			return timeTilWait;

		}
		enum VaultDoorState
		{
			DOOR_SHUT,
			DOOR_OPEN
		}
		private VaultDoorState _VaultDoorState;

		public override Vector2 Offset
		{
			get { return base.Offset; }
			set
			{
				// The null check covers assignments made while _FreecreditCounter is not yet
				// created. After that, the counter follows the button at a fixed (130, -75)
				// displacement.
				base.Offset = value;
				if (_FreecreditCounter != null)
					_FreecreditCounter.Offset = value + new Vector2(130, -75);
			}
		}

		public FreeCreditButton(ParsedPackage package)
			: base(package)
		{
			_FreecreditCounter = new TextPrinter(LayoutOrders.GetZValue("OptionsText"), "Graphics/Fonts/OutlinedFont") { ParentAnchor = ParentAnchor, Text = "Free Credit not available", Scale = 0.5f };
			AddSprite(_FreecreditCounter);
		}

		private void OnButtonReleased(Button butt)
		{
			// Only the On state pays out. Switching to Pressed straight away stops further
			// releases from paying again.
			if (State != ButtonState.On) return;
			State = ButtonState.Pressed;

			AudioManager.PlayAudio("CorBlimey");
			AudioManager.PlayAudio("CoinIn");
			InputEnabled = false;

			_CurrentWiggle = 0;
			_Teasing = false;

			// Give credit
			PalGateway.ActivePal.StartGame();
			PalGateway.ActivePal.NormalBankWin(500, true);
			PalGateway.ActivePal.EndGame();

			Cashbox.CreateCoins(500, Position + new Vector2(0, 50), new Vector2(100, 0), _VelocityRange);

			AnalyticsManager.LogEvent("FreeCredit",
			new List<Tuple<string, string>>{
				new Tuple<string, string>("Type", "Interval")
			});

			// Record debounce
			_TimeOfPress = DateTime.Now;
			// Persisting the ticks keeps the four-hour wait across restarts. The constructor and
			// TimeTilFreeCredit read the value back.
			DataManager.SetGameValue("FreeCreditTime", _TimeOfPress.Ticks);

			_TilCloseCountDown = _KeptOpenFor;
			CurrentSprite.Rotation = 0;
			// The pending notification is cancelled and then recreated, so it now fires
			// WaitDuration from this press.
			PalGateway.ActivePal.GetNotificationHandler()?.CancelNotification("CREDIT", "Free Credit - Cops N Robbers", "Free Credit is now availiable in Cops N Robbers");
			PalGateway.ActivePal.GetNotificationHandler()?.CreateNotification("CREDIT", "Free Credit - Cops N Robbers", "Free Credit is now availiable in Cops N Robbers", TimeTilFreeCredit());
		}

		public override void Update(TimeSpan timeSinceLastUpdate)
		{
			base.Update(timeSinceLastUpdate);

			var time = DateTime.Now - _TimeOfPress;
			var timeTilWait = WaitDuration - time;

			// Once the wait has run out, the landed button is forced On every frame. A press
			// resets _TimeOfPress, so this branch then stops running and does not undo the Pressed
			// state.
			if (timeTilWait.TotalSeconds < 0)
			{

				_FreecreditCounter.Text = "Press for free credit!";

				InputEnabled = true;

				if (_Landed)
				{
					State = ButtonState.On;
					_Teasing = true;
				}
			}
			else
			{

				InputEnabled = false;
				// The colons are escaped because TimeSpan custom formats treat an unescaped ':' as
				// invalid.
				_FreecreditCounter.Text = string.Format("Next free credit in {0:hh\\:mm\\:ss}", timeTilWait);
			}

			if (State == ButtonState.Pressed)
			{
				_TilCloseCountDown -= timeSinceLastUpdate;
				if (_TilCloseCountDown <= TimeSpan.Zero)
				{
					State = ButtonState.Off;
					CurrentSprite.Rotation = 0;
				}
			}

			// The wiggle runs only while teasing, and only if the button has landed or is On.
			if (!_Teasing || (!_Landed && State != ButtonState.On))
			{
				return;
			}

			// This uses the Milliseconds component rather than TotalMilliseconds. A 16 ms frame
			// adds 0.016, so about seven frames reach 0.1. The value can overshoot slightly before
			// the direction flips.
			_CurrentWiggle += _WiggleSpeed * timeSinceLastUpdate.Milliseconds;

			if ((_CurrentWiggle > 0 && _CurrentWiggle > _MaxWiggle) ||
				(_CurrentWiggle < 0 && _CurrentWiggle < -_MaxWiggle))
			{
				_WiggleSpeed *= -1;
			}


			CurrentSprite.Rotation = _CurrentWiggle;
		}

		public void BringOnScreen()
		{
			_Teasing = false;
			_Landed = false;
			// The animation targets the instance held by Game.OptionsScene.FreeCreditButton and
			// starts 1000 units below its resting offset on Y.
			var startPosition = Game.OptionsScene.FreeCreditButton.Offset - new Vector2(0, 1000);
			var endPosition = Game.OptionsScene.FreeCreditButton.Offset;

			var time = DateTime.Now - _TimeOfPress;
			var timeTilWait = WaitDuration - time;

			if (timeTilWait.TotalSeconds < 0)
			{
				// Four decreasingly loud "SafeStop" sounds play over the bounce, but only when
				// credit is already available.
				new TimedCallback(TimeSpan.FromSeconds(0.5), () => AudioManager.PlayAudio("SafeStop", -1, 0.2f));
				new TimedCallback(TimeSpan.FromSeconds(0.9), () => AudioManager.PlayAudio("SafeStop", -1, 0.15f));
				new TimedCallback(TimeSpan.FromSeconds(1.15), () => AudioManager.PlayAudio("SafeStop", -1, 0.10f));
				new TimedCallback(TimeSpan.FromSeconds(1.2), () => AudioManager.PlayAudio("SafeStop", -1, 0.05f));
			}

			AnimationController.AddBouncingOffsetAction(
				   Game.OptionsScene.FreeCreditButton,
				   8,
				   0.5f,
				   startPosition,
				   endPosition,
				   TAction.EndBehaviour.Reset, () =>
				   {
					   _FreecreditCounter.Visible = true;
					   _CurrentWiggle = 0;
					   // Forcing the speed positive makes every landing start the wiggle in the
					   // same direction.
					   _WiggleSpeed = Math.Abs(_WiggleSpeed);
					   _Teasing = State == ButtonState.On;
					   _Landed = true;
				   });

			Visible = true;
			// The counter stays hidden during the bounce and is shown by the landing callback.
			_FreecreditCounter.Visible = false;
		}
	}
}
