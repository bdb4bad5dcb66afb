// Stand-in for the Xamarin.Android API (not available here); only what the game, the engine
// stand-in and the host call. The host plays the operating system: it attaches the activity to a
// display and a data folder, then calls its lifecycle methods.
using System;
using System.Linq;
using System.Reflection;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public string Name { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Activity : Android.Content.Context
    {
        public Android.Views.IWindowManager WindowManager { get; private set; }

        public int ContentView { get; private set; }

        /// <summary>What the system does before OnCreate: gives the activity its window and files folder.</summary>
        public void Attach(Android.Views.IWindowManager windowManager, string filesDirectory)
        {
            WindowManager = windowManager;
            FilesDir = new Java.IO.File(filesDirectory);
            Android.Runtime.ResourceIdManager.UpdateIdValues(GetType().Assembly);
        }

        /// <summary>
        /// Only records the layout id in ContentView; Android's SetContentView inflates the layout
        /// and shows it as the activity's content, which this stub never does.
        /// </summary>
        public void SetContentView(int layoutResId)
        {
            ContentView = layoutResId;
        }

        /// <summary>
        /// These empty bodies check nothing, whereas Android throws SuperNotCalledException when an
        /// override of OnCreate, OnPause or OnDestroy returns without calling the base method.
        /// </summary>
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }
        protected virtual void OnPause() { }
        protected virtual void OnDestroy() { }

        public void PerformCreate(Android.OS.Bundle savedInstanceState) => OnCreate(savedInstanceState);
        public void PerformPause() => OnPause();
        public void PerformDestroy() => OnDestroy();
    }
}

namespace Android.Content
{
    public class Context
    {
        public Java.IO.File FilesDir { get; protected set; }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path)
        {
            // GetFullPath resolves the path at once and collapses . and .. segments, while
            // java.io.File's absolute path keeps them as written.
            AbsolutePath = System.IO.Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { SingleTask }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, KeyboardHidden = 0x20, ScreenSize = 0x400 }

    public enum ScreenOrientation { Landscape }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
    }
}

namespace Android.Views
{
    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    public class Display
    {
        private readonly int _Width;
        private readonly int _Height;

        public Display(int widthPixels, int heightPixels)
        {
            _Width = widthPixels;
            _Height = heightPixels;
        }

        public void GetMetrics(Android.Util.DisplayMetrics metrics)
        {
            metrics.WidthPixels = _Width;
            metrics.HeightPixels = _Height;
        }
    }

    public class WindowManager : IWindowManager
    {
        public WindowManager(Display display)
        {
            DefaultDisplay = display;
        }

        public Display DefaultDisplay { get; }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        private static bool _Updated;

        /// <summary>Hands the app's resource ids to the libraries (the app's Resource.UpdateIdValues).</summary>
        public static void UpdateIdValues()
        {
            UpdateIdValues(Assembly.GetCallingAssembly());
        }

        internal static void UpdateIdValues(Assembly app)
        {
            if (_Updated)
            {
                return;
            }
            _Updated = true;
            var update = app.GetTypes().Where(t => t.Name == "Resource")
                .Select(t => t.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(m => m != null);
            update?.Invoke(null, null);
        }
    }
}
