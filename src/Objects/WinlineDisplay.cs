/*
 * Plays a round's wins one at a time on the shared reelset: for each line win, it lights the
 * winline and its pips, highlights the matching symbols, draws surround boxes, plays a sound and
 * adds the win to the winnings field. A TimedCallback ends each highlight after one second, and
 * the next win starts from there. After the last win, the sequence either restarts or calls the
 * finish action once and clears the reels. In dummy mode the winnings field and win sounds are
 * left alone. The constructor only stores its arguments; StartHighlight begins a sequence, and
 * StopHighlighting, Skip and Dispose cancel the pending timer first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Kraken.Core.Assets;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.GameLogic;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Layout;
using Kraken.Core.Platform;
using Kraken.Core.Social;
using Kraken.GameModel.Wins;

namespace Game.Core.GameClasses.Objects
{
	public class WinlineDisplay : GameObject
	{
		/// <summary>
		/// The reel grid is 5 reels wide and 3 rows high, which sizes both the surround boxes and
		/// the highlight grid.
		/// </summary>
		private const int REEL_WIDTH = 5;
		private const int REEL_LENGTH = 3;

		private const double DEFAULT_SHOW_TIME = 1.0;
		private const double DUMMY_SHOW_TIME = 1.0;

		private List<BaseWin> _RoundWins;
		private int _WinIter;

		/// <summary>
		/// One surround box per reel, since a line win covers at most one symbol on each reel.
		/// </summary>
		private Sprite[] _WinBoxes = new Sprite[REEL_WIDTH];

		private TimedCallback _WinlineCallback;

		private bool _Looping;
		private Action _FinishAction;

		private bool _IsDummy;

		public WinlineDisplay(List<BaseWin> wins, bool looping = false, bool isDummy = false, Action finishAction = null) : base(true)
		{
			_FinishAction = finishAction;
			_WinIter = 0;

			for (int i = 0; i < REEL_WIDTH; ++i)
			{
				_WinBoxes[i] = new Sprite(LayoutOrders.GetZValue("WinBox"), TextureManager.GetTexture("Graphics/GameWide/Winlines/WINLINE_SURROUND.png"))
				{
					HorizontalAlign = Sprite.HorizontalAlignment.CENTRE,
					VerticalAlign = Sprite.VerticalAlignment.CENTRE,
					Visible = false
				};

				AddSprite(_WinBoxes[i]);
			}

			_RoundWins = wins;
			_Looping = looping;
			_IsDummy = isDummy;
			_WinIter = 0;
		}

		public void StartHighlight(List<BaseWin> wins, bool looping = false, bool isDummy = false)
		{
			// Cancelling the pending timer stops an older sequence's callback from advancing the
			// new one.
			_WinlineCallback?.CancelTimer();
			_WinlineCallback = null;
			
			_RoundWins = wins;
			_Looping = looping;
			_IsDummy = isDummy;
			_WinIter = 0;

			StartHighlightingWin();
		}

		public void StopHighlighting()
		{
			_WinlineCallback?.CancelTimer();
			_WinlineCallback = null;
			if (_RoundWins != null)
			{
				// Only the win currently shown is unhighlighted, and only when the index is still
				// inside the list.
				if (_WinIter < _RoundWins.Count)
				{
					StopHighlightingWin(_RoundWins[_WinIter]);
				}

				_WinIter = 0;
				_RoundWins = null;
			}
		}

		private void StartHighlightingWin()
		{
			// With an empty list nothing is shown and no timer starts, so the finish action is not
			// called.
			if (_WinIter < _RoundWins.Count)
			{
				HighlightWin(_RoundWins.ElementAt(_WinIter));
				_WinlineCallback = new TimedCallback(_IsDummy ? TimeSpan.FromSeconds(DUMMY_SHOW_TIME) : TimeSpan.FromSeconds(DEFAULT_SHOW_TIME), OnHighlightingEnd);
			}
		}

		private void OnHighlightingEnd()
		{
			_WinlineCallback = null;
			if (_WinIter < _RoundWins.Count)
			{
				StopHighlightingWin(_RoundWins.ElementAt(_WinIter));
			}
			_WinIter++;
			// With three wins and no looping, the index reaches 3 after the third timer, so the
			// finish action runs and the reels are cleared.
			if (_WinIter >= _RoundWins.Count)
			{
				if (!_Looping)
				{
					_FinishAction?.Invoke();
					// Cleared after the call so that a later Skip cannot call it again.
					_FinishAction = null;
					ResetReelset();
				}
				else
				{
					_WinIter = 0;
					StartHighlightingWin();
				}
			}
			else
			{
				StartHighlightingWin();
			}
		}

		public override void Dispose()
		{
			_WinlineCallback?.CancelTimer();
			_WinlineCallback = null;
			ResetReelset();
			// Also clears the winline container, which holds its own highlight state.
			Game.MainScene.Reelset.GetWinLineContainer().ClearHighlights();
			_WinBoxes = null;
			base.Dispose();
		}

		public void Skip()
		{
			AudioManager.StopAudio("WildWin");
			AudioManager.StopAudio("SymbolWin");
			_WinlineCallback?.CancelTimer();
			_WinlineCallback = null;

			if (_RoundWins != null && _WinIter < _RoundWins.Count)
			{
				StopHighlightingWin(_RoundWins[_WinIter]);
			}

			// Skip ends the sequence rather than moving to the next win: it calls the finish
			// action and clears every highlight, and no new timer is started.
			_WinIter++;
			if (!_IsDummy)
			{
				Game.MainScene.WinningsCurrencyField.Reset();
			}
			_FinishAction?.Invoke();
			_FinishAction = null;

			ResetReelset();
		}

		private void HighlightWin(BaseWin win, bool shouldPlayAudio = true)
		{
			LineWin lineWin = win as LineWin;
			// Only line wins are shown; any other win type leaves the display as it was.
			if (lineWin == null)
			{
				return;
			}

			int? previousAmount;
			// Only symbols already in PreviouslyWonSymbols are tracked; the first win of one
			// stores 1 and saves it, then if every tracked symbol is non-zero, the all-wins
			// achievement goes up by one.
			if (Game.PreviouslyWonSymbols.TryGetValue(win.Symbol, out previousAmount))
			{
				if (previousAmount != 1)
				{
					Game.PreviouslyWonSymbols[win.Symbol] = 1;

					DataManager.SetGameValue($"AchieveWon{win.Symbol}", 1);

					if (Game.AchievementTrackedSymbolWins.All(key =>
					{
						int? a = Game.PreviouslyWonSymbols[key];
						return a != 0;
					}))
					{
						SocialManager.IncrementAchievementProgress(Achievements.Achievements.AllTheWins, 1);
					}
				}
			}

			// Set winlines as highlighted
			int winLine = lineWin.WinLine;
			// Lights the winline and raises the matching pip on each side bar above the other
			// pips.
			Game.MainScene.Reelset.GetWinLineContainer().StartHighlightWinLine(winLine, true, win.SymbolCount);
			var pip = Game.MainScene.Reelset.GetLeftPipBar().GetPip(winLine);
			if (pip != null)
			{
				pip.Z = LayoutOrders.GetZValue("HighlightPip");
			}

			pip = Game.MainScene.Reelset.GetRightPipBar().GetPip(winLine);
			if (pip != null)
			{
				pip.Z = LayoutOrders.GetZValue("HighlightPip");
			}

			if (!_IsDummy)
			{
				Game.MainScene.WinningsCurrencyField.ChangeValueBy((long)win.Value, true);
			}

			// Get the required constants
			bool[][] reelSet = new bool[REEL_WIDTH][];
			int[] winlinePositions = Game.GameController.GameFactory.GetWinlineSet("Main").GetLine(lineWin.WinLine);
			bool isMultiplierWin = false;
			for (int i = 0; i < REEL_WIDTH; ++i)
			{
				reelSet[i] = new bool[REEL_LENGTH];
				int reel = i;
				int winlinePos = winlinePositions[i];

				if (i < win.SymbolCount)
				{
					reelSet[i][winlinePositions[i]] = true;

					// A 'W' at any covered position in the reel's target window makes the wild-win
					// sound play instead of the plain one.
					if (Game.MainScene.Reelset.GetReel(reel).GetTargetWindow()[winlinePos] == 'W')
					{
						isMultiplierWin = true;
					}
				}
			}

			if (!_IsDummy)
			{
				AudioManager.PlayAudio(isMultiplierWin ? "WildWin" : "SymbolWin");
			}
			// Clears the previous symbol highlight and boxes before applying this win's.
			Game.MainScene.Reelset.StopSymbolHighlight();
			RemoveWinBoxes();
			Game.MainScene.Reelset.SetSymbolHighlight(reelSet, true, true, 0.4f);

			// A box appears only on the winning reels, tinted with this winline's colour.
			for (int i = 0; i < win.SymbolCount; ++i)
			{
				_WinBoxes[i].Colour = Game.MainScene.Reelset.GetWinLineContainer().GetWinlineColour(lineWin.WinLine);
				_WinBoxes[i].Position = Game.MainScene.Reelset.GetSymbolScreenPos(i, winlinePositions[i], true);
				_WinBoxes[i].Visible = true;
			}
		}

		private void ResetReelset()
		{
			if (_RoundWins != null)
			{
				// Unhighlights every win in the list, not only the current one.
				for (int i = 0; i < _RoundWins.Count; ++i)
				{
					StopHighlightingWin(_RoundWins.ElementAt(i));
				}
			}

			RemoveWinBoxes();
			Game.MainScene.Reelset.StopSymbolHighlight();
		}

		private void StopHighlightingWin(BaseWin win)
		{
			LineWin lineWin = win as LineWin;
			if (lineWin != null)
			{
				Game.MainScene.Reelset.GetWinLineContainer()?.StopHighlightWinLine(lineWin.WinLine, true);
				int line = lineWin.WinLine;
				var pip = Game.MainScene.Reelset.GetLeftPipBar().GetPip(line);
				if (pip != null)
				{
					// Puts the pips back on their normal layer.
					pip.Z = LayoutOrders.GetZValue("Pips");
				}

				pip = Game.MainScene.Reelset.GetRightPipBar().GetPip(line);
				if (pip != null)
				{
					pip.Z = LayoutOrders.GetZValue("Pips");
				}
			}
		}

		private void RemoveWinBoxes()
		{
			for (int i = 0; i < REEL_WIDTH; ++i)
			{
				_WinBoxes[i].Visible = false;
			}
		}

		public override void Update(TimeSpan timeSinceLastUpdate)
		{
		}
	}
}
