/*
 * Builds one row of a scrolling store list and starts the purchase of its product when the row is
 * tapped. The constructor creates a background button and text printers for the base credits, the
 * price and, when the option has a bonus, a red strike line, a percentage and the boosted total.
 * Every sprite is anchored to the row's container and clipped to the list's rectangle, so parts
 * scrolled outside the list are not drawn. A release starts a purchase only when the button is
 * lit, the list is still and the row lies inside the list. Disable and Enable grey out and restore
 * the tints, and Alpha fades every sprite together.
 */
using System;
using System.Globalization;
using Kraken.Core.Assets;
using Kraken.Core.GameLogic;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Input;
using Kraken.Core.Interfaces;
using Kraken.Core.Layout;
using Kraken.Core.Platform;
using Game.Core.GameClasses.States;
using Game.Core.GameClasses.States.Options.Store;
using Game.Core.Classes.Store;
using PurchaseManager = Kraken.Core.Platform.IAP.PurchaseManager;

using OpenTK;

namespace Game.Core.GameClasses.Objects.Store
{
	/// <summary>
	/// <para>Holds the sprites needed to display the store item.</para>
	/// </summary>
	public sealed class StoreElement : GameObject, IAlphable
	{
		public StoreOption Option { get; }
		public PurchaseManager.Product Product => _Product;

	    private readonly ContainerList _ContainerList;
		private readonly Button _Background;
		private readonly TextPrinter _PreviousCreditPrinter;
		private readonly Sprite _CrossedOutLine;
		private readonly TextPrinter _PercentPrinter;
		private readonly TextPrinter _NewCreditPrinter;
		private readonly TextPrinter _PricePrinter;
		private readonly PurchaseManager.Product _Product;

