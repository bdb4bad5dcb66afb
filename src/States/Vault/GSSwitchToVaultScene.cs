/*
 * Starts the vault feature from the main scene. It loads the "Vault" asset pack, builds a new
 * vault scene into Game.VaultScene and starts a half-second Fader towards GSVaultStart. At the
 * same time it fades the bank and pot currency overlays out and stops the free-spins music, and
 * GSVaultBackToMainScreen later reverses each of these steps.
 */
namespace Game.Core.GameClasses.States.Vault
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Kraken.Core;
    using Kraken.Core.Assets;
    using Kraken.Core.Audio;
    using Kraken.Core.GameLogic.States;
    using Kraken.Core.GameLogic.States.BuiltIn;
    using Kraken.Core.Graphics.Animation;
    using Kraken.Core.Graphics.Sprites;
    using Kraken.Core.Interfaces;
    using Kraken.Core.Layout;
    using global::Game.Core.GameClasses.Scenes;

    /// <summary>
    ///     Game state that loads the vault scene and fades over to it
    /// </summary>
    public class GSSwitchToVaultScene : TemplateState<GSSwitchToVaultScene>
    {
        #region Methods

        /// <summary>
        ///     Called when entering this game state
        /// </summary>
        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;

            // The pack is loaded before the scene is built, and GSVaultBackToMainScreen.OnExit
            // unloads it by the same "Vault" key.
            AssetPack.LoadAssetPack("Content/Graphics/Vault.pack", "Vault");

            Game.VaultScene = new SVaultScene();

            var vaultScenes = new List<Scene> { Game.VaultScene };
            GameStateService.StartState(new Fader(this, TemplateState<GSVaultStart>.Instance, TimeSpan.FromSeconds(0.5), null, vaultScenes));

            // fade slot scene out & the foreground slot items
            var alphables = new List<IAlphable>();
            alphables.AddRange(Game.MainScene.SwagBanks);
            alphables.AddRange(Game.MainScene.PotCurrencyFields.Select(cf => cf.CurrencyText));

            // Alpha goes from 1 to 0 over 0.4 s, a little shorter than the 0.5 s scene fade.
            AnimationController.AddAlphaAction(alphables, 1f, 0f, 0.4f);
            AudioManager.StopAudio("FreespinsMusic");
        }

        #endregion
    }
}
