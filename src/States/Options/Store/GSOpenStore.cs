/*
 * Opens the store. On entry it shows a loading popup, locks start and autoplay, swaps the options
 * button for a back button and names GSStoreWaitInput as the next state. Update rotates the popup
 * text about every 1.5 s and polls the purchase manager until the store elements can be built.
 * IsComplete turns true once they are built or the back button closes the store. Closing fades the
 * store out and leads to idle or the options menu, depending on StandAlone.
 */
using Game.Core.GameClasses.Objects;
using Kraken.Core.Events;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Input;
using Kraken.Core.Platform.Analytics;
using Kraken.Core.Platform.IAP;
using System;
using System.Linq;

namespace Game.Core.GameClasses.States.Options.Store
{
    public class GSOpenStore : TemplateState<GSOpenStore>
    {
        /// <summary>
        /// The last entry also triggers a helicopter fly-by in Update, so its position in the array
        /// matters.
        /// </summary>
        private readonly string[] _LoadingText = new string[] {"Adding swag", "Hiding loot", "Rolling dice", "Cleaning vault", "Loading", "Evading capture", "Loading van", "HELICOPTERS!"};
        private readonly TimeSpan _TimeToSwapText = TimeSpan.FromSeconds(1.5);

        private TimeSpan _CurrentTimeSpan;
        private bool _SkipOpening;
        /// <summary>
        /// _SkipOpening is set on the back-button path and _LoadedStore once the elements exist.
        /// Either one ends loading, and both are reset on entry.
        /// </summary>
        private bool _LoadedStore;

        protected override void OnEnter()
        {
            Game.StatePrinter.Text = this.StateName;
            AnalyticsManager.SetGameState("Store");

            _CurrentTimeSpan = _TimeToSwapText;
            _SkipOpening = false;
            _LoadedStore = false;

            Game.StoreScene.LoadingPopup.ChangeText("Loading");
            Game.StoreScene.LoadingPopup.Visible = true;

            //Disable start and autoplay buttons.
            Game.MainScene.StartButton.State = Button.ButtonState.Unavailable;
            Game.MainScene.StartButton.InputEnabled = false;

            Game.MainScene.AutoplayButton.State = Button.ButtonState.Unavailable;
            Game.MainScene.AutoplayButton.InputEnabled = false;

            //Fade in.
            AnimationController.AddAlphaAction(Game.StoreScene, 0, 1, 0.01f);

            GameCore.GameMode gameMode = GameCore.CurrentGameMode;
            // The Game Center button is shown only in iOS mode, and only when the store scene has
            // one.
            if (gameMode == GameCore.GameMode.iOS && Game.StoreScene.GameCenterButton != null)
            {
                Game.StoreScene.GameCenterButton.Visible = true;
                Game.StoreScene.GameCenterButton.InputEnabled = true;
            }

            Game.MainScene.OptionsBackButton.InputEnabled = true;
            Game.MainScene.OptionsBackButton.State = Button.ButtonState.Idle;
            Game.MainScene.OptionsBackButton.Visible = true;

            Game.MainScene.OptionsButton.Visible = false;
            Game.MainScene.OptionsButton.InputEnabled = false;

            Game.MainScene.OptionsBackButton.OnRelease += FadeOutStore;
            // GSStoreWaitInput is named as successor up front; ExitStore replaces it if the store
            // is closed first.
            this.SetNextGameState(GSStoreWaitInput.Instance);
        }

        public override void Update(TimeSpan timeSinceUpdate)
        {
            _CurrentTimeSpan -= timeSinceUpdate;
            // The reset discards any overshoot below zero, so the text changes at most once per
            // update.
            if (_CurrentTimeSpan < TimeSpan.Zero)
            {
                _CurrentTimeSpan = _TimeToSwapText;     
                
                string nextText = Game.Random.GetFromCollection(_LoadingText);              

                // Compared by value with the final entry; six helicopters then follow, staggered
                // between 0.1 and 1.2 s.
                if (nextText.Equals(_LoadingText.Last())) //Also call helis
                {
                    new TimedCallback(TimeSpan.FromSeconds(0.1), () => new Objects.BackgroundController.Helicopter().Move(30));

                    new TimedCallback(TimeSpan.FromSeconds(0.3), () => new Objects.BackgroundController.Helicopter().Move(50));

                    new TimedCallback(TimeSpan.FromSeconds(0.5), () => new Objects.BackgroundController.Helicopter().Move(70));

                    new TimedCallback(TimeSpan.FromSeconds(0.7), () => new Objects.BackgroundController.Helicopter().Move(30));

                    new TimedCallback(TimeSpan.FromSeconds(0.9), () => new Objects.BackgroundController.Helicopter().Move(50));

                    new TimedCallback(TimeSpan.FromSeconds(1.2), () => new Objects.BackgroundController.Helicopter().Move(70));
                }

                Game.StoreScene.LoadingPopup.ChangeText(nextText);
            }   
            
            if (_LoadedStore || _SkipOpening)
                return;

            // Each update returns here until the purchase manager reports product data for
            // PurchaseIds; CreateStoreElements then runs once.
            if (!PurchaseManager.IsProductDataAvaliable(Game.GameController.PurchaseIds))
                return;

            Game.StoreScene.CreateStoreElements();
            _LoadedStore = true;
        }

        public override bool IsComplete()
        {
            return _SkipOpening || _LoadedStore;
        }

        protected void FadeOutStore(Button butt)
        {
            if (!GameStateService.IsGameStateActive(this))
                return;

            Game.StoreScene.FadeOut(ExitStore);
        }

        protected void ExitStore()
        {
            _SkipOpening = true;
            // A standalone store returns to idle, otherwise the options menu. Setting _SkipOpening
            // lets IsComplete succeed even if products never loaded.
            this.SetNextGameState(Game.StoreScene.StandAlone ? GSIdle.Instance : GSInputOptionsMenu.Instance);
        }

        protected override void OnExit()
        {
            Game.MainScene.OptionsBackButton.InputEnabled = false;
            Game.MainScene.OptionsBackButton.State = Button.ButtonState.Unavailable;
            Game.MainScene.OptionsBackButton.OnRelease -= FadeOutStore;

            //Exit
            if (Game.StoreScene.StandAlone)
            {
                Game.MainScene.OptionsBackButton.Visible = false;
                Game.MainScene.OptionsBackButton.InputEnabled = false;
                Game.MainScene.OptionsButton.Visible = true;
                Game.MainScene.OptionsButton.InputEnabled = true;
            }

            base.OnExit();
        }
    }
}
