/*
 * A bag symbol whose closed and open textures depend on which reel the copy is placed on, and
 * which plays escalating stop sounds as bags land on consecutive reels. Copy reads the parent
 * reel's reelset position ID, using 0 with no parent. It uses that ID to index BagPaths for the
 * visible texture and OpenBagPaths for the texture OpenBag swaps in later. The landing handler
 * shares the static LastReelSwagStop across all bags.
 */
using Kraken.Core.Assets;
using Kraken.Core.GameLogic.Reels;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Audio;


namespace Game.Core.GameClasses.Objects.Reels.Symbols
{
	public class SwagBagSymbol : DefaultSymbol
	{

		/// <summary>
		/// Advances by one each time a bag lands on reel ID LastReelSwagStop + 1. It also indexes
		/// PSTOP for the sound.
		/// </summary>
		public static int LastReelSwagStop = 0;

		protected Texture _OpenSpriteTexture;

		internal void OpenBag()
		{
			GetSprite().Texture = _OpenSpriteTexture;
		}

		/// <summary>
		/// Both arrays are indexed by the reelset position ID that Copy receives, so each needs an
		/// entry for every possible ID.
		/// </summary>
		public static readonly string[] BagPaths = { "", "Graphics/GameWide/Reelscreen/SYMS/SYM_RED_SWAG_BAG.png", "Graphics/GameWide/Reelscreen/SYMS/SYM_GOLD_SWAG_BAG.png", "Graphics/GameWide/Reelscreen/SYMS/SYM_GREEN_SWAG_BAG.png", "" };
		public static readonly string[] OpenBagPaths = { "", "Graphics/GameWide/Reelscreen/SYMS/SYM_RED_SWAG_BAG/Open_Bag.png", "Graphics/GameWide/Reelscreen/SYMS/SYM_GOLD_SWAG_BAG/Open_Bag.png", "Graphics/GameWide/Reelscreen/SYMS/SYM_GREEN_SWAG_BAG/Open_Bag.png", "" };

		public SwagBagSymbol(Sprite sprite, char statsChar, Reel parentReel = null)
			: base(sprite, statsChar, parentReel)
		{
		}

		public override Symbol Copy(Reel parentReel = null)
		{
			var reelsetID = parentReel?.GetReelsetPositionID() ?? 0;
			var bagSprite = (Sprite) this._CurrentSprite.Copy();
			bagSprite.Texture = TextureManager.GetTexture(BagPaths[reelsetID], true);

			var copy = new SwagBagSymbol(bagSprite, GetStatsSymbol(), parentReel)
			{
                _Dimmed = _Dimmed,
				_Highlighted = _Highlighted,
				_GraphicColour = _GraphicColour,
				_OpenSpriteTexture = TextureManager.GetTexture(OpenBagPaths[reelsetID], true)
			};
			copy.SetHorizontalAlignment(Sprite.HorizontalAlignment.Center);
			copy.OnSymbolLandOnReel += (reel) =>
			{
				// Example: with the counter at 0, a bag landing on ID 1 plays PSTOP[0] and the
				// counter becomes 1. After that only ID 2 plays a sound, and a bag on any other
				// reel is silent.
				if (LastReelSwagStop + 1 != reel.GetReelsetPositionID()) return;
				AudioManager.PlayAudio(string.Format("{0}", Constants.Sound.PSTOP[LastReelSwagStop++]));
			};
			return copy;
		}
	}
}
