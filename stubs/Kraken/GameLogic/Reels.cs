// Stand-in for the Kraken engine's reels (not available here); only what src/ calls.
// A reel spins for its spin time (never ending while spin-locked), then lands on its target column:
// the window gets copies of the symbol definitions, SpinEndLogic runs each frame of the landing with
// _IsBouncing set, and PostSpinEnd runs once. Win lines and pips are bookkeeping only.
using System;
using System.Collections.Generic;
using System.Linq;
using Kraken.Core.GameLogic.Reels.Pips;
using Kraken.Core.GameLogic.Reels.WinLines;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Interfaces;
using Kraken.Core.Layout;
using Kraken.GameModel;
using OpenTK;

namespace Kraken.Core.GameLogic.Reels
{
    public abstract class Symbol : Kraken.Core.Object
    {
        protected Sprite _CurrentSprite;
        protected Reel _ParentReel;
        protected char _StatsSymbol;
        protected Colour _GraphicColour = Colour.White;
        protected bool _Highlighted;
        protected bool _Dimmed;

        protected Symbol(Sprite sprite, Reel parentReel, char statsSymbol)
        {
            _CurrentSprite = sprite;
            _ParentReel = parentReel;
            _StatsSymbol = statsSymbol;
        }

        public Sprite GetSprite() => _CurrentSprite;

        public char GetStatsSymbol() => _StatsSymbol;

        internal bool IsHighlighted => _Highlighted;

        public virtual void HighlightStart()
        {
            _Highlighted = true;
        }

        public virtual void HighlightStop()
        {
            _Highlighted = false;
        }

        public abstract Symbol Copy(Reel parentReel = null);

        public void SetHorizontalAlignment(Sprite.HorizontalAlignment alignment)
        {
            _CurrentSprite.HorizontalAlign = alignment;
        }

        public Vector2 GetCenterPosition() => _CurrentSprite.GetCenterPosition();

        public void UpdateClipperBounds(int x, int y, int width, int height)
        {
            _CurrentSprite.SetClipperBounds(x, y, width, height);
            _CurrentSprite.SetClipperState(true);
        }

        public virtual void UpdatePosition(Vector2 position, int z)
        {
            _CurrentSprite.Position = position;
            _CurrentSprite.Z = z;
        }

        public override void Dispose()
        {
            _CurrentSprite?.Dispose();
            base.Dispose();
        }
    }

    public class Reel : GameObject
    {
        private enum Phase { Idle, Spinning, Landing }

        /// <summary>Spin time of the first reel; each later reel spins SPIN_TIME_STEP_MS longer.</summary>
        private const double SPIN_TIME_MS = 1000;
        private const double SPIN_TIME_STEP_MS = 200;
        private const double START_DELAY_STEP_MS = 100;
        private const double LANDING_SECONDS = 0.25;
        internal const float SYMBOL_HEIGHT = 250f;

        protected List<Symbol> _Symbols = new List<Symbol>();
        protected Container _ReelContainer;
        protected bool _IsBouncing;

        private Dictionary<char, Symbol> _Definitions = new Dictionary<char, Symbol>();
        private int _PositionId;
        private double _SpinTimeMs;
        private double _Decceleration;
        private bool _SpinLocked;
        private Phase _Phase = Phase.Idle;
        private TimeSpan _Elapsed;
        private char[] _Target = new char[0];

        public Reel(string name) : base(true, false)
        {
            Name = name;
            _ReelContainer = Container.GetContainerByName(name);
            _SpinTimeMs = SPIN_TIME_MS;
        }

        internal void SetPositionId(int id)
        {
            _PositionId = id;
            _SpinTimeMs = SPIN_TIME_MS + SPIN_TIME_STEP_MS * id;
        }

        public int GetReelsetPositionID() => _PositionId;

        public void DefineSymbols(Dictionary<char, Symbol> definitions)
        {
            _Definitions = definitions;
        }

        /// <summary>The reel shows the start of its band until its first spin.</summary>
        public void SetReelBand(ReelBand band)
        {
            ShowWindow(Enumerable.Range(0, 3).Select(i => band[i % band.Length]).ToArray());
        }

