/*
 * Builds the vault-pick screen from its layout: a coin-burst particle system, three bags placed
 * from the vault animations, the vault buttons, the value containers, a prize currency field and
 * an extra keypad button. The three slots use indexes 0 to 2 and are looked up by layout names
 * ending in 1 to 3, with BagOrder and BagTypes giving each slot's colour and type. The scene
 * starts hidden and does nothing per frame. Only the parameterless constructor performs this
 * setup, and Dispose null-checks the keypad button and the currency field.
 */
using Game.Core.GameClasses.Objects.CurrencyField;
using Game.Core.GameClasses.Objects.VaultFeature;
using static Game.Core.GameClasses.Stats.Data.ProgressiveData;
using Kraken.Core;
using Kraken.Core.Assets;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Graphics.Sprites.Effects;
using Kraken.Core.Input;
using Kraken.Core.Interfaces;
using Kraken.Core.Layout;
using OpenTK;
using System;
using Kraken.Core.Events;

namespace Game.Core.GameClasses.Scenes
{
    public class SVaultScene : Scene
    {
        public VaultBag[] VaultBags;
        public Vector2[] VaultBagPositions;
        public AnimSprite[] VaultBars;
        public readonly Button[] VaultButtons;
        public Sprite PickVaultText;
        
        public int PlayerVaultSelectionIndex=0;
        public VaultBag WonBag;

        public readonly string[] BagOrder;
        public readonly ProgressiveType[] BagTypes;

        public CurrencyField VaultCurrencyField;

        public Container[] VaultValueContainers;

        //ExtraKeypad ++
        int _KeypadPressed = 0;
        readonly Button _ExtraKeypadButton;

        public CpuParticleSystem BagParticles;

        public SVaultScene() : base("VaultScene")
        {
            Visible = false;

            #region Particles

            //Bag particles
            BagParticles = new CpuParticleSystem(170, 130, LayoutOrders.GetZValue("VaultCoins"))
            {
                AnimMode = CpuParticleSystem.AnimationMode.REPEATING_RANDOM,
                AnimationSpeed = 26,
                ParticleAge = 6,
                HorizontalAlign = Sprite.HorizontalAlignment.CENTER,
                VerticalAlign = Sprite.VerticalAlignment.MIDDLE,
                VelocityRange = new Vector4(-340, -1250, 340, -1650),
                Alpha = 1,
                ColourMode = CpuParticleSystem.ColourChangeMode.CONSTANT_ALPHA,
                LinearDrag = new Vector2(0, 1000),
                Scale = 0.6f
            };
            BagParticles.SetTexturePage(TextureManager.GetTexture("Graphics/GameWide/Animations/Coin/CoinBurst.png"),75,76,1,10,10);
            AddObjectToScene(BagParticles);

            #endregion
            const string filePref = "Graphics/Vault/Bags/";
            // Parallel arrays: index i pairs the bag name, which selects its textures, with its
            // progressive type.
            BagOrder = new[] { "Green", "Red", "Gold" };
            BagTypes = new[] { ProgressiveType.GREEN, ProgressiveType.RED, ProgressiveType.GOLD };

            VaultBags = new VaultBag[3];
            VaultBars = new AnimSprite[3];
            VaultBagPositions = new Vector2[3];
            //Extract bag info
            for (var i = 0; i < 3; i++)
            {
                // Fetches Vault1Animation to Vault3Animation by name and casts each one to
                // AnimSprite.
                VaultBars[i] = (AnimSprite)GetObjectFromScene("Vault" + (i + 1) + "Animation");
                VaultBars[i].CurrentFrame = 5;

                var openTexture = string.Format("{0}", filePref + BagOrder[i] + "_Open.png");
                var closedTexture = string.Format("{0}", filePref + BagOrder[i] + "_Closed.png");

                // Each bag sits at its animation's offset plus (222, 221), the sum of the two
                // vectors shown. Its position is then copied into VaultBagPositions.
                VaultBags[i] = new VaultBag(BagOrder[i], TextureManager.GetTexture(openTexture), TextureManager.GetTexture(closedTexture),
                                            VaultBars[i].Offset + new Vector2(129, 136) + new Vector2(93, 85)) {BagType = BagTypes[i]};
                VaultBagPositions[i] = VaultBags[i].Position;

                AddObjectToScene(VaultBags[i]);
            }

            PickVaultText = GetSpriteFromScene("PickVaultText");
            
            VaultButtons = new Button[3];
            for (var i = 0; i < VaultButtons.Length; i++)
            {
                VaultButtons[i] = GetButtonFromScene("Vault" + (i + 1) + "Button");
            }
            

            VaultCurrencyField = new CurrencyField(GetTextPrinterFromScene("VaultPrizeText"), TimeSpan.FromSeconds(3));

            VaultValueContainers = new Container[3];
            for (int i = 0; i < VaultValueContainers.Length; i++)
            {
                VaultValueContainers[i] = Container.GetContainerByName("VaultTextContainer" + (i + 1));
            }
            
            #region ExtraKeypad ++

            _ExtraKeypadButton = GetButtonFromScene("ExtraKeypad");
           
            // KeypadPressed runs on release, and Dispose detaches it.
            _ExtraKeypadButton.OnRelease += KeypadPressed;

            #endregion
        }

        public SVaultScene(string xmlReferenceName) : base(xmlReferenceName)
        {
        }

        public SVaultScene(ParsedPackage package) : base(package)
        {
        }

        //Extra Keypad ++
        protected void KeypadPressed(Button keypad)
        {
            // Only the first press since the last reset starts the trip. The button slides by
            // (1000, 250) over 1.5 s, waits 2 s and slides back, and only then is the counter
            // cleared, so presses during the roughly five-second round trip just raise the
            // counter.
            if (++_KeypadPressed == 1)
            {
                Vector2 startPos = keypad.Offset;
                Vector2 endPos = keypad.Offset + new Vector2(1000, 250);

                AnimationController.AddTranslatableOffsetAction(keypad, startPos,
                    endPos, 1.5f, TAction.AnimType.EaseIn,
                    TAction.AnimType.EaseIn, () =>
                    {
                        new TimedCallback(TimeSpan.FromSeconds(2), () =>
                        {
                            AnimationController.AddTranslatableOffsetAction(keypad, endPos,
                                startPos, 1.5f, TAction.AnimType.EaseIn,
                                TAction.AnimType.EaseIn, () =>
                                {
                                    _KeypadPressed = 0;
                                });
                        });
                    });
            }    
        }

        public override void Dispose()
        {
            _ExtraKeypadButton?.OnRelease -= KeypadPressed;

            VaultCurrencyField?.Dispose();

            base.Dispose();
        }

        public override void Update(TimeSpan timeSinceLastUpdate)
        {
            // Empty
        }
    }
}
