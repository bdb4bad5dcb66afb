// Stand-in for the Kraken engine's layout and scenes (not available here); only what src/ calls.
// Engine scenes are not written: a scene hands out a blank placeholder for each name it is asked
// for (the same object each time). A numbered series in a scene (Light0, Light1, ...) holds the
// numbers 0 to SERIES_LENGTH - 1, so code that walks a series until it finds nothing stops.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Kraken.Core.Assets;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.Misc;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Input;
using Kraken.Core.Interfaces;
using OpenTK;

namespace Kraken.Core.Layout
{
    /// <summary>A loaded layout node; here it only carries its name.</summary>
    public class ParsedPackage
    {
        public readonly string Name;

        public ParsedPackage(string name)
        {
            Name = name;
        }
    }

    public static class LayoutIo
    {
        public static ParsedPackage GetLoadedNode(string name) => new ParsedPackage(name);
    }

    /// <summary>A stable Z number per name, handed out in the order names are first asked for.</summary>
    public static class LayoutOrders
    {
        private static readonly Dictionary<string, int> _Orders = new Dictionary<string, int>();

        public static void Init(string path, string name, int version) { }

        public static int GetZValue(string name)
        {
            if (!_Orders.TryGetValue(name, out int z))
            {
                z = (_Orders.Count + 1) * 10;
                _Orders[name] = z;
            }
            return z;
        }
    }

    public class Anchor : ITranslatable
    {
        private static readonly Dictionary<string, Anchor> _Anchors = new Dictionary<string, Anchor>();
        private readonly Func<Vector2> _Follow;
        private Vector2 _Position;

        public string Name { get; }

        internal Anchor(string name, Func<Vector2> follow = null)
        {
            Name = name;
            _Follow = follow;
        }

        public static Anchor GetAnchorByName(string name, bool create = false)
        {
            if (!_Anchors.TryGetValue(name, out var anchor))
            {
                anchor = new Anchor(name);
                _Anchors[name] = anchor;
            }
            return anchor;
        }

        public Vector2 Position
        {
            get { return (_Follow?.Invoke() ?? Vector2.Zero) + _Position; }
            set { _Position = value - (_Follow?.Invoke() ?? Vector2.Zero); }
        }

        public float X => Position.X;
        public float Y => Position.Y;
    }

    public class Container : Kraken.Core.Object, ITranslatable, IOffsetable
    {
        private static readonly Dictionary<string, Container> _Containers = new Dictionary<string, Container>();

        /// <summary>The size a layout's missing container gets.</summary>
        private const float PLACEHOLDER_SIZE = 100f;

        public string Name { get; }
        public Anchor ParentAnchor { get; set; }
        public Vector2 Offset { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        public Anchor TopLeftAnchor { get; }
        public Anchor TopRightAnchor { get; }
        public Anchor BottomLeftAnchor { get; }
        public Anchor CenterAnchor { get; }

        public Container(string name, Anchor parentAnchor, float width, float height, float xOffset = 0, float yOffset = 0)
        {
            Name = name;
            ParentAnchor = parentAnchor;
            Width = width;
            Height = height;
            Offset = new Vector2(xOffset, yOffset);
            TopLeftAnchor = new Anchor(name + "-TopLeft", () => Position);
            TopRightAnchor = new Anchor(name + "-TopRight", () => Position + new Vector2(Width, 0));
            BottomLeftAnchor = new Anchor(name + "-BottomLeft", () => Position + new Vector2(0, Height));
            CenterAnchor = new Anchor(name + "-Center", () => Position + new Vector2(Width / 2, Height / 2));
        }

        public Container(Anchor parentAnchor, float x, float y, float width, float height)
            : this(null, parentAnchor, width, height, x, y) { }

        public static Container GetContainerByName(string name)
        {
            if (!_Containers.TryGetValue(name, out var container))
            {
                container = new Container(name, null, PLACEHOLDER_SIZE, PLACEHOLDER_SIZE);
                _Containers[name] = container;
            }
            return container;
        }

        public Vector2 Position
        {
            get { return (ParentAnchor?.Position ?? Vector2.Zero) + Offset; }
            set { Offset = value - (ParentAnchor?.Position ?? Vector2.Zero); }
        }

        public float X => Position.X;
        public float Y => Position.Y;

        public Vector2 GetPosition(bool absolute) => absolute ? Position : Offset;
    }

