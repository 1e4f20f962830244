// Stand-ins for the outside services that the game calls: Firebase Analytics, the Google Analytics
// component and Unity's ad service. Not those libraries: they print what they are sent, and the ad
// service shows no video.
using System;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, long value) { Console.WriteLine($"Firebase {name} {parameterName} {value}"); }
        public static void LogEvent(string name, string parameterName, string value) { Console.WriteLine($"Firebase {name} {parameterName} {value}"); }
    }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogScreen(string title) { print("GoogleAnalytics screen " + title); }
    public void LogEvent(string category, string action, string label, long value) { print($"GoogleAnalytics event {category} {action} {label} {value}"); }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Set only by a test's own call: the next video counts as watched to the end.</summary>
        public static bool NextWatched;

        public static void Show(string placementId, ShowOptions options = null)
        {
            ShowResult result = NextWatched ? ShowResult.Finished : ShowResult.Skipped;
            NextWatched = false;
            Console.WriteLine($"Ad {placementId}: {result}");
            options?.resultCallback?.Invoke(result);
        }
    }
}
