/*
 * Builds the five-reel main reelset from these parts: symbol definitions keyed by their stats
 * character, one CopsReel per band of the "Reelset1" band set, left and right pip bars, coloured
 * win lines and a Teaser. Spin lets the Teaser flag reels for teasing before the base spin.
 * StopReels cancels any tease and forces every reel to stop quickly. IsSpinning stays true until
 * every reel has finished its PostSpinEnd.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Core.GameClasses.Objects.Reels.Symbols;
using Kraken.Core;
using Kraken.Core.Assets;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Layout;
using Kraken.Core.GameLogic.Reels;
using Kraken.Core.GameLogic.Reels.Pips;
using Kraken.Core.GameLogic.Reels.WinLines;
using OpenTK;

namespace Game.Core.GameClasses.Objects.Reels
{
	public sealed class CopsReelset : ReelSet
  {
    private const int PIP_HEIGHT = 55;
    private const string SYMBOL_ROOT = "Graphics/GameWide/Reelscreen/SYMS/";
    private const string PIP_ROOT = "Graphics/GameWide/Reelscreen/Pips/PIP_{0:00}.png";

    public Teaser Teaser { get; set; }

		public CopsReelset()
			: base(LayoutIo.GetLoadedNode("MainReelset"))
		{
			Reel[] reels = new Reel[5];
			// Each definition pairs a sprite with the stats character used to look it up; the two
			// animated symbols rest on idle frames 0 and 19.
			Symbol[] symbols = new Symbol[]
			{
        new DefaultSymbol(new Sprite(SYMBOL_ROOT + "SYM_TEN.png"), 'T'),
				new DefaultSymbol(new Sprite(SYMBOL_ROOT + "SYM_JACK.png"), 'J'),
				new DefaultSymbol(new Sprite(SYMBOL_ROOT + "SYM_QUEEN.png"), 'Q'),
				new DefaultSymbol(new Sprite(SYMBOL_ROOT + "SYM_KING.png"), 'K'),
				new DefaultSymbol(new Sprite(SYMBOL_ROOT + "SYM_ACE.png"), 'A'),
				new AnimatedSymbol(new AnimSprite(SYMBOL_ROOT + "SYM_SILVER", 18, "SYM_COP_{0:00}", 0) {Fps=24}, 'C'),
				new AnimatedSymbol(new AnimSprite(SYMBOL_ROOT + "SYM_GOLD", 29, "SYM_GOLD_{0:00}", 1) {Fps=24}, 'I', 19),
				new WildSymbol(new Sprite(SYMBOL_ROOT + "SYM_WILD.png"), 'W'),
				new VaultSymbol(new Sprite(SYMBOL_ROOT + "SYM_FREE_SPIN/SYM_FREE_SPINS_CLOSED.png"), 'S'),
				new RobberSymbol(new Sprite(SYMBOL_ROOT + "SYM_FEATURE.png"), 'R'),
        new SwagBagSymbol(new Sprite(SYMBOL_ROOT + "SYM_GREEN_SWAG_BAG.png"), 'G'),
			};

			_SymbolDefinitions.Clear();
			foreach (var symbol in symbols)
			{
				symbol.SetHorizontalAlignment(Sprite.HorizontalAlignment.Center);
				_SymbolDefinitions.Add(symbol.GetStatsSymbol(), symbol);
			}

			// Reel i takes band i, so the band set must hold at least five bands.
			for (int i = 0; i < 5; i++)
			{
				reels[i] = new CopsReel(i);
				reels[i].DefineSymbols(_SymbolDefinitions);
        reels[i].SetReelBand(Game.GameController.GameFactory.GetReelBandSet("Reelset1").GetBands()[i]);
			}

			SetReels(reels);

			SetLeftPipBar(new PipBar(Container.GetContainerByName("MainReelsLeftPipBar"), PIP_HEIGHT));
			SetRightPipBar(new PipBar(Container.GetContainerByName("MainReelsRightPipBar"), PIP_HEIGHT));

			// Each pip is added at index pipNum - 1, and the two arrays together hold each number
			// from 1 to 20 once. The texture name is the number padded to two digits, so 2 gives
			// PIP_02.png.
			var leftSymbols = new[] { 2, 4, 6, 8, 11, 1, 3, 5, 7, 9 };
			var rightSymbols = new[] { 13, 10, 18, 14, 15, 16, 17, 12, 19, 20 };


			foreach (var pipNum in leftSymbols)
			{
				var pip = new Pip(new Sprite(LayoutOrders.GetZValue("Pips"), TextureManager.GetTexture(string.Format(PIP_ROOT, pipNum), true)));
				GetLeftPipBar().AddPip(pipNum - 1, pip);
			}

			foreach (var pipNum in rightSymbols)
			{
				var pip = new Pip(new Sprite(LayoutOrders.GetZValue("Pips"), TextureManager.GetTexture(string.Format(PIP_ROOT, pipNum), true)));
				GetRightPipBar().AddPip(pipNum - 1, pip);
			}

			GetLeftPipBar().AutoPositionPips();
			GetRightPipBar().AutoPositionPips();

			// Twenty entries, matching the twenty line colours; all start at zero.
			var paylines = new int[20];

			var lineColours = new[]
			{
				new Colour(244, 00, 00),
				new Colour(88, 37, 127),
				new Colour(253, 221, 26),
				new Colour(0, 00, 255),
				new Colour(0, 75, 00),
				new Colour(255, 94, 35),
				new Colour(239, 36, 156),
				new Colour(166, 124, 209),
				new Colour(255, 182, 16),
				new Colour(28, 51, 255),
				new Colour(0, 239, 00),
				new Colour(104, 47, 147),
				new Colour(00, 130, 00),
				new Colour(148, 98, 198),
				new Colour(0, 211, 00),
				new Colour(254, 235, 15),
				new Colour(214, 10, 141),
				new Colour(255, 223, 7),
				new Colour(197, 00, 00),
				new Colour(255, 67, 27),
			};

			var winLines = new WinLineContainer(
				lineColours,
				LayoutOrders.GetZValue("Winline"),
				this,
				paylines,
				Game.GameController.GameFactory.GetWinlineSet("Main"),
        new List<PipBar>() { GetLeftPipBar() },
        new List<PipBar>() { GetRightPipBar() });

      SetWinLineContainer(winLines);

			Init();

			Z = LayoutOrders.GetZValue("Reelset");

			Teaser = new Teaser(this);
		}

    public override void Spin(char[][] targetWindow)
    {
      // Runs before base.Spin so the Teasing and WaitTilToldToStop flags it sets on the reels are
      // in place when CopsReel.Spin reads them to choose its spin lock.
      Teaser.Spin(targetWindow);
      base.Spin(targetWindow);
    }

		public Vector2 GetSymbolScreenPos(int reel, int windowSym, bool center = false)
		{
			var symbol = GetReels()[reel].GetSymbolAtPosition(windowSym);
			if (center)
			{
				return symbol.GetCenterPosition();
			}
			// Without center this returns the top-left corner: a center of (100, 200) with an 80
			// by 60 sprite gives (60, 170).
			return symbol.GetCenterPosition() - new Vector2(symbol.GetSprite().Width / 2f, symbol.GetSprite().Height / 2f);
		}

    public override bool IsSpinning()
    {
      // CRSpinning also covers the start delay and lift, so this is true from Spin until each
      // reel's PostSpinEnd.
      return GetReels().Cast<CopsReel>().Any(reel => reel.CRSpinning);
    }

    public override void StopReels()
    {
      if (Teaser != null)
      {
        // Setting QuickStop cleans up the tease and makes later ReelStopped handling return early.
        Teaser.QuickStop = true;
      }

      foreach (var reel in GetReels())
      {
        reel.SetSpinLock(false);
        // Unlocks every reel, including teased or waiting ones, with a faster deceleration than
        // the Teaser's 0.05; FastStop suppresses the stop sound.
        reel.SetSpinSpeedDecceleration(3);
        var copsReel = (CopsReel)reel;
        copsReel.FastStop = true;
      }

      base.StopReels();
    }
  }
}
