/*
 * Opens the vault feature once its scene is showing. It makes the vault scene visible, records the
 * bag positions and fades the bags out over 2.8 s while Update keeps swapping their places. When
 * the fade ends, DropVaultBars hides the bags and plays the bars backwards one after another. When
 * the last bar reaches frame 0, AfterBarsHaveDropped restores the bars and bag positions, shows
 * the pick text and moves to GSVaultWaitInput.
 */
namespace Game.Core.GameClasses.States.Vault
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Kraken.Core;
    using Kraken.Core.Audio;
    using Kraken.Core.Events;
    using Kraken.Core.GameLogic.States;
    using Kraken.Core.Graphics.Animation;
    using Kraken.Core.Graphics.Animation.Actions;
    using Kraken.Core.Graphics.Sprites;
    using Kraken.Core.Interfaces;
    using Kraken.Core.Platform.Analytics;
    using OpenTK;
    using global::Game.Core.GameClasses.Objects;
    using global::Game.Core.GameClasses.Objects.VaultFeature;

    /// <summary>
    ///     Game state that shuffles the vault bags and drops the vault bars
    /// </summary>
    public class GSVaultStart : TemplateState<GSVaultStart>
    {
        #region Fields
        /// <summary>
        /// Minimum time between swaps; _CurrentTime accumulates frame time towards it.
        /// </summary>
        private readonly TimeSpan _Interval = TimeSpan.FromSeconds(0.1f);
        private TimeSpan _CurrentTime = TimeSpan.Zero;
        private VaultBag[] _VaultBags;
        /// <summary>
        /// Recorded on entry, so every swap only rearranges the positions the bags had when the
        /// state began.
        /// </summary>
        private Vector2[] _VaultBagPos;
        #endregion

        #region Methods

        /// <summary>
        ///     Called when entering this game state
        /// </summary>
        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;

            AnalyticsManager.SetGameState("VaultFeature");

            Game.VaultScene.Visible = true;
            _VaultBags = Game.VaultScene.VaultBags;
            _VaultBagPos = new Vector2[_VaultBags.Length];

            for (int i = 0; i < _VaultBags.Length; i++)
            {
                _VaultBagPos[i] = _VaultBags[i].Position;
            }

            var alphables = new List<IAlphable>();

            foreach (var bag in _VaultBags)
            {
                alphables.Add(bag);
            }

            AnimationController.AddAlphaAction(alphables, 1f, 0f, 2.8f, TAction.AnimType.Linear, DropVaultBars);
            AudioManager.PlayAudio("BagSwapping");
        }

        /// <summary>
        ///     Updated every frame, used to shuffle the vault bag positions
        /// </summary>
        /// <param name="timeSinceUpdate"></param>
        public override void Update(TimeSpan timeSinceUpdate)
        {
            base.Update(timeSinceUpdate);

            // Swapping goes on for as long as this state is active, including after the fade ends
            // and while the bars drop.
            _CurrentTime += timeSinceUpdate;
            if (_CurrentTime > _Interval) 
            {
                // Resetting to zero drops any overshoot. With 20 ms frames, a swap happens every
                // sixth frame, because 100 ms is not greater than the interval.
                _CurrentTime = TimeSpan.Zero;

                _VaultBagPos.Shuffle(); //Shuffle the positions to make them swap.
                for (Int32 i = 0; i < _VaultBagPos.Length; i++)
                {
                    _VaultBags[i].Position = _VaultBagPos[i];
                }
            }
        }

        protected void DropVaultBars()
        {
            // remove alpha
            foreach (VaultBag bag in _VaultBags)
            {
                // Bags are hidden first and then reset to full alpha, so a later step that sets
                // Visible shows them opaque.
                bag.Visible = false;
                bag.Alpha = 1f;
            }

            Game.VaultScene.VaultBars.Last().AddFrameAction(0, vaultAnim =>
            {
                AfterBarsHaveDropped();
            }, true);

            // Drop vault bars in sequence
            for (int i = 0; i < Game.VaultScene.VaultBars.Length; i++)
            {
                // A local copy gives each callback its own index instead of the loop variable's
                // final value.
                Int32 index = i;
                // Bar i starts 0.3 * i s after the fade, so three bars start at 0, 0.3 and 0.6 s.
                // DROP_VAULT needs an entry for each bar index.
                new TimedCallback(TimeSpan.FromSeconds(0.3 * i), () =>
                {
                    AudioManager.PlayAudio($"{Constants.Sound.DROP_VAULT[index]}");
                    AnimSprite vaultAnim = Game.VaultScene.VaultBars[index];
                    // A negative Fps runs the bar animation backwards.
                    vaultAnim.Fps = -25;
                    vaultAnim.EndBehaviour = AnimSprite.EndAnimBehaviour.Stop;
                    vaultAnim.Restart();
                });
            }
        }

        protected void AfterBarsHaveDropped()
        {
            // Reset the frames
            foreach (var bar in Game.VaultScene.VaultBars)
            {
                bar.Playing = false;
                bar.Visible = true;
                // Fps goes back to 25 so that GSVaultOpenVault plays the bars forward.
                bar.Fps = 25;
            }

            //Reset vault bag positions
            for (int i = 0; i < Game.VaultScene.VaultBags.Length; i++)
            {
                // Puts each bag back at its stored layout position, undoing the swaps.
                Game.VaultScene.VaultBags[i].Position = Game.VaultScene.VaultBagPositions[i];
            }

            Game.VaultScene.PickVaultText.Visible = true;

            SetNextGameState(TemplateState<GSVaultWaitInput>.Instance);
        }

        protected override void OnExit()
        {
            base.OnExit();
        }

        #endregion
    }
}
