// Stand-in for the Kraken engine's input (not available here); only what src/ calls.
// Touches are handed to one listener at a time: press, then release, as a finger would. A touch
// also raises Defined.Input.MousePressed / MouseReleased with the point as new object[] { x, y }.
using System;
using System.Collections.Generic;
using System.Linq;
using Kraken.Core.Assets;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.GameLogic;
using Kraken.Core.Interfaces;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Layout;
using Kraken.Core.Platform;
using OpenTK;

namespace Kraken.Core.Input
{
    public interface IInputListener
    {
        bool OnMousePress(int id, Vector2 position, out bool shouldConfume);
        void OnMouseRelease(int id, Vector2 position);
        bool InputEnabled { get; set; }
    }

    public static class Keyboard
    {
        public enum Key { F2, F3, F6, F7 }
    }

    public static class InputManager
    {
        private static readonly List<IInputListener> _Listeners = new List<IInputListener>();

        public static void RegisterInputListener(IInputListener listener)
        {
            if (!_Listeners.Contains(listener))
            {
                _Listeners.Add(listener);
            }
        }

        public static void UnRegisterInputListener(IInputListener listener)
        {
            _Listeners.Remove(listener);
        }

        /// <summary>
        /// What a finger can touch now, in the order the objects were made: every seen,
        /// input-enabled button, and every seen, input-enabled listener that registered itself.
        /// </summary>
        public static List<GameObject> GetTouchTargets()
        {
            return Runtime.Objects.Where(o => o is IInputListener listener && listener.InputEnabled && o.IsSeen()
                    && (o is Button || _Listeners.Contains(listener))).ToList();
        }

        public static void Press(GameObject target)
        {
            var point = TouchPoint(target);
            EventsService.TriggerEvent(Kraken.Core.Events.Defined.Input.MousePressed, new object[] { point.X, point.Y });
            ((IInputListener)target).OnMousePress(0, point, out _);
        }

        public static void Release(GameObject target)
        {
            var point = TouchPoint(target);
            EventsService.TriggerEvent(Kraken.Core.Events.Defined.Input.MouseReleased, new object[] { point.X, point.Y });
            ((IInputListener)target).OnMouseRelease(0, point);
        }

        private static Vector2 TouchPoint(GameObject target)
        {
            if (target is Button button)
            {
                return button.Position + new Vector2(button.HitBoxWidth / 2, button.HitBoxHeight / 2);
            }
            return target.Position;
        }
    }

    public class Button : GameObject, IInputListener, IAlphable
    {
        public enum ButtonState
        {
            Normal, NORMAL = Normal, IdleNormal = Normal, Up = Normal, STANDARD = Normal, Idle = Normal, OVER = Normal,
            Pressed, PRESSED = Pressed, PRESSING = Pressed, Down = Pressed, DOWN = Pressed,
            Disabled, DISABLED = Disabled, IdlePressing = Disabled, Inactive = Disabled, UpInactive = Disabled,
            Unavailable = Disabled, Locked = Disabled, LockedActivated = Disabled,
            Off,
            On
        }

        private readonly Sprite[] _Sprites;

        public event Action<Button> OnPress;
        public event Action<Button> OnRelease;

        public Button(int z, Sprite litsprite, Sprite ontomouseoversprite = null, Sprite offtomouseoversprite = null,
            Sprite unlitsprite = null, Sprite pressedsprite = null, Container container = null, string uniqueName = null)
        {
            _Sprites = new[] { litsprite, ontomouseoversprite, offtomouseoversprite, unlitsprite, pressedsprite };
            foreach (var sprite in _Sprites.Where(s => s != null))
            {
                AddSprite(sprite);
                sprite.SetVisibleField(true);
            }
            base.Z = z;
            if (container != null)
            {
                base.Offset = container.Position;
            }
            if (uniqueName != null)
            {
                Name = uniqueName;
            }
            InputEnabled = true;
        }

        public Button(ParsedPackage package) : this(0, new Sprite(TextureManager.GetTexture(package?.Name)), uniqueName: package?.Name) { }

        public ButtonState State { get; set; }

        public float Alpha { get; set; } = 1f;

        /// <summary>Shown as usable: normal or switched on.</summary>
        public bool Lit => State == ButtonState.Normal || State == ButtonState.On;

        public bool Pressed { get; private set; }

        public bool InputEnabled { get; set; }

        public TimeSpan FlashInterval { get; set; }

        public Sprite[] AllButtonSprites => _Sprites;

        public Sprite CurrentSprite => _Sprites.FirstOrDefault(s => s != null);

        public Sprite GetSprite() => CurrentSprite;

        public float HitBoxWidth => (CurrentSprite?.Width ?? 0) * Math.Abs(ScaleX);

        public float HitBoxHeight => (CurrentSprite?.Height ?? 0) * Math.Abs(ScaleY);

        public override Vector2 Offset
        {
            get { return base.Offset; }
            set
            {
                base.Offset = value;
                foreach (var sprite in _Sprites.Where(s => s != null))
                {
                    sprite.Position = Position;
                }
            }
        }

        public void SetScaleOrigin()
        {
            foreach (var sprite in _Sprites.Where(s => s != null))
            {
                sprite.ScaleOriginPercent = new Vector2(0.5f, 0.5f);
            }
        }

        public bool OnMousePress(int id, Vector2 position, out bool shouldConfume)
        {
            shouldConfume = true;
            Pressed = true;
            OnPress?.Invoke(this);
            return true;
        }

        public void OnMouseRelease(int id, Vector2 position)
        {
            if (!Pressed)
            {
                return;
            }
            Pressed = false;
            OnRelease?.Invoke(this);
        }
    }

    public class TextButton : Button
    {
        private readonly TextPrinter _Printer;

        public TextButton(int z, string fontAddress, Sprite litsprite, Sprite ontomouseoversprite, Sprite offtomouseoversprite,
            Sprite unlitsprite, Sprite pressedsprite, Container container, string uniqueName, string text)
            : base(z, litsprite, ontomouseoversprite, offtomouseoversprite, unlitsprite, pressedsprite, container, uniqueName)
        {
            _Printer = new TextPrinter(z, fontAddress) { Text = text };
            _Printer.SetVisibleField(true);
            AddSprite(_Printer);
        }

        public string Text
        {
            get { return _Printer.Text; }
            set { _Printer.Text = value; }
        }
    }
}

namespace Kraken.Core.GameLogic.Misc
{
    using Kraken.Core.Input;

    /// <summary>A button that steps through four sound levels, loudest first, each time it is released.</summary>
    public class VolumeControl : Button
    {
        public enum VolumeLevel { }

        private VolumeLevel _Level;

        public VolumeControl(Sprite sprite) : base(0, sprite)
        {
            OnRelease += button => CurrentLevel = (VolumeLevel)(((int)_Level + 1) % 4);
        }

        public VolumeLevel CurrentLevel
        {
            get { return _Level; }
            set
            {
                _Level = value;
                AudioManager.MasterVolume = (3 - (int)value) / 3f;
            }
        }
    }
}
