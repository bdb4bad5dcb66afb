/*
 * Covers one purchase in progress. It listens for IAP success and failure, passes each result to
 * the store scene for display, and returns to GSStoreWaitInput when the scene's callback fires.
 * The back button is unavailable meanwhile.
 */
using Kraken.Core.Events;
using System;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Input;
using Kraken.Core.Platform.IAP;

namespace Game.Core.GameClasses.States.Options.Store
{
    public class GSStorePurchasing : TemplateState<GSStorePurchasing>
    {
        private readonly TimeSpan _TimeBetweenSwappingLoadingTime = TimeSpan.FromSeconds(0.13);
        private TimeSpan _CurrentTimeSpan;

        protected override void OnEnter()
        {
            Game.StatePrinter.Text = this.StateName;

            // Hooked on entry and unhooked in OnExit, so outcomes are handled only during this
            // state.
            EventsService.HookEvent(Kraken.Core.Events.Defined.IAP.PurchaseSucceeded, PurchaseSuccess);
            EventsService.HookEvent(Kraken.Core.Events.Defined.IAP.PurchaseFailed, PurchaseFailed);

            Game.MainScene.OptionsBackButton.State = Button.ButtonState.Unavailable;
        }

        private void PurchaseFailed(object data)
        {
            // The store scene handles the failure first; the state changes only when it invokes
            // the callback.
            Game.StoreScene.PurchaseFailed(data, () =>
            {
                this.SetNextGameState(GSStoreWaitInput.Instance);
            });
        }

        private void PurchaseSuccess(object data)
        {
            Game.StoreScene.PurchaseSuccess(data, () =>
            {
                this.SetNextGameState(GSStoreWaitInput.Instance);
            });
        }

        protected override void OnExit()
        {
            Game.MainScene.OptionsBackButton.State = Button.ButtonState.Idle;

            EventsService.UnHookEvent(Kraken.Core.Events.Defined.IAP.PurchaseSucceeded, PurchaseSuccess);
            EventsService.UnHookEvent(Kraken.Core.Events.Defined.IAP.PurchaseFailed, PurchaseFailed);

            base.OnExit();
        }
    }
}