    /// <summary>A list of containers laid out in rows and columns under an anchor.</summary>
    public class ContainerList : GameObject
    {
        public readonly List<Container> Containers = new List<Container>();
        public readonly float Width;
        public readonly float Height;

        public ContainerList(Anchor parentAnchor, int width, int height, int containerHeight, int columns, int count, string prefix, float separation, float topAndBottomBuffer)
        {
            ParentAnchor = parentAnchor;
            Width = width;
            Height = height;
            float columnWidth = (float)width / Math.Max(1, columns);
            float rowHeight = containerHeight * (1 + separation);
            for (int i = 0; i < count; i++)
            {
                Containers.Add(new Container(prefix + i, parentAnchor, columnWidth, containerHeight,
                    (i % columns) * columnWidth, topAndBottomBuffer + (i / columns) * rowHeight));
            }
        }

        /// <summary>The list is never dragged here, so it is never moving.</summary>
        public bool IsMoving() => false;
    }

    public class Scene : GameObject, IAlphable
    {
        /// <summary>How many items a numbered series in a scene holds.</summary>
        internal const int SERIES_LENGTH = 5;

        private static readonly Regex _Numbered = new Regex(@"^(.*\D)(\d+)$");

        protected Dictionary<string, Kraken.Core.Object> _SceneDescriptorGameObjectReference = new Dictionary<string, Kraken.Core.Object>();
        private readonly List<Kraken.Core.Object> _SceneObjects = new List<Kraken.Core.Object>();

        public virtual float Alpha { get; set; } = 1f;

        public Scene(string xmlReferenceName) : base(true, false)
        {
            Name = xmlReferenceName;
        }

        public Scene(ParsedPackage package) : this(package?.Name) { }

        public Kraken.Core.Object GetObjectFromScene(string name) => GetOrCreate(name, true, () => new MultiAnimSprite(TextureManager.GetTexture(name), AnimSprite.PLACEHOLDER_FRAMES));

        public Sprite GetSpriteFromScene(string name) => (Sprite)GetOrCreate(name, true, () => new MultiAnimSprite(TextureManager.GetTexture(name), AnimSprite.PLACEHOLDER_FRAMES));

        public Button GetButtonFromScene(string name) => (Button)GetOrCreate(name, false, () => name == "SoundButton"
            ? new VolumeControl(new Sprite(TextureManager.GetTexture(name)))
            : new Button(0, new Sprite(TextureManager.GetTexture(name))));

        public TextPrinter GetTextPrinterFromScene(string name) => (TextPrinter)GetOrCreate(name, false, () => new TextPrinter(0, "") );

        private Kraken.Core.Object GetOrCreate(string name, bool series, Func<GameObject> create)
        {
            if (_SceneDescriptorGameObjectReference.TryGetValue(name, out var found))
            {
                return found;
            }
            var named = _SceneObjects.OfType<INameable>().FirstOrDefault(o => o.Name == name);
            if (named != null)
            {
                return (Kraken.Core.Object)named;
            }
            var match = _Numbered.Match(name);
            if (series && match.Success && int.Parse(match.Groups[2].Value) >= SERIES_LENGTH)
            {
                return null;
            }
            var placeholder = create();
            placeholder.Name = name;
            placeholder.OwnerScene = this;
            if (placeholder is Sprite sprite)
            {
                sprite.SetVisibleField(true);
            }
            _SceneDescriptorGameObjectReference[name] = placeholder;
            return placeholder;
        }

        public void AddObjectToScene(Kraken.Core.Object sceneObject, string layer = null)
        {
            _SceneObjects.Add(sceneObject);
            if (sceneObject is GameObject gameObject && gameObject.OwnerScene == null)
            {
                gameObject.OwnerScene = this;
            }
        }

        /// <summary>Turns input on or off for every button of the scene.</summary>
        public void EnableButtons(bool enable = true)
        {
            foreach (var button in _SceneDescriptorGameObjectReference.Values.Concat(_SceneObjects).OfType<Button>())
            {
                button.InputEnabled = enable;
            }
        }

        public override void Dispose()
        {
            foreach (var sceneObject in _SceneDescriptorGameObjectReference.Values.Concat(_SceneObjects).ToList())
            {
                sceneObject.Dispose();
            }
            _SceneDescriptorGameObjectReference.Clear();
            _SceneObjects.Clear();
            base.Dispose();
        }
    }
}
