// Stand-in for AppCenter Analytics (not served here): an event is printed on the console, nothing is sent.
using System;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name)
        {
            Console.WriteLine("ANALYTICS " + name);
        }
    }
}
