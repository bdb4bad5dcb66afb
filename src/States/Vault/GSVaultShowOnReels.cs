/*
 * Runs on the reels when the vault feature starts. It locks the start and autoplay buttons, turns
 * autoplay off, and collects each window symbol whose stats symbol is 'G' and that is a
 * SwagBagSymbol. Each such bag is lifted, bounced, opened and made to spray coin and note
 * particles. One second after the particles stop, that bag's chain moves the game to
 * GSSwitchToVaultScene.
 */
namespace Game.Core.GameClasses.States.Vault
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Kraken.Core;
    using Kraken.Core.Assets;
    using Kraken.Core.Audio;
    using Kraken.Core.Events;
    using Kraken.Core.GameLogic.States;
    using Kraken.Core.Graphics.Animation;
    using Kraken.Core.Graphics.Animation.Actions;
    using Kraken.Core.Graphics.Sprites;
    using Kraken.Core.Graphics.Sprites.Effects;
    using Kraken.Core.Interfaces;
    using Kraken.Core.Layout;
    using OpenTK;
    using global::Game.Core.GameClasses.Objects.Reels.Symbols;

    public class GSVaultShowOnReels : TemplateState<GSVaultShowOnReels>
    {
        #region Methods

        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;

            Game.MainScene.StartButton.State =
                Kraken.Core.Input.Button.ButtonState.LockedActivated;
            Game.MainScene.StartButton.InputEnabled = false;

            // The 'G' filter runs first, and OfType then drops any 'G' symbol that is not a
            // SwagBagSymbol.
            List<SwagBagSymbol> bags =
                Game.MainScene.Reelset.GetReels().SelectMany(reel => reel.GetWindowSymbols().Where(s => s.GetStatsSymbol() == 'G')).OfType<SwagBagSymbol>().ToList();

            // Animate in anticipation of the vault feature
            Vector2 modPos = new Vector2(0, 30);
            AudioManager.PlayAudio("BagsOpen");
            foreach (SwagBagSymbol bag in bags)
            {
                // Each bag sprite moves to 30 less in Y over 0.2 s. The bounce then starts from
                // that new position, so its end point, position plus modPos, is where the sprite
                // began.
                AnimationController.AddTranslatableAction(bag.GetSprite(), bag.GetSprite().Position,
                    bag.GetSprite().Position - modPos, 0.2f, TAction.AnimType.Linear, TAction.AnimType.Linear, () =>
                    {
                        AnimationController.AddBouncingAction(bag.GetSprite(), 50, 0.5f, bag.GetSprite().Position, bag.GetSprite().Position + modPos);
                        // Per bag, the chain runs 0.2 s of movement, 0.3 s before opening, 0.5 s
                        // of emission and 1.0 s of waiting, so the state change comes about 2 s
                        // after entry.
                        new TimedCallback(TimeSpan.FromSeconds(0.3), () =>
                        {
                            bag.OpenBag();

                            // Two separate systems are built per bag, one for each texture, each
                            // from its own CreateBagParticles call.
                            CpuParticleSystem coins = CreateBagParticles(bag.GetSprite(), TextureManager.GetTexture("Graphics/GameWide/Reelscreen/Coin.png", true));
                            CpuParticleSystem notes = CreateBagParticles(bag.GetSprite(), TextureManager.GetTexture("Graphics/GameWide/Reelscreen/Note.png", true));
                            coins.Emitting = true;
                            notes.Emitting = true;
                            new TimedCallback(TimeSpan.FromSeconds(0.5), () =>
                            {
                                coins.Emitting = false;
                                notes.Emitting = false;
                                new TimedCallback(TimeSpan.FromSeconds(1.0), () =>
                                {
                                    SetNextGameState(TemplateState<GSSwitchToVaultScene>.Instance);
                                });
                            });
                        });
                    });
            }
            Game.MainScene.AutoplayButton.InputEnabled = false;
            Game.MainScene.AutoplayButton.State = Kraken.Core.Input.Button.ButtonState.LockedActivated;
            Game.GameController.AutoplayActive = false;
        }

        /// <summary>
        /// Builds a new particle system on each call. Both spawn vectors are (-20, 80), so
        /// SpawnRange becomes (-20, 80, -20, 80), and the emitter sits 10 less in X and 30 less in
        /// Y than the bag's position.
        /// </summary>
        protected CpuParticleSystem CreateBagParticles(Sprite bag, Texture particleTexture)
        {
            CpuParticleSystem coins = new CpuParticleSystem(12, 20, LayoutOrders.GetZValue("Particles"))
            {
                ParticleAge = 0.4f,
                AnimMode = CpuParticleSystem.AnimationMode.UntilColourFade,
                Texture = particleTexture,
                Visible = true,
                ColourMode = CpuParticleSystem.ColourChangeMode.AlphaFade
            };

            Vector2 scale = new Vector2(-20, 80);
            Vector2 scale2 = new Vector2(-20, 80);
            coins.Position = bag.Position - new Vector2(10, 30);
            coins.SpawnRange = new Vector4(scale.X, scale.Y, scale2.X, scale2.Y);
            coins.VelocityRange = new Vector4(-300, -250, 300, -650);
            coins.LinearDrag = new Vector2(0, 3000);
            return coins;
        }

        #endregion
    }
}
