/*
 * Runs the in-app purchase popup. It lays out one container per entry in a fixed table of nine
 * options, and fills each with a store element once the purchase manager lists a matching product.
 * StartPurchase locks every element and the options back button, then shows the loading popup.
 * PurchaseSuccess counts and logs the purchase and credits the option's value inside a start/end
 * game pair. Both result handlers re-enable everything after 2.15 seconds and then call the
 * caller's action.
 */
using System;
using System.Collections.Generic;
using Game.Core.GameClasses.Objects;
using Game.Core.GameClasses.Objects.Store;
using Game.Core.Classes.Store;
using Kraken.Core.GameLogic;
using System.Linq;
using Kraken.Core.Platform.IAP;
using Kraken.Core.Graphics.Sprites;
using OpenTK;
using Kraken.Core.Input;
using Kraken.Core.Events;
using Kraken.Core.Platform;
using Kraken.Core.Platform.Analytics;
using Kraken.Core.Social;

namespace Game.Core.GameClasses.Scenes
{
    public class SStoreScene : SPopupScene
    {
        private bool _ProductsLoaded;
        /// <summary>
        /// Read when the scene is built, so Game.GameController.PurchaseIds needs at least nine
        /// entries. In each row the third number is the second raised by the fourth as a
        /// percentage, e.g. 20000 × 1.10 = 22000.
        /// </summary>
        private readonly List<StoreOption> _StoreOptions = new List<StoreOption>
            {
                new StoreOption(Game.GameController.PurchaseIds[0], 5000, 5000,       0),
                new StoreOption(Game.GameController.PurchaseIds[1], 11000, 11550,     5),
                new StoreOption(Game.GameController.PurchaseIds[2], 20000, 22000,     10),
                new StoreOption(Game.GameController.PurchaseIds[3], 40000, 46000,     15),
                new StoreOption(Game.GameController.PurchaseIds[4], 80000, 96000,     20),
                new StoreOption(Game.GameController.PurchaseIds[5], 160000, 208000,   30),
                new StoreOption(Game.GameController.PurchaseIds[6], 280000, 392000,   40),
                new StoreOption(Game.GameController.PurchaseIds[7], 400000, 600000,   50),
                new StoreOption(Game.GameController.PurchaseIds[8], 600000, 1050000,  75),
            };
        private readonly List<StoreElement> _StoreElements = new List<StoreElement>();

        private readonly Sprite _MessageBox;
        private bool _ProductsEnabled;
        private TimeSpan _LoadingTime;

        public bool StandAlone { get; set; }
        public PopupMessage LoadingPopup;

        public SStoreScene()
        {
            LoadingPopup = new PopupMessage("Purchasing");
            AddObjectToScene(LoadingPopup);

            // The base constructor has already loaded the background; this makes one column with a
            // 145-high container per option.
            CreateContainerList("StoreList-", 1, _StoreOptions.Count, height: 785, containerHeight: 145);
        }

        /// <summary>
        /// Passes each value on to LoadingPopup so it fades with the scene. The null check covers
        /// any set made before the constructor body assigns the popup.
        /// </summary>
        public override float Alpha
        {
            set
            {
                base.Alpha = value;
                if (LoadingPopup != null)
                {
                    LoadingPopup.Alpha = value;
                }
            }
            get
            {
                return base.Alpha;
            }
        }

        public override void Update(TimeSpan timeSinceLastUpdate)
        {
            base.Update(timeSinceLastUpdate);
        }

        public void CreateStoreElements()
        {
            // Hides the popup of the global store scene instance. A null product list returns
            // before anything is built, leaving _ProductsLoaded false.
            Game.StoreScene.LoadingPopup.Visible = false;

            var products = PurchaseManager.GetProducts();

            if (products == null)
                return;

            // Container i is paired with option i, so the list must hold _StoreOptions.Count
            // containers, as the constructor makes it. An option with no product of matching ID
            // leaves its container empty.
            for (var i = 0; i < _ContainerList.Containers.Count; i++)
            {
                //gets the product with the correct identifier
                var product = products.FirstOrDefault(a => a.ID.Equals(_StoreOptions[i].PurchaseId));

                //If the product exists store it and add the store element
                if (product != null)
                {
                    var element = new StoreElement(_ContainerList, _ContainerList.Containers[i], _StoreOptions[i], product);
                    AddObjectToScene(element);
                    _StoreElements.Add(element);
                }
            }

            _ProductsLoaded = true;

            _ProductsEnabled = true;
        }

