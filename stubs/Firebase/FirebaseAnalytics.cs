// Stand-in for Firebase Analytics: each logged event is written to standard error as
// "[stub] analytics <name> [<param>=<value>]" while collection is enabled (the default).
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        private static bool collectionEnabled = true;

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            collectionEnabled = enabled;
        }

        public static void LogEvent(string name)
        {
            if (collectionEnabled)
            {
                Console.Error.WriteLine("[stub] analytics " + name);
            }
        }

        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            if (collectionEnabled)
            {
                Console.Error.WriteLine("[stub] analytics " + name + " " + parameterName + "=" + parameterValue);
            }
        }
    }
}