        public void SetSpinTime(double milliseconds) { _SpinTimeMs = milliseconds; }
        public double GetSpinTime() => _SpinTimeMs;
        public void SetSpinSpeedDecceleration(double decceleration) { _Decceleration = decceleration; }
        public void SetSpinLock(bool locked) { _SpinLocked = locked; }
        public double GetSpinStartDelayMs() => START_DELAY_STEP_MS * _PositionId;

        public bool IsSpinning() => _Phase != Phase.Idle;

        public char[] GetTargetWindow() => _Target;

        public List<Symbol> GetWindowSymbols() => _Symbols.ToList();

        public Symbol GetSymbolAtPosition(int row) => _Symbols[row];

        public virtual void UpdateClipperBounds(bool overriding = false) { }

        public virtual void Spin(char[] targetWindow)
        {
            _Target = targetWindow;
            _Elapsed = TimeSpan.Zero;
            _Phase = Phase.Spinning;
        }

        /// <summary>Lands at once, whatever time is left.</summary>
        internal void StopPromptly()
        {
            _SpinTimeMs = 0;
            _SpinLocked = false;
        }

        public override Vector2 Offset
        {
            get { return base.Offset; }
            set
            {
                base.Offset = value;
                PlaceSymbols();
            }
        }

        public override void Update(TimeSpan timeSinceLastUpdate)
        {
            if (_Phase == Phase.Spinning)
            {
                _Elapsed += timeSinceLastUpdate;
                if (!_SpinLocked && _Elapsed.TotalMilliseconds >= _SpinTimeMs)
                {
                    ShowWindow(_Target);
                    _Elapsed = TimeSpan.Zero;
                    _Phase = Phase.Landing;
                }
            }
            else if (_Phase == Phase.Landing)
            {
                _Elapsed += timeSinceLastUpdate;
                _IsBouncing = true;
                double distance = Math.Max(0, 1 - _Elapsed.TotalSeconds / LANDING_SECONDS) * SYMBOL_HEIGHT;
                if (SpinEndLogic(distance, timeSinceLastUpdate))
                {
                    _IsBouncing = false;
                    _Phase = Phase.Idle;
                    PostSpinEnd();
                }
            }
        }

        /// <summary>True once the landing is over.</summary>
        protected virtual bool SpinEndLogic(double distanceFromTarget, TimeSpan timeSinceLastUpdate) => distanceFromTarget <= 0;

        protected virtual void PostSpinEnd() { }

        private void ShowWindow(char[] column)
        {
            foreach (var symbol in _Symbols)
            {
                symbol.Dispose();
            }
            _Symbols = column.Select(c => _Definitions[c].Copy(this)).ToList();
            foreach (var symbol in _Symbols)
            {
                symbol.GetSprite().SetVisibleField(true);
            }
            PlaceSymbols();
            UpdateClipperBounds();
        }

        private void PlaceSymbols()
        {
            for (int row = 0; row < _Symbols.Count; row++)
            {
                _Symbols[row].UpdatePosition(Position + new Vector2(0, row * SYMBOL_HEIGHT), Z + 1);
            }
        }

        internal void StopHighlights()
        {
            foreach (var symbol in _Symbols.Where(s => s.IsHighlighted))
            {
                symbol.HighlightStop();
            }
        }

        public override void Dispose()
        {
            foreach (var symbol in _Symbols)
            {
                symbol.Dispose();
            }
            _Symbols.Clear();
            base.Dispose();
        }
    }

    public class ReelSet : GameObject, IAlphable
    {
        /// <summary>Where the first reel sits and how far apart the reels are.</summary>
        private static readonly Vector2 _FirstReel = new Vector2(300, 160);
        private const float REEL_SPACING = 293f;

        protected Dictionary<char, Symbol> _SymbolDefinitions = new Dictionary<char, Symbol>();

        private Reel[] _Reels = new Reel[0];
        private PipBar _LeftPipBar;
        private PipBar _RightPipBar;
        private WinLineContainer _WinLineContainer;

        public ReelSet(ParsedPackage node) : base(true, false)
        {
            Name = node?.Name ?? GetType().Name;
        }

        public float Alpha { get; set; } = 1f;

        public Dictionary<char, Symbol> GetSymbolDefinitions => _SymbolDefinitions;

