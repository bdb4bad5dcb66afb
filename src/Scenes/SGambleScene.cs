/*
 * Configures a pie-shaped gamble screen by handing the base PieGambleScene its sprites, textures,
 * buttons, draw depths, font and text container names through overrides. The constructor sets the
 * background depth, calls SwapColours and shows the scene. It also gives the main scene's winnings
 * field a half-second animation and subscribes to spin completion so that field follows each
 * result. Init places and scales the pie. Dispose sets the winnings animation time back to zero
 * before the base scene is disposed.
 */
namespace Game.Core.GameClasses.Scenes
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    using Kraken.Core.Assets;
    using Kraken.Core.GameLogic;
    using Kraken.Core.GameLogic.Gambles;
    using Kraken.Core.Graphics.Sprites;
    using Kraken.Core.Input;
    using Kraken.Core.Layout;
    using Kraken.Core.Platform;
    using GameClasses.Objects;

    using OpenTK;

    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Reviewed.")]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed.")]
    public class SGambleScene : PieGambleScene
    {
        /// <summary>
        /// Prefix for every button image and result texture built in this class; for example
        /// "Graphics/Gamble/" + "GAMBLE_PLUS_ON.png".
        /// </summary>
        private const string GAMBLE_ROOT = "Graphics/Gamble/";
        /// <summary>
        /// Handed to the base scene through GetPieRadius; the drawn pie is also scaled by PIE_SCALE
        /// in Init.
        /// </summary>
        private const float PIE_RADIUS = 255f;
        /// <summary>
        /// Assigned to Pie.Scale in Init, so the pie is drawn 10% larger than its source size.
        /// </summary>
        private const float PIE_SCALE = 1.1f;

        /// <summary>
        /// Shared by the collect and save buttons, which flash faster than the gamble button at 250
        /// ms.
        /// </summary>
        private const int BUTTON_FLASH_INTERVAL = 90; // in milliseconds.
        private const int GAMBLE_FLASH_INTERVAL = 250; // in milliseconds.

        public SGambleScene()
            : base("GambleScene")
        {
            // The background's draw depth comes from the named "GambleBackground" layout order, so
            // it stacks with the other named Gamble layers.
            this._Background.SetZ(LayoutOrders.GetZValue("GambleBackground"));
            this.SwapColours();
            this.Visible = true;

            // This half-second animation time applies to the shared main-scene field only while
            // the gamble scene exists; Dispose sets it back to TimeSpan.Zero.
            Game.MainScene.WinningsCurrencyField.AnimationTime = TimeSpan.FromSeconds(0.5);
            this.OnSpinComplete += (win, totalWinnings) =>
                {
                    if (win)
                    {
                        // On a win the field changes by the difference from its CurrentTotal, so
                        // it ends at totalWinnings; with CurrentTotal 200 and totalWinnings 500 it
                        // changes by 300.
                        Game.MainScene.WinningsCurrencyField.ChangeValueBy((long)totalWinnings - Game.MainScene.WinningsCurrencyField.CurrentTotal);
                    }
                    else
                    {
                        // On a loss the field is zeroed and reset, then set to the amount from
                        // GetSaveAmount, with true as the second argument.
                        Game.MainScene.WinningsCurrencyField.FakeValue = 0;
                        Game.MainScene.WinningsCurrencyField.Reset();
                        Game.MainScene.WinningsCurrencyField.ChangeValueBy((long)GetSaveAmount(), true);
                    }
                };
        }
        protected override string GetGambleFontName()
        { return "Graphics/Fonts/OutlinedFont"; }

        protected override Sprite GetRedTextSprite()
        { return this.GetSpriteFromScene("GambleButton_RedText"); }

        protected override Sprite GetBlackTextSprite()
        { return this.GetSpriteFromScene("GambleButton_BlackText"); }

        protected override Sprite GetSpinnerSprite()
        { return this.GetSpriteFromScene("GambleButton_PieSpinner"); }

        protected override Sprite GetOverlaySprite()
        { return this.GetSpriteFromScene("GambleButton_Overlay"); }

        protected override Sprite GetBackgroundGraphic()
        { return this.GetSpriteFromScene("GambleScreen_Background"); }

        protected override float GetPieRadius()
        { return PIE_RADIUS; }

        /// <summary>
        /// Fixed cap returned to the base scene; the integer 1,000,000,000 is converted implicitly
        /// to Currency.
        /// </summary>
        public override Currency GetMaxWin()
        { return 1000000000; }
        protected override Button CreatePlusButton()
        {

            // The plus button uses the ON image for the first two sprite slots and the OFF image
            // for the last two, so it has no separate grey look. Its position comes from the named
            // layout container.
            return new Button(LayoutOrders.GetZValue("GambleButton"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_PLUS_ON.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_PLUS_ON.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_PLUS_OFF.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_PLUS_OFF.png"),
                null,
                Container.GetContainerByName("Container_GambleButton_Plus"),
                "GambleButton_Plus");
        }

        protected override Button CreateNegativeButton()
        {
            return new Button(LayoutOrders.GetZValue("GambleButton"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_MINUS_ON.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_MINUS_ON.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_MINUS_OFF.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_MINUS_OFF.png"),
                null,
                Container.GetContainerByName("Container_GambleButton_Minus"),
                "GambleButton_Minus");
        }

        protected override Button CreateCollectButton()
        {
            // Built like the plus button, but kept in a local so its flash interval can be set
            // before it is returned.
            Button collectButton = new Button(LayoutOrders.GetZValue("GambleButton"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_COLLECT_ON.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_COLLECT_ON.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_COLLECT_OFF.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_COLLECT_OFF.png"),
                null,
                Container.GetContainerByName("Container_GambleButton_Collect"),
                "GambleButton_Collect");
            collectButton.FlashInterval = TimeSpan.FromMilliseconds(BUTTON_FLASH_INTERVAL);
            return collectButton;
        }

        protected override Button CreateGambleButton()
        {
            // Unlike the other buttons, the second sprite slot holds a GREY image, so this button
            // has a distinct look in that state.
            Button gambleButton = new Button(LayoutOrders.GetZValue("GambleButton"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_GAMBLE_ON.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_GAMBLE_GREY.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_GAMBLE_OFF.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_GAMBLE_OFF.png"),
                null,
                Container.GetContainerByName("Container_GambleButton_Gamble"),
                "GambleButton_Gamble");
            // Flashes at 250 ms, slower than the 90 ms used by collect and save.
            gambleButton.FlashInterval = TimeSpan.FromMilliseconds(GAMBLE_FLASH_INTERVAL);
            return gambleButton;

        }

        protected override Button CreateSaveButton()
        {
            Button saveButton = new Button(LayoutOrders.GetZValue("GambleButton"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_SAVE_ON.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_SAVE_ON.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_SAVE_OFF.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_SAVE_OFF.png"),
                null,
                Container.GetContainerByName("Container_GambleButton_Save"),
                "GambleButton_Save");
            saveButton.FlashInterval = TimeSpan.FromMilliseconds(BUTTON_FLASH_INTERVAL);
            return saveButton;
        }

        protected override Button CreateSwapButton()
        {
            // The swap button shows RED in the first slot and BLACK in the third, with GREY in the
            // second and fourth.
            return new Button(LayoutOrders.GetZValue("GambleButton"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_SWAP_RED.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_SWAP_GREY.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_SWAP_BLACK.png"),
                new Sprite(GAMBLE_ROOT + "GAMBLE_SWAP_GREY.png"),
                null,
                Container.GetContainerByName("Container_GambleButton_Swap"),
                "GambleButton_Swap");
        }

        /// <summary>
        /// Each depth hook returns a named layout order, so the pie background, spinner, overlay
        /// and text stack in the order that LayoutOrders defines.
        /// </summary>
        protected override int CreateGamblePieZ()
        { return LayoutOrders.GetZValue("GambleSpinnerBackground"); }

        protected override int CreateGambleOverlayZ()
        { return LayoutOrders.GetZValue("GambleOverlay"); }

        protected override int CreateGambleSpinnerZ()
        { return LayoutOrders.GetZValue("GambleSpinner"); }

        protected override int CreateTextZ()
        { return LayoutOrders.GetZValue("GambleText"); }

        protected override void Init()
        {
            // The pie is attached to the "GambleRoot" anchor, scaled by PIE_SCALE, and offset by
            // the position of the "PieGamble" container, which is read with true as the argument.
            this.Pie.ParentAnchor = Anchor.GetAnchorByName("GambleRoot", true);
            this.Pie.Scale = PIE_SCALE;
            this.Pie.SetOffset(Container.GetContainerByName("PieGamble").GetPosition(true));
            this.Pie.Visible = true;
        }

        /// <summary>
        /// Nothing extra is loaded here; sprites and textures are requested through the Get and
        /// Create overrides.
        /// </summary>
        protected override void LoadContent()
        {
        }

        protected override Texture CreateTextureRedLose()
        {
            // All four result textures are read from GAMBLE_ROOT with true as the second argument;
            // each combines a colour with a win or lose outcome.
            return TextureManager.GetTexture(GAMBLE_ROOT + "GAMBLE_RED_LOSE.png", true);
        }
        protected override Texture CreateTextureRedWin()
        {
            return TextureManager.GetTexture(GAMBLE_ROOT + "GAMBLE_RED_WIN.png", true);
        }
        protected override Texture CreateTextureBlackLose()
        {
            return TextureManager.GetTexture(GAMBLE_ROOT + "GAMBLE_BLACK_LOSE.png", true);
        }
        protected override Texture CreateTextureBlackWin()
        {
            return TextureManager.GetTexture(GAMBLE_ROOT + "GAMBLE_BLACK_WIN.png", true);
        }

        /// <summary>
        /// These four hooks give the base scene the names of the layout containers where the
        /// collect, gamble, saved and stake amounts are printed.
        /// </summary>
        protected override string GetCollectAmountTextContainerName()
        {
            return "Container_Gamble_Collect";
        }

        protected override string GetGambleAmountTextContainerName()
        {
            return "Container_Gamble_GambleAmount";
        }

        protected override string GetSavedAmountTextContainerName()
        {
            return "Container_Gamble_Save";
        }

        protected override string GetStakeAmountTextContainerName()
        {
            return "Container_Gamble_Stake";
        }

        public override void Dispose()
        {
            // Returns the shared winnings field to instant changes before base disposal, undoing
            // the constructor's setting.
            Game.MainScene.WinningsCurrencyField.AnimationTime = TimeSpan.Zero;
            base.Dispose();
        }
    }
}