        public void StartPurchase(PurchaseManager.Product product)
        {
            LoadingPopup.ChangeText("Purchasing");
            PurchaseManager.PurchaseProduct(product);

            EnableButtons(false);
            Game.MainScene.OptionsBackButton.State = Button.ButtonState.UpInactive;
            Game.MainScene.OptionsBackButton.InputEnabled = false;

            // Every element stops taking clicks; the ones for other products are also set to alpha
            // 1 and disabled. Neither result handler resets OptionsBackButton directly.
            foreach (var element in _StoreElements)
            {
                element.DisableClicking();
                if (!element.Product.Equals(product))
                {
                    element.Alpha = 1;
                    element.Disable();
                }
            }

            LoadingPopup.Visible = true;
        }

        public void PurchaseSuccess(object data, Action finishAction)
        {
            LoadingPopup.ChangeText("Purchase Successful");
            LoadingPopup.HideSilhouettes(false);

            // data must be a PurchaseManager.Product or the cast throws.
            var product = (PurchaseManager.Product)data;

            var storeOption = _StoreOptions.FirstOrDefault(s => s.PurchaseId == product.ID);

            // An ID not in the table skips counting, logging and credit, but the timed recovery
            // below still runs.
            if (storeOption != null)
            {
                // A missing count makes the int? sum null, so ?? gives 1; a stored 3 becomes 4.
                var purchaseCount = (int?)DataManager.GetGameValue("PurchaseCount") + 1 ?? 1;
                DataManager.SetGameValue("PurchaseCount", purchaseCount);
                FacebookLogger.LogPurchase(product, purchaseCount);

               // The same four pairs go to both loggers; the names are distinct, so ToDictionary
               // meets no duplicate key.
               var args = new List<Tuple<string, string>>
                    {
                        new Tuple<string, string>("Bought", storeOption.FinalValue.ToString()),
                        new Tuple<string, string>("PurchaseCount", purchaseCount.ToString() ),
                        new Tuple<string, string>("Games", Game.Tracker.GetGamesCount().ToString()),
                        new Tuple<string, string>("MinPlayed", Game.Tracker.GetMinPlayed().ToString())
                    };

                FacebookLogger.LogEvent("Purchase", args.ToDictionary(s => s.Item1, s => s.Item2));
                AnalyticsManager.LogEvent("Purchase", args);

                PalGateway.ActivePal.StartGame();
                PalGateway.ActivePal.NormalBankWin(storeOption.FinalValue);
                PalGateway.ActivePal.EndGame();
            }

            // After 2.15 seconds, buttons and elements are re-enabled and the popup hidden, then
            // finishAction runs if given.
            new TimedCallback(TimeSpan.FromSeconds(2.15),() =>
                                                             {
                                                                 EnableButtons(true);
                                                                 foreach (var element in _StoreElements)
                                                                 {
                                                                     element.Enable();
                                                                 }
                                                                 LoadingPopup.Visible = false;
                                                                 if (finishAction != null)
                                                                     finishAction();
                                                             });
        }

        /// <summary>
        /// Same delayed recovery as PurchaseSuccess, without credit or logging; data is not read.
        /// </summary>
        public void PurchaseFailed(object data, Action finishAction)
        {   
            LoadingPopup.ChangeText("Purchase Failed");
            LoadingPopup.HideSilhouettes(false);

            new TimedCallback(TimeSpan.FromSeconds(2.15), () =>
                    {
                        EnableButtons(true);
                        foreach (var element in _StoreElements)
                        {
                            element.Enable();
                        }
                        LoadingPopup.Visible = false;
                        if (finishAction != null)
                            finishAction();
                    });
        }

        public override void Dispose()
        {
            // Disconnects the purchase manager before the base scene is torn down.
            PurchaseManager.Disconnect();
            base.Dispose();
        }
    }
}
