/*
 * Moves the vault win over to the main winnings display. 1.3 s after entry, both currency fields
 * get a 3.1 s animation: the vault field counts down by the progressive amount and the main
 * winnings field counts up by it. When the winnings count finishes, FakeValue is raised by the
 * same amount. 0.5 s later the state moves to GSVaultBackToMainScreen, about 4.9 s after entry.
 */
namespace Game.Core.GameClasses.States.Vault
{
    using System;
    using Kraken.Core;
    using Kraken.Core.Audio;
    using Kraken.Core.Events;
    using Kraken.Core.GameLogic.States;

    public class GSVaultTransferWinnings : TemplateState<GSVaultTransferWinnings>
    {
        #region Methods

        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;

            new TimedCallback(TimeSpan.FromSeconds(1.3), () =>
            {
                AudioManager.PlayAudio("BoardCountUp");
                Game.MainScene.WinningsCurrencyField.AnimationTime = TimeSpan.FromSeconds(3.1);
                // Copying the animation time keeps the two fields counting in step.
                Game.VaultScene.VaultCurrencyField.AnimationTime = Game.MainScene.WinningsCurrencyField.AnimationTime;
                Game.VaultScene.VaultCurrencyField.ChangeValueBy(-(Int64) Game.GameController.CurrentRoundModel.GetProgressiveAmountWon());
                Game.MainScene.WinningsCurrencyField.ChangeValueBy((Int64) Game.GameController.CurrentRoundModel.GetProgressiveAmountWon(), false, () =>
                {
                    Game.MainScene.WinningsCurrencyField.FakeValue += (Int64)Game.GameController.CurrentRoundModel.GetProgressiveAmountWon();

                    new TimedCallback(TimeSpan.FromSeconds(0.5), () =>
                    {
                        SetNextGameState(TemplateState<GSVaultBackToMainScreen>.Instance);
                    });
                });
            });
        }

        protected override void OnExit()
        {
            base.OnExit();
        }
        #endregion
    }
}
