// Stand-in for the Xamarin.InAppBilling library's resource ids (not available here); only the
// fields the app's Resource.designer.cs assigns.
namespace Xamarin.InAppBilling
{
    public class Resource
    {
        public class String
        {
            public static int library_name;
        }
    }
}
