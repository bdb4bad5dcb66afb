/*
 * Plays the vault-opening animations after the player has picked a vault. The chosen bar plays
 * first, and when it reaches frame 5 its bag is revealed; 0.1 s later the remaining bars start.
 * Each reveal goes through VaultOpenEnd, which counts opened vaults in _VaultsOpened. When the
 * count reaches the number of bags, the won bag is scaled and moved, then opened, and the state
 * moves to GSVaultShowResult.
 */
namespace Game.Core.GameClasses.States.Vault
{
    using System;
    using System.Collections.Generic;
    using Kraken.Core;
    using Kraken.Core.Audio;
    using Kraken.Core.Events;
    using Kraken.Core.GameLogic.States;
    using Kraken.Core.Graphics.Animation;
    using Kraken.Core.Graphics.Animation.Actions;
    using Kraken.Core.Graphics.Sprites;
    using OpenTK;
    using Kraken.Core.Interfaces;
    using global::Game.Core.GameClasses.Objects;
    using global::Game.Core.GameClasses.Objects.VaultFeature;

    public class GSVaultOpenVault : TemplateState<GSVaultOpenVault>
    {
        #region Methods

        /// <summary>
        /// Counts reveals since entry. It is cleared on both enter and exit because VaultOpenEnd
        /// checks for exact equality, and a count that started above zero could step past the bag
        /// total.
        /// </summary>
        private int _VaultsOpened = 0;
        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;

            _VaultsOpened = 0;

            AudioManager.PlayAudio("OpenWinVault");

            // Bar indices with the player's pick removed: a pick of 1 leaves bars 0 and 2 to open
            // after the winner.
            List<Int32> barsToOpen = new List<Int32>() { 0, 1, 2 };
            barsToOpen.Remove(Game.VaultScene.PlayerVaultSelectionIndex);

            AnimSprite winningAnim = Game.VaultScene.VaultBars[Game.VaultScene.PlayerVaultSelectionIndex];
            winningAnim.EndBehaviour = AnimSprite.EndAnimBehaviour.Stop;
            winningAnim.AddFrameAction(5, blank =>
            {
                VaultOpenEnd(blank, Game.VaultScene.PlayerVaultSelectionIndex);

                new TimedCallback(TimeSpan.FromSeconds(0.1), () =>
                {
                    foreach (Int32 index in barsToOpen)
                    {
                        AnimSprite losingAnim = Game.VaultScene.VaultBars[index];
                        losingAnim.EndBehaviour = AnimSprite.EndAnimBehaviour.Stop;
                        Int32 indexCopy = index; //Have to do this else we lose access in closure

                        losingAnim.AddFrameAction(5, anim => VaultOpenEnd(anim, indexCopy), true);

                        losingAnim.Visible = true;
                        losingAnim.Playing = true;
                    }
                });
            }, true);

            winningAnim.Playing = true;
        }

        protected void VaultOpenEnd(AnimSprite anim, Int32 index)
        {
            Game.VaultScene.VaultBags[index].Alpha = 1.0f;
            Game.VaultScene.VaultBags[index].Visible = true;
            _VaultsOpened++;

            // This fires once all vaults have opened, one per bag: with three bags, on the third call.
            if (_VaultsOpened == Game.VaultScene.VaultBags.Length)
            {
                BringWinningBagForward();
            }
        }

        protected void BringWinningBagForward()
        {
            AudioManager.PlayAudio("BagsOpen");

            VaultBag bag = Game.VaultScene.WonBag;

            // Scales the won bag from its current scale to 1 over 0.4 s, the same time the
            // translation below runs.
            AnimationController.AddScalingAction(bag, new Vector2(bag.ScaleX, bag.ScaleY), Vector2.One,
                0.4f);

            // Subtracting (0, -50) adds 50 to Y. The completion callback opens the bag and only
            // then moves on to GSVaultShowResult.
            AnimationController.AddTranslatableAction(bag, bag.Position,
                bag.Position - new Vector2(0, -50), 0.4f, TAction.AnimType.PowIn, TAction.AnimType.PowIn, () =>
                {
                    bag.OpenBag();
                    SetNextGameState(TemplateState<GSVaultShowResult>.Instance);
                });
        }

        protected override void OnExit()
        {
            _VaultsOpened = 0;
            base.OnExit();
        }
        #endregion
    }
}
