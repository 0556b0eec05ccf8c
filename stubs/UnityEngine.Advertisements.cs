// Plain stand-in for the Unity Ads service (no ad network here): ads are always ready, and showing
// one writes a line and reports it finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady() { return true; }

        public static bool IsReady(string zoneId) { return true; }

        public static void Show() { Show("video", new ShowOptions()); }

        public static void Show(string zoneId, ShowOptions options)
        {
            Console.WriteLine("video ad plays (" + zoneId + ")");
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
