/*
 * Declares the launcher activity as a single-task, landscape, fullscreen activity that handles
 * keyboard, orientation and screen-size changes itself. It hands the shared activity base the game
 * type to run, plus the layout, view, icon, notification, start-action and licence values that the
 * base asks for through these overrides.
 */
using Android.App;
using Kraken.Android;
using Game.Core;

namespace Cops.Android
{
    /// <summary>
    /// Android-specific Activity logic
    /// </summary>
    [Activity(Label = "Cops n Robbers Safecracker",
        Theme = "@android:style/Theme.Black.NoTitleBar.Fullscreen",
        Icon = "@drawable/icon",
        MainLauncher = true,
        Name = "uk.co.fenveren.kraken.copsnrobbers.MainActivity", LaunchMode = global::Android.Content.PM.LaunchMode.SingleTask, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.KeyboardHidden | global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize,
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Landscape)]
    public class MainActivity : KrakenActivity
    {
        public MainActivity() : base(typeof(Cops.Android.Game), true){}

        public override int GetMainContentView()
        {
            return Resource.Layout.Main;
        }

        public override int GetMainContentViewId()
        {
            return Resource.Id.MainLayout;
        }

        public override int GetGameContentView()
        {
            // Returning 0 supplies no game content layout resource, unlike the other view getters,
            // which return real resource ids.
            return 0;
        }

        public override int GetGameSplash()
        {
            return Resource.Id.Splash;
        }

        public override int GetGameIcon()
        {
            return Resource.Drawable.Icon;
        }

        public override int GetNotificationIcon()
        {
            return Resource.Drawable.Android_Notifications;
        }

        public override string GetActivityStartAction()
        {
            // Uses the same package prefix as the activity Name declared in the attribute above.
            return "uk.co.fenveren.kraken.copsnrobbers.NOTIFICATION_LAUNCH";
        }
        public override string[] GetLicenseParts() {
            return
                    new[]{
                    "LICENSE_KEY_PART_1",
                    "LICENSE_KEY_PART_2",
                    "LICENSE_KEY_PART_3",
                    "LICENSE_KEY_PART_4",
                    "LICENSE_KEY_PART_5",
                    "LICENSE_KEY_PART_6"
                };
        }
        /// <summary>
        /// The order is a permutation of the indices 0 to 5, one per entry returned by
        /// GetLicenseParts, so both arrays must change together if a part is added or removed.
        /// </summary>
        public override int[] GetLicenseOrder() {
            return
                    new[]{
                    4, 3, 2, 5, 0, 1
                    };
        }
        /// <summary>
        /// Only the accounts permission has a title, and any other permission falls through to an
        /// empty string. GetPermissionDescription below follows the same pattern, so a new
        /// permission needs a case in both methods.
        /// </summary>
        protected override string GetPermissionTitle(string permission) {
            switch(permission) {
                case "android.permission.GET_ACCOUNTS":
                    return "Accounts Permission";
            }
            return "";
        }

        protected override string GetPermissionDescription(string permission) {
            switch(permission) {
                case "android.permission.GET_ACCOUNTS":
                    return "Enabling the Accounts permission will allow the game to connect to Google Play Services for achievements and leaderboards";
            }
            return "";
        }
    }
}
