/*
 * Help page that cycles the scene sprite "SwagbagWildInfo" through red, gold and green swag bag
 * textures. Update adds up frame time and calls SwapSwagBags once more than two seconds have built
 * up, and SwapSwagBags advances a wrapping index. Clipping works as on the other help pages:
 * SetClipper stores the bounds during base construction, and Clipper applies them at the end of
 * the constructor.
 */
using System;
using Kraken.Core.Assets;
using Kraken.Core.GameLogic;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Layout;
using OpenTK;
using Game.Core.GameClasses.Objects;
using System.Linq;

namespace Game.Core.GameClasses.Objects.HelpPages
{
	internal class WildInfoPage : BaseHelpPage
	{
		public WildInfoPage(string xmlRef, Vector4 clipper) :base(xmlRef, clipper)
		{
			_SwagWildInfo = GetSpriteFromScene("SwagbagWildInfo");

			_SwagBagTextures = new [] {TextureManager.GetTexture("Graphics/GameWide/Reelscreen/SYMS/SYM_RED_SWAG_BAG.png"),
									TextureManager.GetTexture("Graphics/GameWide/Reelscreen/SYMS/SYM_GOLD_SWAG_BAG.png"),
									TextureManager.GetTexture("Graphics/GameWide/Reelscreen/SYMS/SYM_GREEN_SWAG_BAG.png")};

			_TextureCount = 0;


			_CurrenTimeSpan = TimeSpan.Zero;
			
			_TimeBeforeSwitchTexture = TimeSpan.FromSeconds(2f);

			Clipper();

		}

		// Tells the page which sprite to switch texture on
		private readonly Sprite _SwagWildInfo;
		// Tracks time when page is active
		private TimeSpan _CurrenTimeSpan;
		// How long we want to show the texture for before switching
		private readonly TimeSpan _TimeBeforeSwitchTexture;
		// Used to loop through indexes of the swagbag sprites
		private int _TextureCount;
		
		// Referances all swagbag textures
		private readonly Texture[] _SwagBagTextures;
		private Vector4 _Clipper;

		public override void SetClipper(Vector4 clipperBounds)
		{
			_Clipper = clipperBounds;
		}		

		private void Clipper()
		{
			foreach (var sprite in this._SceneDescriptorGameObjectReference.Values.OfType<Sprite>())
			{
				sprite.SetClipperBounds(_Clipper);
				sprite.SetClipperState(true);
			}

		}

		public override void Update(TimeSpan timeSinceLastUpdate)
		{
			base.Update(timeSinceLastUpdate);
			// With no sprite from the lookup, the page never animates.
			if (_SwagWildInfo == null)
			{
				return;
			}

			_CurrenTimeSpan += timeSinceLastUpdate;

			// The test is strictly greater. With 0.5 s frames, the total reaches 2.0 s on the
			// fourth frame without a swap and swaps on the fifth at 2.5 s; the reset then drops
			// the extra 0.5 s.
			if (_CurrenTimeSpan <= _TimeBeforeSwitchTexture)
			{
				return;
			}

			_CurrenTimeSpan = TimeSpan.Zero;

			SwapSwagBags();
		}

		private void SwapSwagBags()
		{
			var lastSize = _SwagWildInfo.Size;
			// The index advances before use, so the first swap shows gold (1), then green (2),
			// then wraps to red (0).
			_TextureCount++;

			if (_TextureCount > _SwagBagTextures.Length - 1)
			{
				_TextureCount = 0;
			}
			_SwagWildInfo.Texture = _SwagBagTextures[_TextureCount];
			// Puts back the size read before the texture change.
			_SwagWildInfo.Size = lastSize;
		}
	}
}
