/*
 * Sizes the Android render window so its logical width is always 1920 pixels and its height
 * follows the device's aspect ratio. It then centres a 1080-high design area vertically through a
 * root offset. It also registers the asset directory and the app-rating info before the shared
 * initialisation runs.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Content;
using Android.Util;
using OpenTK;
using Game.Core;
using Kraken.Android;
using Kraken.Core.Platform;
using Kraken.Core.Assets;
using Kraken.Core.Graphics;

namespace Cops.Android
{
    /// <summary>
    /// Android-specific Game logic
    /// </summary>
    class Game : global::Game.Core.Game
    {
        /// <summary>
        /// Open a new window
        /// </summary>
        protected override void GenerateWindows()
        {
            var windowManager = KrakenActivity.GetSingleton().WindowManager;
            var display = windowManager.DefaultDisplay;
            var displaymetrics = new DisplayMetrics();
            display.GetMetrics(displaymetrics);
            
            // Make sure the aspect is 1920 wide
            var height = (1920f / displaymetrics.WidthPixels) * displaymetrics.HeightPixels;

            // The offset shifts content by half the extra or missing height. For example, a
            // 1920x1200 display gives a height of 1200 and an offset of -60, while a 2960x1440
            // display gives a height of about 934 and an offset of about +73.
            RootScreenOffset = new Vector2(0, -(height - 1080) / 2);

            GraphicsManager.RequestWindow(new GraphicsManager.WindowRequest(KrakenActivity.GameView, 1920, (int)height));
            GraphicsManager.StaticInit();
        }

        protected override string GetStatsXml()
        {
            return InternalFiles.stats;
        }

        /// <summary>
        /// Initialisation
        /// </summary>
        protected override bool Init()
        {
            PalGateway.ActivePal.SetAppRateInfo(0, "Cops N Robbers", "Help us improve our app!");
            ContentManager.AddContentDirectory(@"assets");
            // The assets directory is added first so it is already registered when the base
            // initialisation executes.
            return base.Init();
        }
    }
}