		/// <summary>
		/// <para>Construct a new store element.</para>
		/// <para>Creates and holds the required sprites to display the option.</para>
		/// </summary>
		/// <param name="list">The list that holds this element.</param>
		/// <param name="elementContainer">The container this element operates in.</param>
		/// <param name="option">The relevant store option for this element.</param>
		/// <param name="product">The product associated with this element.</param>
		public StoreElement(ContainerList list, Container elementContainer, StoreOption option, PurchaseManager.Product product) : base(true)
		{
			Option = option;

			_ContainerList = list;
			_Product = product;

			// The row and all its sprites share the container's top-left anchor, so every Offset
			// below is measured from the container's corner.
			ParentAnchor = elementContainer.TopLeftAnchor;

			// The clipper rectangle is the list's anchor position plus the list's width and
			// height, the same rectangle given to every sprite in this row.
			_Background = new Button(LayoutOrders.GetZValue("PopupElement"), new Sprite(TextureManager.GetTexture("Graphics/OptionsMenu/STORE_MENU_BUTTON.png")))
			{
				ParentAnchor = elementContainer.TopLeftAnchor,
				ClipperState = true,
				ClipperBounds = new Vector4(list.ParentAnchor.X, list.ParentAnchor.Y, list.Width, list.Height),
				InputEnabled = true,
				Offset = new Vector2(30.0f, 0.0f),
				Visible = true
			};
			// This handler stays attached for the element's lifetime and is detached again in
			// Dispose.
			_Background.OnRelease += OnPurchaseRelease;

			// The credit amount is formatted with the NONE region, unlike the price, which follows
			// the device region; its Y offset is half the container height plus 20, so a 100-high
			// container gives 70.
			_PreviousCreditPrinter = new TextPrinter(LayoutOrders.GetZValue("PopupElementTitle"), "Graphics/Fonts/OutlinedFont")
			{
				ParentAnchor = elementContainer.TopLeftAnchor,
				VerticalAlign = Sprite.VerticalAlignment.CENTRE,
				Offset = new Vector2(80.0f, elementContainer.Height / 2.0f + 20.0f),
				Text = string.Format("{0} CREDITS", option.OldValue.ToString(Currency.SupportedRegion.NONE)),
				Scale = 0.55f,
				Colour = Colour.White,
				ClipperState = true,
                ClipperBounds =  new Vector4(list.ParentAnchor.X, list.ParentAnchor.Y, list.Width, list.Height),
                Visible = true
            };
			AddSprite(_PreviousCreditPrinter);

			// The strike line, percentage and new-total printers exist only when Extra is above
			// zero; otherwise these fields stay null, which is why Disable and Enable test each
			// one for null.
			if (option.Extra > 0)
			{
				// A white pixel is stretched to the old-credit text's drawn width (Width times
				// ScaleX, read after that text and scale are set) and 6 high, tinted red, and
				// given the same offset and vertical centring so it crosses the text out.
				_CrossedOutLine = new Sprite(LayoutOrders.GetZValue("PopupElementLine"), TextureManager.GetWhitePixel())
				{
                    ParentAnchor = elementContainer.TopLeftAnchor,
                    Offset = _PreviousCreditPrinter.Offset,
					VerticalAlign = Sprite.VerticalAlignment.CENTRE,
					Width = _PreviousCreditPrinter.Width * _PreviousCreditPrinter.ScaleX,
					Height = 6.0f,
					Colour = Colour.Red,
                    ClipperState = true,
                    ClipperBounds = new Vector4(list.ParentAnchor.X, list.ParentAnchor.Y, list.Width, list.Height),
                    Visible = true
                };
				AddSprite(_CrossedOutLine);

				// Right-aligned at x = 845, so its text ends just left of the new-total text,
				// which starts at x = 890.
				_PercentPrinter = new TextPrinter(LayoutOrders.GetZValue("PopupElementTitle"), "Graphics/Fonts/OutlinedFont")
				{
					ParentAnchor = elementContainer.TopLeftAnchor,
					VerticalAlign = Sprite.VerticalAlignment.CENTRE,
					HorizontalAlign = Sprite.HorizontalAlignment.RIGHT,
					Offset = new Vector2(845f, elementContainer.Height / 2.0f + 20.0f),
					Text = $"+{option.Extra}% FREE",
					Scale = 0.55f,
					Colour = Colour.White,
					ClipperState = true,
                    ClipperBounds = new Vector4(list.ParentAnchor.X, list.ParentAnchor.Y, list.Width, list.Height),
                    Visible = true
                };
				AddSprite(_PercentPrinter);

				_NewCreditPrinter = new TextPrinter(LayoutOrders.GetZValue("PopupElementTitle"), "Graphics/Fonts/OutlinedFont")
				{
                    ParentAnchor = elementContainer.TopLeftAnchor,
                    VerticalAlign = Sprite.VerticalAlignment.CENTRE,
					Offset = new Vector2(890f, elementContainer.Height / 2.0f + 20.0f),
					Text = $"= {option.FinalValue.ToString(Currency.SupportedRegion.NONE)} CREDITS",
					Scale = 0.55f,
					Colour = Colour.White,
                    ClipperState = true,
                    ClipperBounds = new Vector4(list.ParentAnchor.X, list.ParentAnchor.Y, list.Width, list.Height),
                    Visible = true
                };
				AddSprite(_NewCreditPrinter);
			}

			// Anchored to the container's top-right corner with a negative X offset, so the
			// right-aligned price ends 170 units in from the right edge.
			_PricePrinter = new TextPrinter(LayoutOrders.GetZValue("PopupElementTitle"), "Graphics/Fonts/OutlinedFont")
			{
                ParentAnchor = elementContainer.TopRightAnchor,
                VerticalAlign = Sprite.VerticalAlignment.CENTRE,
				HorizontalAlign = Sprite.HorizontalAlignment.RIGHT,
				Offset = new Vector2(-170.0f, elementContainer.Height / 2.0f + 20.0f),
				Scale = 0.7f,
				Text = GetFormattedPrice(_Product.Price),
                ClipperState = true,
                ClipperBounds = new Vector4(list.ParentAnchor.X, list.ParentAnchor.Y, list.Width, list.Height),
                Visible = true
            };
			AddSprite(_PricePrinter);

			Visible = true;
		}

       
        /// <summary>
        /// Nothing to do per frame; every sprite is placed through its anchor and offset.
        /// </summary>
        public override void Update(TimeSpan timeSinceLastUpdate)
		{
		}

		/// <summary>
		/// Picks the currency format from the device region's currency symbol: "£" gives GBP, "€"
		/// gives EUR, "$" gives USD, and any other symbol uses the parameterless ToString.
		/// </summary>
		public string GetFormattedPrice(Currency price)
		{
			switch (RegionInfo.CurrentRegion.CurrencySymbol)
			{
				case "€":
					return price.ToString(Currency.SupportedRegion.EUR);
				case "$":
					return price.ToString(Currency.SupportedRegion.USD);
				case "£":
					return price.ToString(Currency.SupportedRegion.GBP);
				default:
					return price.ToString();
			}
		}

