// Stand-in for the Kraken engine's sprites (not available here); only what src/ calls.
// Sprites keep their placement, alignment, scale, alpha and frames; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Kraken.Core.Assets;
using Kraken.Core.GameLogic;
using Kraken.Core.Interfaces;
using Kraken.Core.Layout;
using OpenTK;

namespace Kraken.Core.Graphics.Sprites
{
    public class Sprite : GameObject, IAlphable
    {
        public enum HorizontalAlignment { Left, LEFT = Left, Center, Centre = Center, CENTER = Center, CENTRE = Center, Middle = Center, Right, RIGHT = Right }

        public enum VerticalAlignment { Top, Center, Centre = Center, CENTRE = Center, Middle = Center, MIDDLE = Center, Bottom, BOTTOM = Bottom }

        private Texture _Texture;
        private Vector2? _Size;

        public Sprite() : this((Texture)null) { }

        public Sprite(Texture texture, float x = 0, float y = 0, bool registerSprite = true)
        {
            _Texture = texture;
            base.Offset = new Vector2(x, y);
            SetVisibleField(false);
        }

        public Sprite(int z, Texture texture, float x = 0, float y = 0, bool registerSprite = true)
            : this(texture, x, y, registerSprite)
        {
            base.Z = z;
        }

        public Sprite(string path, float x = 0, float y = 0, bool registerSprite = true)
            : this(TextureManager.GetTexture(path), x, y, registerSprite) { }

        /// <summary>Sets the flag without going through a subclass's Visible override.</summary>
        internal void SetVisibleField(bool visible)
        {
            base.Visible = visible;
        }

        public virtual float Alpha { get; set; } = 1f;

        public Texture Texture
        {
            get { return _Texture; }
            set { _Texture = value; }
        }

        public HorizontalAlignment HorizontalAlign { get; set; }

        public VerticalAlignment VerticalAlign { get; set; }

        public float Width
        {
            get { return _Size?.X ?? _Texture?.Width ?? 0; }
            set { _Size = new Vector2(value, Height); }
        }

        public float Height
        {
            get { return _Size?.Y ?? _Texture?.Height ?? 0; }
            set { _Size = new Vector2(Width, value); }
        }

        public Vector2 Size
        {
            get { return new Vector2(Width, Height); }
            set { _Size = value; }
        }

        public Vector2 GetSize() => Size;

        public Vector2 GetCenterPosition()
        {
            var position = Position;
            float x = HorizontalAlign == HorizontalAlignment.Left ? position.X + Width * ScaleX / 2
                : HorizontalAlign == HorizontalAlignment.Right ? position.X - Width * ScaleX / 2 : position.X;
            float y = VerticalAlign == VerticalAlignment.Top ? position.Y + Height * ScaleY / 2
                : VerticalAlign == VerticalAlignment.Bottom ? position.Y - Height * ScaleY / 2 : position.Y;
            return new Vector2(x, y);
        }

        /// <summary>Lets the sprite take part in updates again; every sprite here always does.</summary>
        public void UpdateResume() { }

        public virtual Sprite Copy()
        {
            var copy = new Sprite(_Texture);
            CopyInto(copy);
            return copy;
        }

        protected void CopyInto(Sprite copy)
        {
            copy._Size = _Size;
            copy.ParentAnchor = ParentAnchor;
            copy.Offset = Offset;
            copy.Z = Z;
            copy.HorizontalAlign = HorizontalAlign;
            copy.VerticalAlign = VerticalAlign;
            copy.ScaleX = ScaleX;
            copy.ScaleY = ScaleY;
            copy.Alpha = Alpha;
            copy.Colour = Colour;
            copy.SetVisibleField(Visible);
        }
    }

    /// <summary>A sprite with numbered frames played at Fps (backwards when Fps is negative).</summary>
    public class AnimSprite : Sprite
    {
        public enum EndAnimBehaviour { Loop, Repeat = Loop, Stop, DISAPPEAR, DoNothing }

        /// <summary>The frame count a scene's missing animation gets.</summary>
        internal const int PLACEHOLDER_FRAMES = 10;

        private readonly List<Tuple<int, Action<AnimSprite>, bool>> _FrameActions = new List<Tuple<int, Action<AnimSprite>, bool>>();
        private int _FrameCount;
        private int _CurrentFrame;
        private double _FrameTime;

        public AnimSprite(string folder, int frameCount, string nameFormat, int firstIndex = 0)
            : base(TextureManager.GetTexture(folder + "/" + string.Format(nameFormat, firstIndex) + ".png"))
        {
            _FrameCount = Math.Max(1, frameCount);
        }

        internal AnimSprite(Texture texture, int frameCount) : base(texture)
        {
            _FrameCount = Math.Max(1, frameCount);
        }

        public double Fps { get; set; } = 24;

        public bool Playing { get; set; }

        public EndAnimBehaviour EndBehaviour { get; set; } = EndAnimBehaviour.Loop;

        public int CurrentFrame
        {
            get { return _CurrentFrame; }
            set { _CurrentFrame = Math.Max(0, Math.Min(_FrameCount - 1, value)); }
        }

