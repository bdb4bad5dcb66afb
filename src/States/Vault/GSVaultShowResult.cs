/*
 * Pays out the progressive win inside the vault scene. The player's chosen bag animates and emits
 * particles while the vault currency field counts up by the amount won over 4 s; when that count
 * finishes, the particles stop and the state moves to GSVaultTransferWinnings. After 2 s, a timed
 * callback drops coins unless gamble or free spins are active, and it resets the bags' Z order.
 * The same entry also records which pot was won and updates the pot achievements.
 */
namespace Game.Core.GameClasses.States.Vault
{
    using System;
    using Kraken.Core;
    using Kraken.Core.Audio;
    using Kraken.Core.Events;
    using Kraken.Core.GameLogic;
    using Kraken.Core.GameLogic.States;
    using Kraken.Core.Graphics.Animation;
    using Kraken.Core.Graphics.Sprites.Effects;
    using Kraken.Core.Layout;
    using Kraken.Core.Social;
    using OpenTK;
    using global::Game.Core.GameClasses.Objects;
    using global::Game.Core.GameClasses.Objects.Achievements;
    using global::Game.Core.GameClasses.Objects.VaultFeature;
    using global::Game.Core.GameClasses.States.Freespins;
    using global::Game.Core.GameClasses.Stats.Data;
    using System.Linq;

    public class GSVaultShowResult : TemplateState<GSVaultShowResult>
    {
        #region Methods

        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;

            // The bag is taken by the player's selection index, the same index whose bar
            // GSVaultOpenVault played first.
            VaultBag winBag = Game.VaultScene.VaultBags[Game.VaultScene.PlayerVaultSelectionIndex];
            winBag.Animating = true;

            Kraken.Core.Platform.Currency totalWon = Game.GameController.CurrentRoundModel.GetProgressiveAmountWon();

            Game.VaultScene.BagParticles.Position = winBag.CoinOpeningPosition;
            Game.VaultScene.BagParticles.SpawnRange = new Vector4(-20, 0, 30, 150);
            Game.VaultScene.BagParticles.Visible = true;
            Game.VaultScene.BagParticles.Emitting = true;

            Game.VaultScene.VaultCurrencyField.Visible = true;

            new TimedCallback(TimeSpan.FromSeconds(2), () =>
            {
                if (!Game.GameController.GambleActive && !Game.GameController.CurrentRoundModel.InFreeSpins()) //We don't want coins with free spins
                {
                    Cashbox.CreateCoins((long) totalWon, winBag.CoinOpeningPosition, Vector2.Zero,
                        new Vector4(-80, -250, 80, -90), true);
                }
                foreach (var bag in Game.VaultScene.VaultBags)
                {
                    bag.SetZ(LayoutOrders.GetZValue("VaultBags"));
                }
            });

            AudioManager.PlayAudio("VaultBagPay");
            Game.VaultScene.VaultCurrencyField.AnimationTime = TimeSpan.FromSeconds(4);
            // The completion callback stops the particles and the bag animation, and it is the
            // only place this state picks its next state.
            Game.VaultScene.VaultCurrencyField.ChangeValueBy((long)totalWon, false, () =>
            {
                Game.VaultScene.BagParticles.Emitting = false; // Turn off in total sync with the value update.
                winBag.Animating = false;
                // Move to next phase
                SetNextGameState(TemplateState<GSVaultTransferWinnings>.Instance);
            });


            // Check achievements
            ProgressiveData.ProgressiveType progressiveType = Game.GameController.CurrentRoundModel.GetProgressiveTypeWon();
            Int32 potIndex;

            // Maps the won type to a pot slot: GREEN is 0, RED is 1 and any other type is 2, which
            // the key below treats as the gold pot. For example, RED gives potIndex 1 and the key
            // "AchWonRedPot".
            switch (progressiveType)
            {
                case ProgressiveData.ProgressiveType.RED:
                    potIndex = 1;
                    break;
                case ProgressiveData.ProgressiveType.GREEN:
                    potIndex = 0;
                    break;
                default:
                    potIndex = 2;
                    break;
            }

            string previousWinKey = potIndex == 1
                ? "AchWonRedPot"
                : potIndex == 0
                    ? "AchWonGreenPot"
                    : "AchWonGoldPot";

            // Both Game.PreviouslyWonPots and the DataManager value named by the key are set to 1.
            Game.PreviouslyWonPots[potIndex] = 1;

            DataManager.SetGameValue(previousWinKey, 1);

            if (potIndex == 2)
            {
                SocialManager.IncrementAchievementProgress(Achievements.GoldPot, 1);
            }

            // This fires when no slot in PreviouslyWonPots is 0, meaning every pot has been won at
            // least once. Once that holds, it fires again on each later win.
            if (Game.PreviouslyWonPots.Contains(0) == false)
            {
                SocialManager.IncrementAchievementProgress(Achievements.WinAllPots, 1);
            }
        }

        protected override void OnExit()
        {
            base.OnExit();
        }

        #endregion
    }
}
