// Stand-in for the Kraken engine's GameObject (not available here); only what src/ calls.
// Every live GameObject is updated once a frame until it is disposed. Nothing is drawn; an object
// is seen when it, the object that holds it and its scene are all visible.
using System;
using System.Collections.Generic;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Interfaces;
using Kraken.Core.Layout;
using OpenTK;

namespace Kraken.Core.GameLogic
{
    public abstract class GameObject : Kraken.Core.Object, IScalable, ITranslatable, IOffsetable, IColourable, INameable
    {
        protected List<Sprite> _ObjectsSprites = new List<Sprite>();

        private Vector2 _Offset;
        private bool _Visible = true;
        private int _Z;
        private float _ScaleX = 1f;
        private float _ScaleY = 1f;

        internal GameObject Holder;
        internal Scene OwnerScene;

        public string Name { get; set; }

        protected GameObject() : this(true, true) { }

        protected GameObject(string name) : this(true, true)
        {
            Name = name;
        }

        protected GameObject(bool updateAlways, bool register = true)
        {
            Name = GetType().Name;
            Runtime.Objects.Add(this);
        }

        public Anchor ParentAnchor { get; set; }

        public virtual Vector2 Offset
        {
            get { return _Offset; }
            set { _Offset = value; }
        }

        public void SetOffset(Vector2 offset)
        {
            Offset = offset;
        }

        public virtual Vector2 Position
        {
            get { return (ParentAnchor?.Position ?? Vector2.Zero) + Offset; }
            set { Offset = value - (ParentAnchor?.Position ?? Vector2.Zero); }
        }

        public float X
        {
            get { return Position.X; }
            set { Position = new Vector2(value, Position.Y); }
        }

        public float Y
        {
            get { return Position.Y; }
            set { Position = new Vector2(Position.X, value); }
        }

        public virtual bool Visible
        {
            get { return _Visible; }
            set { _Visible = value; }
        }

        public virtual int Z
        {
            get { return _Z; }
            set { _Z = value; }
        }

        public virtual void SetZ(int newZ)
        {
            Z = newZ;
        }

        public virtual Colour Colour { get; set; } = Colour.White;

        public virtual float Scale
        {
            get { return _ScaleX; }
            set { _ScaleX = value; _ScaleY = value; }
        }

        public virtual float ScaleX
        {
            get { return _ScaleX; }
            set { _ScaleX = value; }
        }

        public virtual float ScaleY
        {
            get { return _ScaleY; }
            set { _ScaleY = value; }
        }

        public Vector2 ScaleOriginPercent { get; set; }

        public virtual float Rotation { get; set; }

        public Vector2 RotationOrigin { get; set; }

        public bool ClipperState { get; set; }

        public Vector4 ClipperBounds { get; set; }

        public void SetClipperBounds(int x, int y, int width, int height)
        {
            ClipperBounds = new Vector4(x, y, width, height);
        }

        public void SetClipperBounds(Vector4 bounds)
        {
            ClipperBounds = bounds;
        }

        public void SetClipperState(bool state)
        {
            ClipperState = state;
        }

        public void Translate(Vector2 position)
        {
            Position += position;
        }

        public void AddSprite(Sprite sprite)
        {
            sprite.Holder = this;
            _ObjectsSprites.Add(sprite);
        }

        /// <summary>Whether anything of this object would be drawn.</summary>
        internal bool IsSeen()
        {
            if (IsDisposed() || !Visible)
            {
                return false;
            }
            if (Holder != null && !Holder.IsSeen())
            {
                return false;
            }
            return OwnerScene == null || OwnerScene.IsSeen();
        }

        public virtual void Update(TimeSpan timeSinceLastUpdate) { }

        public override void Dispose()
        {
            if (IsDisposed())
            {
                return;
            }
            base.Dispose();
            Runtime.Objects.Remove(this);
            foreach (var sprite in _ObjectsSprites.ToArray())
            {
                sprite.Dispose();
            }
        }
    }
}
