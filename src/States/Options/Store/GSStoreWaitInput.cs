/*
 * Waits for input in a loaded store. The back button fades the store out and leads to idle or the
 * options menu. StartPurchase hands a product to the store scene and moves to GSStorePurchasing.
 * The scene is disposed only when leaving the store, not when going to purchase.
 */
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Input;
using Kraken.Core.Platform.IAP;

namespace Game.Core.GameClasses.States.Options.Store
{
    public class GSStoreWaitInput : TemplateState<GSStoreWaitInput>
    {
        /// <summary>
        /// _Exiting separates closing the store from leaving for a purchase; OnExit uses it to
        /// decide whether to dispose the scene.
        /// </summary>
        private bool _Exiting;

        protected override void OnEnter()
        {
            Game.StatePrinter.Text = this.StateName;

            Game.MainScene.OptionsBackButton.InputEnabled = true;
            Game.MainScene.OptionsBackButton.State = Button.ButtonState.Idle;
            Game.MainScene.OptionsBackButton.Visible = true;

            Game.MainScene.OptionsButton.InputEnabled = false;
            Game.MainScene.OptionsButton.State = Button.ButtonState.Unavailable;
            Game.MainScene.OptionsButton.Visible = false;

            Game.MainScene.OptionsBackButton.OnRelease += FadeOutStore;

            _Exiting = false;
        }

        protected void FadeOutStore(Button butt)
        {
            if (!GameStateService.IsGameStateActive(this))
                return;

            Game.StoreScene.FadeOut(ExitStore);
        }

        protected void ExitStore()
        {
            this.SetNextGameState(Game.StoreScene.StandAlone ? GSIdle.Instance : GSInputOptionsMenu.Instance);
            _Exiting = true;
        }

        protected override void OnExit()
        {
            Game.MainScene.OptionsBackButton.InputEnabled = false;
            Game.MainScene.OptionsBackButton.State = Button.ButtonState.Unavailable;
            Game.MainScene.OptionsBackButton.OnRelease -= FadeOutStore;

            if (Game.StoreScene.StandAlone)
            {
                Game.MainScene.OptionsBackButton.Visible = false;
                Game.MainScene.OptionsButton.Visible = true;
            }

            if (_Exiting)
            {
                // Moving to GSStorePurchasing keeps the scene, because that state calls StoreScene
                // to show the purchase result.
                Game.StoreScene?.Dispose();
                Game.StoreScene = null;
            }

            base.OnExit();
        }

        /// <summary>
        /// Starts the purchase on the store scene before switching to the state that listens for
        /// its outcome.
        /// </summary>
        internal void StartPurchase(PurchaseManager.Product product)
        {
            Game.StoreScene.StartPurchase(product);
            this.SetNextGameState(GSStorePurchasing.Instance);
        }
    }
}
