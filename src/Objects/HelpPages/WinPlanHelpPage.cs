/*
 * Builds the win plan help page: a 2-column by 3-row grid of "Silver{r}{c}Cont" cells, each with a
 * reel symbol sprite and three lines of multiplier and payout text. For each cell it takes the
 * symbol definition from the main scene's reelset. It then creates one text container per
 * multiplier, an "X5", "X4" or "X3" printer, and a payout container and printer anchored to the
 * right of each. All of these are added to the scene before Clipper applies the stored bounds.
 */
using System.Collections.Generic;
using Kraken.Core.Graphics.Sprites;
using System.Linq;
using Kraken.Core.Layout;
using Kraken.Core.Assets;
using Kraken.Core.GameLogic;
using Kraken.Core.Graphics.Animation;
using OpenTK;
using Game.Core.GameClasses.Objects;

namespace Game.Core.GameClasses.Objects.HelpPages
{
	internal class WinPlanHelpPage : BaseHelpPage
	{
		public WinPlanHelpPage(string xmlRef, Vector4 clipper) :base(xmlRef, clipper)
		{
			SilverContainers = new List<Container>();

			// There is one symbol key per cell, taken in loop order through count, so the array
			// must hold at least ROWS × COLUMNS entries.
			var symDefs = new[] {'C', 'A', 'K', 'Q', 'J', 'T'};

			var symbolSprites = new List<Sprite>();
			const int incrementx = 190;
			const int incrementy = 57;
			int count = 0;



			// Columns form the outer loop, so keys fill column 0 top to bottom first: Silver00Cont
			// gets 'C', Silver10Cont 'A', Silver20Cont 'K', then Silver01Cont 'Q', Silver11Cont
			// 'J' and Silver21Cont 'T'.
			for (int c = 0; c < COLUMNS; c++)
			{

				for (int r = 0; r < ROWS; r++)
				{

					string name = $"{"Silver"}{r}{c}{"Cont"}";

					var container = Container.GetContainerByName(name);
					SilverContainers.Add(container);
					var symbolDef = Game.MainScene.Reelset.GetSymbolDefinitions[symDefs[count]];
					
					var sprite = new Sprite(symbolDef.GetSprite().Texture)
					{
						Z = LayoutOrders.GetZValue("Help_Element_2"),
					    ParentAnchor = container.TopLeftAnchor,
					    Offset = new Vector2(-46,-5),
						ScaleOriginPercent = new Vector2(0.5f,0.5f),
						Scale = 0.8f,
						Visible = true
					};
					symbolSprites.Add(sprite);
					this.AddObjectToScene(sprite, null);
					var textContainers = new Container[ROWS];
					var printers = new TextPrinter[ROWS];
					var xTimes = new[] { "5", "4", "3" };



					// ROWS also sets the number of text lines and indexes xTimes, which has three
					// entries.
					for (int t = 0; t < ROWS; t++)
					{
						
						// The last two arguments are 190 and 15 + 57·t, which gives 15, 72 and 129
						// for the three lines.
						textContainers[t] = new Container(
														  $"NumCont{r}{c}{t}",
														   container.TopLeftAnchor, 
														  84,
														  56,
														  incrementx,
														  15 + incrementy*t);
						this.AddObjectToScene(textContainers[t], null);
						printers[t] = new TextPrinter(LayoutOrders.GetZValue("Help_Element_2"), "Graphics/Fonts/OutlinedFont")
						{
							TextContainer = textContainers[t],
							Text = $"X{xTimes[t]}",
							Visible = true
						};
						this.AddObjectToScene(printers[t], null);	

						// Payout names join the symbol's stats symbol with the multiplier; for
						// stats symbol S and t = 0 they are "S5ValueContainer" and "S5ValueText".
						string valueName = $"{symbolDef.GetStatsSymbol()}{xTimes[t]}{"ValueContainer"}";
						var payoutContainer = new Container(valueName,
						                                    textContainers[t].TopRightAnchor,
															170,
															textContainers[t].Height,
															0,
															0);
						this.AddObjectToScene(payoutContainer, null);

						var payoutPrinter = new TextPrinter(LayoutOrders.GetZValue("Help_Element_2"),
																"Graphics/Fonts/OutlinedFont")
																{
																	TextContainer = payoutContainer,
																	Name = $"{symbolDef.GetStatsSymbol()}{xTimes[t]}{"ValueText"}",
																	Text = $"{1000000}",
																	Visible = true
																};
						this.AddObjectToScene(payoutPrinter, null);
					}

					count++;

				}

			}

			Clipper();
		}

		private List<Container> SilverContainers;
		private const int ROWS = 3;
		private const int COLUMNS = 2;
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
	}
}