        public void SetReels(Reel[] reels)
        {
            _Reels = reels;
            for (int i = 0; i < reels.Length; i++)
            {
                reels[i].SetPositionId(i);
            }
        }

        public Reel[] GetReels() => _Reels;

        public Reel GetReel(int index) => _Reels[index];

        public void SetLeftPipBar(PipBar bar) { _LeftPipBar = bar; }
        public void SetRightPipBar(PipBar bar) { _RightPipBar = bar; }
        public PipBar GetLeftPipBar() => _LeftPipBar;
        public PipBar GetRightPipBar() => _RightPipBar;
        public void SetWinLineContainer(WinLineContainer container) { _WinLineContainer = container; }
        public WinLineContainer GetWinLineContainer() => _WinLineContainer;

        /// <summary>Lays the reels out side by side.</summary>
        public void Init()
        {
            for (int i = 0; i < _Reels.Length; i++)
            {
                _Reels[i].Position = _FirstReel + new Vector2(i * REEL_SPACING, 0);
            }
        }

        public virtual void Spin(char[][] targetWindow)
        {
            for (int i = 0; i < _Reels.Length; i++)
            {
                _Reels[i].Spin(targetWindow[i]);
            }
        }

        public virtual bool IsSpinning() => _Reels.Any(r => r.IsSpinning());

        public virtual void StopReels()
        {
            foreach (var reel in _Reels)
            {
                reel.StopPromptly();
            }
        }

        public void SetSymbolHighlight(bool[][] highlighted, bool dimOthers, bool animate, float dimAlpha)
        {
            for (int i = 0; i < _Reels.Length && i < highlighted.Length; i++)
            {
                var symbols = _Reels[i].GetWindowSymbols();
                for (int row = 0; row < symbols.Count && row < highlighted[i].Length; row++)
                {
                    if (highlighted[i][row] && !symbols[row].IsHighlighted)
                    {
                        symbols[row].HighlightStart();
                    }
                }
            }
        }

        public void StopSymbolHighlight()
        {
            foreach (var reel in _Reels)
            {
                reel.StopHighlights();
            }
        }

        public override void Dispose()
        {
            foreach (var reel in _Reels)
            {
                reel.Dispose();
            }
            base.Dispose();
        }
    }
}

namespace Kraken.Core.GameLogic.Reels.Pips
{
    public class Pip
    {
        private readonly Sprite _Sprite;

        public Pip(Sprite sprite)
        {
            _Sprite = sprite;
        }

        public int Z
        {
            get { return _Sprite.Z; }
            set { _Sprite.Z = value; }
        }

        internal Sprite Sprite => _Sprite;
    }

    public class PipBar
    {
        private readonly Container _Container;
        private readonly int _PipHeight;
        private readonly SortedDictionary<int, Pip> _Pips = new SortedDictionary<int, Pip>();

        public PipBar(Container container, int pipHeight)
        {
            _Container = container;
            _PipHeight = pipHeight;
        }

        public void AddPip(int slot, Pip pip) { _Pips[slot] = pip; }

        public Pip GetPip(int slot) => _Pips.TryGetValue(slot, out var pip) ? pip : null;

        /// <summary>Stacks the pips down the bar in slot order.</summary>
        public void AutoPositionPips()
        {
            int row = 0;
            foreach (var pip in _Pips.Values)
            {
                pip.Sprite.Position = _Container.Position + new Vector2(0, row++ * _PipHeight);
            }
        }
    }
}

namespace Kraken.Core.GameLogic.Reels.WinLines
{
    /// <summary>Keeps which win lines are highlighted.</summary>
    public class WinLineContainer
    {
        private readonly Colour[] _Colours;
        private readonly HashSet<int> _Highlighted = new HashSet<int>();

        public WinLineContainer(Colour[] colours, int z, ReelSet reelSet, int[] paylines, WinlineSet winlines, List<PipBar> leftPipBars, List<PipBar> rightPipBars)
        {
            _Colours = colours;
        }

        public void StartHighlightWinLine(int line, bool showPips, int symbolCount) { _Highlighted.Add(line); }

        public void StopHighlightWinLine(int line, bool showPips) { _Highlighted.Remove(line); }

        public void ClearHighlights() { _Highlighted.Clear(); }

        public Colour GetWinlineColour(int line) => _Colours[line % _Colours.Length];
    }
}
