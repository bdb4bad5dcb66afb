/*
 * A reel symbol whose animated sprite rests on a fixed idle frame and plays from its start only
 * while highlighted.
 */
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.GameLogic.Reels;

namespace Game.Core.GameClasses.Objects.Reels.Symbols
{
	public class AnimatedSymbol : Symbol
	{
		#region Properties

		public int IdleFrame { get; set; }

		#endregion

		public AnimatedSymbol(AnimSprite sprite, char statsChar, int idleFrame = 0, Reel parentReel = null)
      : base(sprite, parentReel, statsChar)
		{
			IdleFrame = idleFrame;
			// The sprite is set to the idle frame so the symbol shows that frame before any
			// highlight.
			sprite.CurrentFrame = idleFrame;
		}

		public override void HighlightStart()
		{
			base.HighlightStart();
			((AnimSprite)GetSprite()).Playing = true;
			((AnimSprite)GetSprite()).Restart();
		}

		/// <summary>
		/// Returns the sprite to the idle frame rather than leaving it on the last played frame.
		/// </summary>
		public override void HighlightStop()
		{
			base.HighlightStop();
			((AnimSprite)GetSprite()).Playing = false;
			((AnimSprite)GetSprite()).CurrentFrame = IdleFrame;
		}

		public override Symbol Copy(Reel parentReel = null)
		{
			// The copy gets its own sprite copy and keeps colour, highlight, dim state and
			// alignment.
			var returnSym = new AnimatedSymbol((AnimSprite)_CurrentSprite.Copy(), _StatsSymbol, IdleFrame, parentReel)
			{
				_GraphicColour = _GraphicColour,
				_Highlighted = _Highlighted,
				_Dimmed = _Dimmed,
			};

			returnSym.SetHorizontalAlignment(_CurrentSprite.HorizontalAlign);
			return returnSym;
		}
	}
}
