/*
 * Decides which reels tease for chosen symbols and runs that tease as the reels stop one by one.
 * Callers register symbols with TeaseSymbol. Spin runs before the reels spin: it counts each
 * symbol across the target window, flags reels as Teasing or WaitTilToldToStop and subscribes to
 * each reel's ReelStopped. Each stop handler updates highlight sprites, tease audio and music
 * volume, then releases the next reel at once or after TEASE_TIME. The last reel's stop, or
 * QuickStop, cleans everything up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Layout;
using Kraken.Core.GameLogic.Reels;

namespace Game.Core.GameClasses.Objects.Reels
{
	public class Teaser
	{
		/// <summary>
		/// Seconds a teased reel keeps spinning after the previous reel stops.
		/// </summary>
		public const double TEASE_TIME = 1.0;

    private readonly List<TeaseSymbolInfo> _TeaseSymbols;
    private bool _QuickStop;

    private readonly ReelSet _ReelSet;
    private TimedCallback _StartStoppingTeaseCallback;

    public bool QuickStop
    {
      get
      {
        return _QuickStop;
      }
      set
      {
        // Setting true tears down the tease at once; setting false does nothing more.
        _QuickStop = value;
        if (_QuickStop)
        {
          CleanUpTease();
        }
      }
    }

    public Teaser(ReelSet reelSet)
    {
      _ReelSet = reelSet;
      _TeaseSymbols = new List<TeaseSymbolInfo>();
    }

    /// <summary>
    /// teaseCount is how many earlier reels must hold the symbol before a reel teases; reels listed
    /// in inactiveReels never tease for it.
    /// </summary>
    public void TeaseSymbol(char symbol, int teaseCount, int[] inactiveReels = null)
    {
      _TeaseSymbols.Add(new TeaseSymbolInfo(symbol, teaseCount, inactiveReels != null ? inactiveReels.ToList() : null));
    }

    internal void Spin(char[][] targetWindow)
    {
      QuickStop = false;

      CleanUpTease();

      var reels = _ReelSet.GetReels();

      for (var i = 0; i < reels.Length; i++)
      {
        var reel = reels[i];
        var copsReel = (CopsReel)reel;
        copsReel.ReelStopped += OnReelStopped;

        foreach (var ts in _TeaseSymbols)
        {
          var inactive = ts.InactiveReels != null && ts.InactiveReels.Contains(i);
          // The count is checked before this reel's own column is counted, so only earlier reels
          // matter. Example: with teaseCount 2 and the symbol on reels 0 and 1, reel 2 is the
          // first to tease.
          var currentTease = ts.CurrentCount >= ts.TeaseCountStart && !inactive;
          ts.TeaseReels[i] = currentTease;

          var cops = targetWindow[i].Any(c => c == ts.SymbolChar);
          if (cops)
          {
            ts.CurrentCount++;
          }

          // One entry per reel in order, null where the target column lacks the symbol, so list
          // indexes match reel indexes.
          ts.TeaseSymbolSprites.Add(!cops
            ? null
            : new AnimSprite("Graphics/GameWide/Animations/SymbolHighlight", 9, "SYM_HIGHLIGHTER_{0:00}")
            {
              EndBehaviour = AnimSprite.EndAnimBehaviour.Stop,
              HorizontalAlign = Sprite.HorizontalAlignment.Center,
              VerticalAlign = Sprite.VerticalAlignment.Centre,
              Fps = 24,
              Z = LayoutOrders.GetZValue("GameDetails"),
              Scale = 0.8f
            });

          copsReel.Teasing |= ts.TeaseReels[i];

          // A reel after a teasing reel is also locked until it is released.
          if (i > 0 && ((CopsReel)reels[i - 1]).Teasing)
          {
            copsReel.WaitTilToldToStop = true;
          }
        }
      }
    }

    /// <summary>
    /// Handlers are added on every Spin, so each one removes itself on its reel's first stop,
    /// before the QuickStop check.
    /// </summary>
    private void OnReelStopped(int reelIndex, List<Symbol> symbols)
    {
      ((CopsReel)_ReelSet.GetReel(reelIndex)).ReelStopped -= OnReelStopped;

      if (QuickStop)
      {
        return;
      }

      var teasingStopped = false;

      // The last reel has no next reel to release, so the tease ends here; this also keeps
      // reelIndex + 1 in range below.
      if (reelIndex == _ReelSet.GetReels().Length - 1)
      {
        CleanUpTease();
        return;
      }

      foreach (var ts in _TeaseSymbols)
      {
        var symbol = symbols.FirstOrDefault(s => s.GetStatsSymbol() == ts.SymbolChar);
        if (symbol != null && ts.TeaseSymbolSprites[reelIndex] != null)
        {
          ts.TeaseSymbolSprites[reelIndex].Position = symbol.GetCenterPosition() + new OpenTK.Vector2(1, -6);
        }

        for (var j = 0; j <= reelIndex; j++)
        {
          var cops = ts.TeaseSymbolSprites[j];
          // Highlights on reels that have already stopped show only while the next reel is teasing
          // for this symbol.
          var tease = ts.TeaseReels[reelIndex + 1];
          if (cops != null)
          {
            cops.Visible = tease;
            cops.Playing = tease;
          }
          teasingStopped |= tease;
        }
      }

      // The highlight moves by a fixed horizontal step times reelIndex + 1 and shows only if the
      // next reel teases.
      Game.MainScene.ReelHighlight.Position = Game.MainScene.ReelHighlightStartPos + new OpenTK.Vector2(293, 0) * (reelIndex + 1);
      Game.MainScene.ReelHighlight.Visible = teasingStopped;
      Game.MainScene.ReelHighlight.Playing = teasingStopped;

      if (teasingStopped && !AudioManager.IsAudioPlaying("Tease"))
      {
        AudioManager.PlayAudio("Tease", -1, 1.0f, 1.0f, true);

        if (AudioManager.IsAudioPlaying("FreespinsMusic"))
        {
          AudioManager.SetSoundVolume("FreespinsMusic", 0.1f);
        }
      }
      else if (!teasingStopped)
      {
        AudioManager.StopAudio("Tease");

        if (AudioManager.IsAudioPlaying("FreespinsMusic"))
        {
          AudioManager.SetSoundVolume("FreespinsMusic", 1.0f);
        }
      }

      StartReelAgain(reelIndex);
    }

    private void StartReelAgain(int reelIndex)
    {
      var reel = (CopsReel)_ReelSet.GetReel(reelIndex + 1);

      if (!reel.Teasing)
      {
        // A next reel that is not teased is unlocked with a spin time of 0.
        reel.SetSpinTime(0);
        reel.SetSpinLock(false);
        return;
      }

      _StartStoppingTeaseCallback = new TimedCallback(TimeSpan.FromSeconds(TEASE_TIME), () =>
      {
        // CleanUpTease nulls the field after cancelling, so a callback that fires anyway does
        // nothing.
        if (_StartStoppingTeaseCallback == null)
        {
          return;
        }

        _StartStoppingTeaseCallback = null;

        reel.SetSpinSpeedDecceleration(0.05);
        reel.SetSpinLock(false);
      });
    }

    private void CleanUpTease()
    {
      AudioManager.StopAudio("Tease");

      if (_StartStoppingTeaseCallback != null)
      {
        _StartStoppingTeaseCallback.CancelTimer();
      }
      _StartStoppingTeaseCallback = null;


      if (AudioManager.IsAudioPlaying("FreespinsMusic"))
      {
        AudioManager.SetSoundVolume("FreespinsMusic", 1.0f);
      }

      if (Game.MainScene.ReelHighlight != null && !Game.MainScene.ReelHighlight.IsDisposed())
      {
        Game.MainScene.ReelHighlight.Visible = false;
        Game.MainScene.ReelHighlight.Playing = false;
      }

      foreach (var teaseSymbol in _TeaseSymbols)
      {
        teaseSymbol.Clean();
      }
    }

    private class TeaseSymbolInfo
    {
      public TeaseSymbolInfo(char symbolChar, int teaseCount, List<int> inactiveReels = null)
      {
        SymbolChar = symbolChar;
        TeaseCountStart = teaseCount;
        InactiveReels = inactiveReels;
        // Clean also sets the starting state: a zero count, five false flags and an empty sprite
        // list.
        Clean();
      }

      public void Clean()
      {
        CurrentCount = 0;
        // Fixed at five entries, one per reel.
        TeaseReels = new bool[5];

        if (TeaseSymbolSprites != null)
        {
          foreach (var animSprite in TeaseSymbolSprites)
          {
            if (animSprite != null)
            {
              animSprite.Dispose();
            }
          }

          TeaseSymbolSprites.Clear();
        }

        TeaseSymbolSprites = new List<AnimSprite>();
      }

      public char SymbolChar { get; set; }
      public int TeaseCountStart { get; set; }
      public int CurrentCount { get; set; }
      public bool[] TeaseReels { get; set; }
      public List<AnimSprite> TeaseSymbolSprites { get; set; }
      public List<int> InactiveReels { get; set; }
    }
  }
}
