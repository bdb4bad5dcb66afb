/*
 * A vault (free-spin) symbol with a closed texture, an open texture and pick-phase extras.
 * CreateVaultDetails builds the extras: a black-pixel button the size of the symbol with input
 * off, a pick prompt, a free-spins label and a count printer, all hidden. UpdatePosition keeps
 * whichever extras exist aligned to the sprite. Copy always starts from the closed texture and
 * attaches a landing handler that counts vaults in the static VaultSymCount to decide whether to
 * play "SafeStop". Dispose releases the extras.
 */
using Kraken.Core.Assets;
using Kraken.Core.GameLogic.Reels;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Input;
using Kraken.Core.Layout;

using OpenTK;
using Kraken.Core.Audio;

namespace Game.Core.GameClasses.Objects.Reels.Symbols
{
	public class VaultSymbol : DefaultSymbol
	{
		/// <summary>
		/// Shared by every VaultSymbol and only incremented in this file, so earlier landings
		/// affect later sound choices.
		/// </summary>
		public static int VaultSymCount = 0;

        public Texture OpenSpriteTexture { get; private set; }
        protected Texture _OpenSpriteTexture;

        public Button VaultButton { get; private set; }
        public Sprite PickmeSprites { get; private set; }

        public TextPrinter FreespinsCount { get; private set; }
        public Sprite FreespinsText { get; private set; }
        

		public VaultSymbol(Sprite sprite, char statsChar, Reel parentReel = null)
			: base(sprite, statsChar, parentReel)
		{
		}

        /// <summary>
        /// OpenBag reads OpenSpriteTexture, which is only set here, so this must run before
        /// OpenBag.
        /// </summary>
        public void CreateVaultDetails()
        {

            OpenSpriteTexture = TextureManager.GetTexture(SYM_PATH + "SYM_FREE_SPIN/" + "SYM_FREE_SPINS_OPEN.png", true);
            
            // The click area takes the symbol's current size, and UpdatePosition does not resize
            // it later.
            var clickSprite = new Sprite(TextureManager.GetBlackPixel(), 0, 0, true) {Size = new Vector2(_CurrentSprite.Size.X, _CurrentSprite.Size.Y)};
            var vaultButton = new Button(LayoutOrders.GetZValue("Buttons"), clickSprite)
            {
                Position = new Vector2(_CurrentSprite.Position.X - (_CurrentSprite.Size.X / 2), _CurrentSprite.Position.Y),
                InputEnabled = false
            };
            VaultButton = vaultButton;


            var pickmeSprite = new Sprite(TextureManager.GetTexture("Graphics/Freespins/PickSafeText.png", true))
            {
                HorizontalAlign = Sprite.HorizontalAlignment.Center,
                VerticalAlign = Sprite.VerticalAlignment.Center,
                Visible = false,
                Position = (new Vector2(_CurrentSprite.Position.X,_CurrentSprite.Position.Y+ (_CurrentSprite.Size.Y/2))),
                Z = LayoutOrders.GetZValue("GameDetailsText")
            };
            PickmeSprites = pickmeSprite;

            var freeSpinsTextSprite = new Sprite(TextureManager.GetTexture("Graphics/Freespins/Freespins_Text.png", true))
            {
                HorizontalAlign = Sprite.HorizontalAlignment.Center,
                VerticalAlign = Sprite.VerticalAlignment.Center,
                Position = (new Vector2(_CurrentSprite.Position.X, _CurrentSprite.Position.Y + 150)),
                Z = LayoutOrders.GetZValue("GameDetailsText"),
                Visible = false
            };
            FreespinsText = freeSpinsTextSprite;

            var freespinsCountSprite = new TextPrinter(LayoutOrders.GetZValue("GameDetailsText"), "Graphics/Fonts/OutlinedFont")
            {
                HorizontalAlign = Sprite.HorizontalAlignment.Center,
                VerticalAlign = Sprite.VerticalAlignment.Center,
                Position = (new Vector2(_CurrentSprite.Position.X, _CurrentSprite.Position.Y + 70)),
                Text = "14",
                Z = LayoutOrders.GetZValue("GameDetailsText"),
                Visible = false
            };
            FreespinsCount = freespinsCountSprite;
         }

        /// <summary>
        /// The offsets here repeat those in CreateVaultDetails, so a change to one must be made in
        /// both.
        /// </summary>
        public override void UpdatePosition(Vector2 position, int z)
        {
            base.UpdatePosition(position, z);
            // The overlays and pick button exist only after CreateVaultDetails, so each one is
            // null-checked.
            if (PickmeSprites != null)
            {
                PickmeSprites.Position = (new Vector2(_CurrentSprite.Position.X, _CurrentSprite.Position.Y + (_CurrentSprite.Size.Y / 2)));
            }
            if (FreespinsText != null)
            {
                FreespinsText.Position = (new Vector2(_CurrentSprite.Position.X, _CurrentSprite.Position.Y + 150));
            }
            
            if (FreespinsCount != null)
            {
                FreespinsCount.Position = (new Vector2(_CurrentSprite.Position.X, _CurrentSprite.Position.Y + 70));
            }
            if (VaultButton != null)
            {
                VaultButton.Position = new Vector2(_CurrentSprite.Position.X - (_CurrentSprite.Size.X / 2), _CurrentSprite.Position.Y);
            }
            
        }

		internal void OpenBag()
		{
			GetSprite().Texture = OpenSpriteTexture;
		}

		public override Symbol Copy(Reel parentReel = null)
		{
			var bagSprite = (Sprite) this._CurrentSprite.Copy();
			// A copy always shows the closed vault whatever the source sprite showed. The copy has
			// no open texture until its own CreateVaultDetails runs.
			bagSprite.Texture = TextureManager.GetTexture(SYM_PATH + "SYM_FREE_SPIN/" + "SYM_FREE_SPINS_CLOSED.png", true);

			var copy = new VaultSymbol(bagSprite, GetStatsSymbol(), parentReel)
			{
                _Dimmed = _Dimmed,
				_Highlighted = _Highlighted,
				_GraphicColour = _GraphicColour
			};

            copy.SetHorizontalAlignment(Sprite.HorizontalAlignment.Center);
            copy.OnSymbolLandOnReel += reel =>
            {
                VaultSymCount++;
                var reelsetPositionID = reel.GetReelsetPositionID() + 1;

                // Plays when 3 or more vaults have landed, on reels 1 to 3, on reel 4 as the
                // second vault, or on reel 5 as the third. Example: vaults on reels 1 and 2 each
                // play, then a third on reel 5 has count 3 and plays too.
                if (VaultSymCount >= 3 || reelsetPositionID <= 3 || (reelsetPositionID == 4 && VaultSymCount == 2)
                    || (reelsetPositionID == 5 && VaultSymCount == 3))
                {
                    AudioManager.PlayAudio("SafeStop");
                }
            };
			return copy;
		}

	    public override void Dispose()
	    {
	        // Each extra is disposed only if it was created, then nulled so the checks in
	        // UpdatePosition skip it.
	        base.Dispose();
            this.VaultButton?.Dispose();
            this.VaultButton = null;
            this.FreespinsCount?.Dispose();
	        this.FreespinsCount = null;
            this.FreespinsText?.Dispose();
	        this.FreespinsText = null;
            this.PickmeSprites?.Dispose();
	        this.PickmeSprites = null;
	    }
	}
}
