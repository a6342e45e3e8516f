// Stand-in for Xamarin.Essentials (its platform part is not served here): the browser prints the address it opens and keeps it in LastOpenedUri.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    // Only the values the code sets.
    public enum BrowserLaunchMode
    {
        SystemPreferred
    }

    public enum BrowserTitleMode
    {
        Show
    }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; }

        public BrowserTitleMode TitleMode { get; set; }
    }

    public static class Browser
    {
        public static Uri LastOpenedUri { get; private set; }

        public static Task OpenAsync(Uri uri, BrowserLaunchOptions options)
        {
            LastOpenedUri = uri ?? throw new ArgumentNullException(nameof(uri));
            Console.WriteLine("Browser: " + uri);
            return Task.CompletedTask;
        }
    }
}
