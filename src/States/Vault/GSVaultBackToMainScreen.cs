/*
 * Leaves the vault feature. On entry it resets the progressive pot that was won, picks the state
 * that follows the fade back to the main scene, and fades the bank and pot overlays back in. On
 * exit it undoes GSSwitchToVaultScene by disposing the vault scene and unloading its asset pack.
 * It also restarts the free-spins music if free spins are still running and credits the
 * hundred-times achievement.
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
    using Kraken.Core.Social;
    using global::Game.Core.GameClasses.Objects.Achievements;
    using global::Game.Core.GameClasses.Objects.VaultFeature;
    using global::Game.Core.GameClasses.Objects.CurrencyField;
    using global::Game.Core.GameClasses.States.Freespins;
    using global::Game.Core.GameClasses.Stats.Data;

    /// <summary>
    ///     Game state that fades from the vault scene back to the main scene
    /// </summary>
    public class GSVaultBackToMainScreen : TemplateState<GSVaultBackToMainScreen>
    {
        #region Methods

        /// <summary>
        ///     Called when entering this game state
        /// </summary>
        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;

            // The pot type comes from the current round model, so the pot reset is the one this
            // round paid out.
            ProgressiveData.ResetPot(Game.GameController.CurrentRoundModel.GetProgressiveTypeWon());

            List<Scene> mainScene = new List<Scene> { Game.MainScene };

            // Set game state
            GameState nextState = null;
            // Order matters: a round that triggers free spins takes this first branch even if it
            // is also in free spins. The rolling-features progress grows on each trigger and is
            // reset only when the round leads to GSPreEndGame.
            if (Game.GameController.CurrentRoundModel.FreeSpinsTriggered())
            {
                SocialManager.IncrementAchievementProgress(Achievements.RollingFeatures, 1);
                nextState = TemplateState<GSFreespinsPickVault>.Instance;
            }
            else if (Game.GameController.CurrentRoundModel.InFreeSpins())
            {
                nextState = TemplateState<GSFreespinsNewRound>.Instance;
            }
            else
            {
                SocialManager.ResetProgress(Achievements.RollingFeatures);
                nextState = TemplateState<GSPreEndGame>.Instance;
            }

            #region GSFade Setup
            GameStateService.StartState(new Fader(this, nextState, TimeSpan.FromSeconds(0.5), null, mainScene));

            // fade the foreground slot items back in
            var allAlphables = new List<IAlphable>();
            allAlphables.AddRange(Game.MainScene.SwagBanks);
            allAlphables.AddRange(Game.MainScene.PotCurrencyFields.Select(cf => cf.CurrencyText));

            // Mirrors the fade-out in GSSwitchToVaultScene, with alpha going from 0 to 1 over 0.4
            // s.
            AnimationController.AddAlphaAction(allAlphables, 0f, 1f, 0.4f);
            #endregion
        }

        protected override void OnExit()
        {
            // The scene is disposed before its asset pack is unloaded. Setting the field to null
            // afterwards makes a second exit skip the dispose and leaves room for a new scene on
            // the next vault feature.
            Game.VaultScene?.Dispose();
            Game.VaultScene = null;
            AssetPack.UnloadAssetPack("Vault");

            // A feature win above 100x the stake counts towards the achievement
            Kraken.Core.Platform.Currency stakeIn = Game.GameController.StakeController.CurrentStake * 100;
            if (Game.GameController.CurrentRoundModel.InFreeSpins())
            {
                // Brings back the music that GSSwitchToVaultScene stopped, but only while the
                // round is still in free spins and the music is not already playing.
                if (!AudioManager.IsAudioPlaying("FreespinsMusic"))
                {
                    AudioManager.PlayAudio("FreespinsMusic", -1, 1f, 1f, true);
                }
            }
            if (Game.GameController.CurrentRoundModel.GetProgressiveAmountWon() > stakeIn)
            {
                SocialManager.IncrementAchievementProgress(Achievements.HundredTimesFeature, 1);
            }
            base.OnExit();
        }
        #endregion
    }
}
