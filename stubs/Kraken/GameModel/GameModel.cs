// Stand-in for the Kraken engine's GameModel (not available here); only what src/ calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Kraken.GameModel.WinHandler;
using Kraken.GameModel.Wins;

namespace Kraken.GameModel
{
    /// <summary>
    /// A game's maths, read from the stats XML:
    /// <code>
    /// &lt;Stats&gt;
    ///   &lt;Model name="..."&gt;
    ///     &lt;Distribution name="..."&gt;&lt;Value weight="3"&gt;7&lt;/Value&gt;...&lt;/Distribution&gt;
    ///     &lt;ReelBandSet name="..."&gt;&lt;Band&gt;TJQKAW...&lt;/Band&gt;...&lt;/ReelBandSet&gt;
    ///     &lt;WinlineSet name="..."&gt;&lt;Line&gt;1 1 1 1 1&lt;/Line&gt;...&lt;/WinlineSet&gt;
    ///     &lt;LineWinHandler name="..." wild="W"&gt;&lt;Pay symbol="A" count="3"&gt;50&lt;/Pay&gt;...&lt;/LineWinHandler&gt;
    ///   &lt;/Model&gt;
    /// &lt;/Stats&gt;
    /// </code>
    /// Line rows are 0 (top) to 2 (bottom); pay values are hundredths of the stake.
    /// </summary>
    public abstract class GameModel
    {
        private static Dictionary<string, XElement> _Models;

        private readonly Dictionary<string, Distribution> _Distributions = new Dictionary<string, Distribution>();
        private readonly Dictionary<string, ReelBandSet> _ReelBandSets = new Dictionary<string, ReelBandSet>();
        private readonly Dictionary<string, WinlineSet> _WinlineSets = new Dictionary<string, WinlineSet>();
        private readonly Dictionary<string, BaseWinHandler> _WinHandlers = new Dictionary<string, BaseWinHandler>();
        private readonly Random _Random = new Random();

        /// <summary>Reads the stats XML and keeps every model in it for later GameModel constructors.</summary>
        public static void LoadXML(Stream stream)
        {
            XElement root = XDocument.Load(stream).Root;
            var models = new Dictionary<string, XElement>();
            foreach (XElement model in root.Elements("Model"))
            {
                models.Add(Name(model), model);
            }
            _Models = models;
        }

        protected GameModel(string referenceName)
        {
            if (_Models == null)
                throw new InvalidOperationException("GameModel.LoadXML must be called before a GameModel is created.");
            if (!_Models.TryGetValue(referenceName, out XElement model))
                throw new KeyNotFoundException($"The stats XML holds no model named '{referenceName}'.");

            foreach (XElement e in model.Elements("Distribution"))
            {
                _Distributions.Add(Name(e), new Distribution(e.Elements("Value").Select(v =>
                    ((int)v.Attribute("weight"), int.Parse(v.Value.Trim())))));
            }
            foreach (XElement e in model.Elements("ReelBandSet"))
            {
                _ReelBandSets.Add(Name(e), new ReelBandSet(e.Elements("Band").Select(b => new ReelBand(b.Value.Trim()))));
            }
            foreach (XElement e in model.Elements("WinlineSet"))
            {
                _WinlineSets.Add(Name(e), new WinlineSet(e.Elements("Line").Select(l =>
                    l.Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray())));
            }
            foreach (XElement e in model.Elements("LineWinHandler"))
            {
                char wild = ((string)e.Attribute("wild") ?? "W")[0];
                var pays = e.Elements("Pay").Select(p => new LineWin
                {
                    Symbol = ((string)p.Attribute("symbol"))[0],
                    SymbolCount = (int)p.Attribute("count"),
                    Value = long.Parse(p.Value.Trim()),
                    WinLine = -1
                });
                _WinHandlers.Add(Name(e), new LineWinsHandler(wild, pays));
            }

            Init();
        }

        private static string Name(XElement e)
        {
            return (string)e.Attribute("name") ?? throw new FormatException($"A <{e.Name}> in the stats XML has no name.");
        }

        private static T Find<T>(Dictionary<string, T> items, string kind, string name)
        {
            if (!items.TryGetValue(name, out T item))
                throw new KeyNotFoundException($"The stats model holds no {kind} named '{name}'.");
            return item;
        }

        public abstract void Init();

        protected abstract List<BaseWin> CalculateWins(List<BaseWin> winsFoundByHandlers);

        public Distribution GetDistribution(string name) => Find(_Distributions, "distribution", name);

        public ReelBandSet GetReelBandSet(string name) => Find(_ReelBandSets, "reel band set", name);

        public WinlineSet GetWinlineSet(string name) => Find(_WinlineSets, "win line set", name);

        /// <summary>The same handler object every time for a name.</summary>
        public BaseWinHandler GetWinHandler(string name) => Find(_WinHandlers, "win handler", name);

        /// <summary>Uniform in 0..n-1; n must be positive.</summary>
        public int GetRandom(int n)
        {
            if (n <= 0)
                throw new ArgumentOutOfRangeException(nameof(n), n, "GetRandom needs a positive range.");
            return _Random.Next(n);
        }
    }
}