		/// <summary>
		/// <para>Called when the store element is pressed.</para>
		/// <para>Triggers a purchase to be initiated.</para>
		/// </summary>
		public void OnPurchaseRelease(Button btn)
		{
			// A release counts only when the button is lit and the list is not scrolling, so a
			// release that ends a scroll does not buy anything.
			if (!btn.Lit || _ContainerList.IsMoving())
				return;
			if (_Background == null)
				return;

			// Rejects rows outside the list: the row's Y plus the button's hit-box height must not
			// be less than the list's Y, and its Y plus 10 must not exceed the list's Y plus
			// height; with the list at Y 100 and height 500, a row at Y 595 gives 605 > 600 and is
			// ignored.
			if (Position.Y + _Background.HitBoxHeight < _ContainerList.Y || Position.Y + 10 > _ContainerList.Y + _ContainerList.Height)
				return;
			// The purchase runs through the shared instance of the store wait state, which
			// receives this row's product.
			TemplateState<GSStoreWaitInput>.Instance.StartPurchase(_Product);
		}

		/// <summary>
		/// <para>Remove listeners.</para>
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			// The background was never passed to AddSprite, so it is detached and released here
			// apart from the base sprites.
			_Background.OnRelease -= OnPurchaseRelease;
			_Background?.Dispose();
		}

		/// <summary>
		/// <para>Disable the button on this element.</para>
		/// </summary>
		public void DisableClicking()
		{
			// Only stops input; the tint is unchanged, and only Enable turns input back on.
			_Background.InputEnabled = false;
		}

		/// <summary>
		/// <para>Disable the sprites on this element.</para>
		/// </summary>
		public void Disable()
		{
			// Greys every sprite at half brightness while keeping the current Alpha; Disable does
			// not turn off input.
			if (_Background != null)
			{
				_Background.Colour = new Colour(0.5f, 0.5f, 0.5f, Alpha);
			}
			if (_PreviousCreditPrinter != null)
			{
				_PreviousCreditPrinter.Colour = new Colour(0.5f, 0.5f, 0.5f, Alpha);
			}
			if (_CrossedOutLine != null)
			{
				// The strike line's red is combined with the grey rather than replaced by it.
				_CrossedOutLine.Colour = Colour.Red * new Colour(0.5f, 0.5f, 0.5f, Alpha);
			}
			if (_PercentPrinter != null)
			{
				_PercentPrinter.Colour = new Colour(0.5f, 0.5f, 0.5f, Alpha);
			}
			if (_NewCreditPrinter != null)
			{
				_NewCreditPrinter.Colour = new Colour(0.5f, 0.5f, 0.5f, Alpha);
			}
			if (_PricePrinter != null)
			{
				_PricePrinter.Colour = new Colour(0.5f, 0.5f, 0.5f, Alpha);
			}
		}

		/// <summary>
		/// <para>Enable the sprites on this element.</para>
		/// </summary>
		public void Enable()
		{
			// Turns input back on and restores the tints set in the constructor, white for text
			// and background and red for the strike line.
			if (_Background != null)
			{
				_Background.InputEnabled = true;
				_Background.Colour = Colour.White;
			}
			if (_PreviousCreditPrinter != null)
			{
				_PreviousCreditPrinter.Colour = Colour.White;
			}
			if (_CrossedOutLine != null)
			{
				_CrossedOutLine.Colour = Colour.Red;
			}
			if (_PercentPrinter != null)
			{
				_PercentPrinter.Colour = Colour.White;
			}
			if (_NewCreditPrinter != null)
			{
				_NewCreditPrinter.Colour = Colour.White;
			}
			if (_PricePrinter != null)
			{
				_PricePrinter.Colour = Colour.White;
			}
		}

		/// <summary>
		/// Starts at zero, so until Alpha is set, the tints from Disable carry zero alpha.
		/// </summary>
		private float _Alpha = 0.0f;
		public float Alpha
		{
			set
			{
				_Alpha = value;
				// Every sprite added with AddSprite takes the value, then the background is set on
				// its own because it is not in that list.
				foreach (Sprite sprite in _ObjectsSprites)
				{
					sprite.Alpha = value;
				}
				_Background.Alpha = value;
			}
			get { return _Alpha; }
		}
	}
}
