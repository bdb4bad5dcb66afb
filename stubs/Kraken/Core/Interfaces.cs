// Stand-in for the Kraken engine's interfaces and small helpers (not available here); only what src/ calls.
using System;
using OpenTK;

namespace Kraken.Core.Interfaces
{
    public interface IAlphable { float Alpha { get; set; } }

    public interface IScalable { float ScaleX { get; set; } float ScaleY { get; set; } }

    public interface ITranslatable { Vector2 Position { get; set; } }

    /// <summary>What the offset animations move (the stand-in's own name).</summary>
    public interface IOffsetable { Vector2 Offset { get; set; } }

    public interface IColourable { Kraken.Core.Graphics.Colour Colour { get; set; } }

    public interface IUpdateable { void Update(TimeSpan timeSinceUpdate); bool CanUpdate(); }

    public interface IDisposable { void Dispose(); bool IsDisposed(); }

    public interface INameable { string Name { get; set; } }
}

namespace Kraken.Core
{
    public struct Rect
    {
        public float X, Y, Width, Height;

        public Rect(float x, float y, float width, float height)
        {
            X = x; Y = y; Width = width; Height = height;
        }

        public Rect(Vector2 position, Vector2 size) : this(position.X, position.Y, size.X, size.Y) { }

        public bool Contains(Vector2 point)
        {
            return point.X >= X && point.X <= X + Width && point.Y >= Y && point.Y <= Y + Height;
        }
    }

    public static class UsefulThings
    {
        public static T Clamp<T>(T value, T min, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0) return min;
            if (value.CompareTo(max) > 0) return max;
            return value;
        }
    }
}