        public void SetTexturePack(string folder, int frameCount, string nameFormat, int firstIndex = 0)
        {
            Texture = TextureManager.GetTexture(folder + "/" + string.Format(nameFormat, firstIndex) + ".png");
            _FrameCount = Math.Max(1, frameCount);
            CurrentFrame = _CurrentFrame;
        }

        /// <summary>Runs the action whenever the animation reaches the frame; once removes it after the first time.</summary>
        public void AddFrameAction(int frame, Action<AnimSprite> action, bool once = false)
        {
            _FrameActions.Add(Tuple.Create(frame, action, once));
        }

        public void Restart()
        {
            _CurrentFrame = Fps < 0 ? _FrameCount - 1 : 0;
            _FrameTime = 0;
            Playing = true;
        }

        public override void Update(TimeSpan timeSinceLastUpdate)
        {
            base.Update(timeSinceLastUpdate);
            if (!Playing || Fps == 0)
            {
                return;
            }
            _FrameTime += timeSinceLastUpdate.TotalSeconds * Math.Abs(Fps);
            while (_FrameTime >= 1 && Playing)
            {
                _FrameTime -= 1;
                StepFrame(Fps > 0 ? 1 : -1);
            }
        }

        private void StepFrame(int direction)
        {
            int next = _CurrentFrame + direction;
            if (next < 0 || next >= _FrameCount)
            {
                switch (EndBehaviour)
                {
                    case EndAnimBehaviour.Loop:
                        next = direction > 0 ? 0 : _FrameCount - 1;
                        break;
                    case EndAnimBehaviour.DISAPPEAR:
                        Playing = false;
                        Visible = false;
                        return;
                    default:
                        Playing = false;
                        return;
                }
            }
            _CurrentFrame = next;
            foreach (var frameAction in _FrameActions.ToList())
            {
                if (frameAction.Item1 != _CurrentFrame)
                {
                    continue;
                }
                if (frameAction.Item3)
                {
                    _FrameActions.Remove(frameAction);
                }
                frameAction.Item2(this);
            }
        }

        public override Sprite Copy()
        {
            var copy = new AnimSprite(Texture, _FrameCount) { Fps = Fps, EndBehaviour = EndBehaviour };
            CopyInto(copy);
            copy.CurrentFrame = CurrentFrame;
            return copy;
        }
    }

    /// <summary>An animated sprite holding several named animations.</summary>
    public class MultiAnimSprite : AnimSprite
    {
        internal MultiAnimSprite(Texture texture, int frameCount) : base(texture, frameCount) { }

        public string CurrentAnim { get; private set; }

        public void SetNextAnim(string name, bool loop)
        {
            CurrentAnim = name;
            EndBehaviour = loop ? EndAnimBehaviour.Loop : EndAnimBehaviour.Stop;
            CurrentFrame = 0;
        }
    }

    public class TextPrinter : Sprite
    {
        public enum TextAlignment { Center, Centered = Center }

        /// <summary>The width one character takes at scale 1.</summary>
        private const float CHARACTER_WIDTH = 40f;

        public TextPrinter(int z, string fontAddress, Container textContainer = null) : base((Texture)null)
        {
            Z = z;
            Font = fontAddress;
            TextContainer = textContainer;
            Text = "";
        }

        public string Font { get; private set; }

        public string Text { get; set; }

        public TextAlignment TextAlign { get; set; }

        public Container TextContainer { get; set; }

        public float XOffset
        {
            get { return Offset.X; }
            set { Offset = new Vector2(value, Offset.Y); }
        }

        public float YOffset
        {
            get { return Offset.Y; }
            set { Offset = new Vector2(Offset.X, value); }
        }

        public new float Width => (Text ?? "").Length * CHARACTER_WIDTH;

        public void SetFont(string fontAddress)
        {
            Font = fontAddress;
        }
    }

    public class NinePatchSprite : Sprite
    {
        public NinePatchSprite(int z, Texture texture, Container container, int left, int top, int right, int bottom)
            : base(z, texture)
        {
            if (container != null)
            {
                Position = container.Position;
                Size = new Vector2(container.Width, container.Height);
            }
        }
    }
}

namespace Kraken.Core.Graphics.Sprites.Effects
{
    /// <summary>Keeps the particle settings; no particles are simulated.</summary>
    public class CpuParticleSystem : Sprite
    {
        public enum AnimationMode { STATIC, Looping, UntilColourFade, REPEATING_RANDOM }

        public enum ColourChangeMode { NONE, None = NONE, AlphaFade, CONSTANT_ALPHA }

        public CpuParticleSystem(int maxParticles, int particlesPerSecond, int z) : base((Texture)null)
        {
            Z = z;
        }

        public float ParticleAge { get; set; }
        public AnimationMode AnimMode { get; set; }
        public ColourChangeMode ColourMode { get; set; }
        public float AnimationSpeed { get; set; }
        public Vector4 SpawnRange { get; set; }
        public Vector4 VelocityRange { get; set; }
        public Vector2 LinearDrag { get; set; }
        public bool Emitting { get; set; }

        public void SetTexturePage(Texture texture, int frameWidth, int frameHeight, int columns, int rows, int frames)
        {
            Texture = texture;
        }
    }
}
