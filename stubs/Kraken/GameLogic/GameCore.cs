// Stand-in for the Kraken engine's game core, data store and update service (not available here);
// only what src/ calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Kraken.Core.Interfaces;
using Sbatman.Serialize;

namespace Kraken.Core.GameLogic
{
    public abstract class GameCore
    {
        public enum GameMode { None, MOBILE, iOS, Google, GooglePlayGameServices, AppleGameCenter, Android_Premium, Android_Free, Android_Test }

        private static readonly object _Lock = new object();

        public static GameMode CurrentGameMode { get; set; }

        protected GameCore(Guid guid, bool waitForLastFrame, bool requiresOpenGL) { }

        protected virtual bool Init() => true;
        protected virtual bool LoadContent() => true;
        protected virtual bool PostLoadContent() => true;

        /// <summary>Init, then LoadContent, then PostLoadContent; false as soon as one fails.</summary>
        internal bool Start() => Init() && LoadContent() && PostLoadContent();

        /// <summary>Re-entrant: the same thread may lock again.</summary>
        public static void Lock() => Monitor.Enter(_Lock);

        public static void UnLock() => Monitor.Exit(_Lock);
    }

    public static class UpdateService
    {
        public static void RegisterUpdateableObject(IUpdateable updateable)
        {
            if (!Runtime.Updateables.Contains(updateable))
            {
                Runtime.Updateables.Add(updateable);
            }
        }

        public static void UnRegisterUpdateableObject(IUpdateable updateable)
        {
            Runtime.Updateables.Remove(updateable);
        }
    }

    /// <summary>
    /// The game's saved values: a key-value store written to a file in the app's data folder after
    /// each change, keeping each value's exact type (int, long, double, bool, string, Packet).
    /// </summary>
    public static class DataManager
    {
        private const string FILE_NAME = "gamedata.txt";

        private static readonly Dictionary<string, object> _Values = new Dictionary<string, object>();
        private static string _Path;

        internal static void Open(string folder)
        {
            _Values.Clear();
            Directory.CreateDirectory(folder);
            _Path = System.IO.Path.Combine(folder, FILE_NAME);
            if (!File.Exists(_Path))
            {
                return;
            }
            foreach (var line in File.ReadAllLines(_Path))
            {
                var parts = line.Split('\t');
                if (parts.Length == 3)
                {
                    _Values[Unescape(parts[0])] = Decode(parts[1], parts[2]);
                }
            }
        }

        public static object GetGameValue(string key)
        {
            return _Values.TryGetValue(key, out var value) ? value : null;
        }

        public static void SetGameValue(string key, object value)
        {
            if (value == null)
            {
                _Values.Remove(key);
            }
            else
            {
                Encode(value, out _, out _);
                _Values[key] = value;
            }
            Save();
        }

        internal static void Save()
        {
            if (_Path == null)
            {
                return;
            }
            var lines = _Values.Select(pair =>
            {
                Encode(pair.Value, out string type, out string text);
                return Escape(pair.Key) + "\t" + type + "\t" + text;
            });
            File.WriteAllLines(_Path, lines);
        }

        private static void Encode(object value, out string type, out string text)
        {
            switch (value)
            {
                case int i: type = "int"; text = i.ToString(CultureInfo.InvariantCulture); break;
                case long l: type = "long"; text = l.ToString(CultureInfo.InvariantCulture); break;
                case double d: type = "double"; text = d.ToString("R", CultureInfo.InvariantCulture); break;
                case bool b: type = "bool"; text = b ? "true" : "false"; break;
                case string s: type = "string"; text = Escape(s); break;
                case Packet p:
                    type = "packet";
                    text = p.Type + string.Concat(p.GetObjects().Select(o =>
                    {
                        Encode(o, out string itemType, out string itemText);
                        return "," + itemType + ":" + Escape(itemText);
                    }));
                    break;
                default: throw new ArgumentException("DataManager cannot store a " + value.GetType().Name);
            }
        }

        private static object Decode(string type, string text)
        {
            switch (type)
            {
                case "int": return int.Parse(text, CultureInfo.InvariantCulture);
                case "long": return long.Parse(text, CultureInfo.InvariantCulture);
                case "double": return double.Parse(text, CultureInfo.InvariantCulture);
                case "bool": return text == "true";
                case "string": return Unescape(text);
                case "packet":
                    var items = text.Split(',');
                    var packet = new Packet(int.Parse(items[0], CultureInfo.InvariantCulture));
                    foreach (var item in items.Skip(1))
                    {
                        int colon = item.IndexOf(':');
                        packet.Add(Decode(item.Substring(0, colon), Unescape(item.Substring(colon + 1))));
                    }
                    return packet;
                default: throw new InvalidDataException("Unknown stored type " + type);
            }
        }

        private static string Escape(string text) => Uri.EscapeDataString(text);

        private static string Unescape(string text) => Uri.UnescapeDataString(text);
    }
}

namespace Kraken.Core.GameLogic.Physics
{
    using FarseerPhysics.Dynamics;
    using Microsoft.Xna.Framework;

    /// <summary>Owns a physics world that is stepped once a frame.</summary>
    public class PhysicsSystem
    {
        private readonly World _World = new World(Vector2.Zero);

        public PhysicsSystem()
        {
            Runtime.Physics.Add(this);
        }

        public World GetWorld() => _World;

        public Fixture CreateRectangle(Vector2 size, Vector2 position) => _World.CreateFixture(position, size.X / 2f);

        public Fixture CreateCircle(float radius, Vector2 position) => _World.CreateFixture(position, radius);

        public void RemoveFixture(Fixture fixture)
        {
            if (fixture != null)
            {
                _World.RemoveBody(fixture.Body);
            }
        }
    }
}
