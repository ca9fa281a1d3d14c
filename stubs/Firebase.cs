// Stand-in for Firebase Analytics, which no registry here serves: it records and prints each event.
using System;
using System.Collections.Generic;

namespace Firebase.Analytics;

public static class FirebaseAnalytics {
    public static List<string> loggedEvents = new();

    public static void LogEvent(string name, string parameterName, long parameterValue) {
        loggedEvents.Add(name + " " + parameterName + "=" + parameterValue);
        Console.WriteLine("analytics: " + loggedEvents[loggedEvents.Count - 1]);
    }
}
