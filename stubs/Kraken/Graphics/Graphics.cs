// Stand-in for the Kraken engine's graphics and assets (not available here); only what src/ calls.
// Nothing is drawn: textures are blank placeholders of a fixed size, and the window only holds its
// size and canvas offset.
using System;
using System.Collections.Generic;
using OpenTK;

namespace Kraken.Core.Graphics
{
    public struct Colour
    {
        public float R, G, B, A;

        public Colour(float r, float g, float b, float a = 1f)
        {
            R = r; G = g; B = b; A = a;
        }

        /// <summary>Byte components, 0 to 255.</summary>
        public Colour(int r, int g, int b) : this(r / 255f, g / 255f, b / 255f) { }

        public static Colour White => new Colour(1f, 1f, 1f);
        public static Colour Black => new Colour(0f, 0f, 0f);
        public static Colour Red => new Colour(1f, 0f, 0f);

        public static Colour operator *(Colour a, Colour b) => new Colour(a.R * b.R, a.G * b.G, a.B * b.B, a.A * b.A);

        internal static Colour Lerp(Colour a, Colour b, float t)
        {
            return new Colour(a.R + (b.R - a.R) * t, a.G + (b.G - a.G) * t, a.B + (b.B - a.B) * t, a.A + (b.A - a.A) * t);
        }
    }

    public class WindowInstance
    {
        private Vector2 _CanvasOffset;
        private readonly int _Width;
        private readonly int _Height;

        internal WindowInstance(int width, int height)
        {
            _Width = width;
            _Height = height;
        }

        public void SetCanvasOffset(Vector2 offset) { _CanvasOffset = offset; }
        public Vector2 GetCanvasOffset() => _CanvasOffset;
        public float GetWidth() => _Width;
        public float GetHeight() => _Height;
    }

    public static class GraphicsManager
    {
        public class WindowRequest
        {
            public readonly object View;
            public readonly int Width;
            public readonly int Height;

            public WindowRequest(object view, int width, int height)
            {
                View = view; Width = width; Height = height;
            }
        }

        private static readonly List<WindowRequest> _Requests = new List<WindowRequest>();
        private static readonly List<WindowInstance> _Windows = new List<WindowInstance>();

        public static void RequestWindow(WindowRequest request)
        {
            _Requests.Add(request);
        }

        /// <summary>Opens the requested windows.</summary>
        public static void StaticInit()
        {
            foreach (var request in _Requests)
            {
                _Windows.Add(new WindowInstance(request.Width, request.Height));
            }
            _Requests.Clear();
        }

        public static WindowInstance GetWindow(int index = 0)
        {
            return _Windows[index];
        }
    }
}

namespace Kraken.Core.Assets
{
    public class Texture
    {
        /// <summary>Every missing picture is a blank one the size of the screen.</summary>
        internal const int PLACEHOLDER_WIDTH = 1920;
        internal const int PLACEHOLDER_HEIGHT = 1080;

        public readonly string Name;
        public readonly int Width;
        public readonly int Height;

        internal Texture(string name, int width, int height)
        {
            Name = name; Width = width; Height = height;
        }
    }

    public static class TextureManager
    {
        private static readonly Dictionary<string, Texture> _Textures = new Dictionary<string, Texture>();

        public static Texture GetTexture(string path, bool keep = false)
        {
            path = path ?? "";
            if (!_Textures.TryGetValue(path, out var texture))
            {
                texture = new Texture(path, Texture.PLACEHOLDER_WIDTH, Texture.PLACEHOLDER_HEIGHT);
                _Textures[path] = texture;
            }
            return texture;
        }

        public static Texture GetBlackPixel() => Pixel("System/BlackPixel");
        public static Texture GetWhitePixel() => Pixel("System/WhitePixel");
        public static Texture GetTransparentPixel() => Pixel("System/TransparentPixel");
        public static string GetDebugFontAddress() => "System/DebugFont";

        private static Texture Pixel(string name)
        {
            if (!_Textures.TryGetValue(name, out var texture))
            {
                texture = new Texture(name, 1, 1);
                _Textures[name] = texture;
            }
            return texture;
        }
    }

    /// <summary>Records the packs the game loads; there are no files to read.</summary>
    public static class AssetPack
    {
        internal static readonly HashSet<string> Loaded = new HashSet<string>();

        public static void LoadAssetPack(string path, string name) { Loaded.Add(name); }
        public static void UnloadAssetPack(string name) { Loaded.Remove(name); }
    }

    public static class ContentManager
    {
        internal static readonly List<string> Directories = new List<string>();

        public static void AddContentDirectory(string directory) { Directories.Add(directory); }
    }
}
