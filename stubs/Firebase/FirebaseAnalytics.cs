// Stand-in for Firebase Analytics (Firebase.Analytics.FirebaseAnalytics): records each logged
// event (readable through Events, safe to use from any thread) and logs it with Debug.Log;
// AnalyticsCollectionEnabled tells the last value given to SetAnalyticsCollectionEnabled.

using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventLevelUp = "level_up";
        public const string EventEcommercePurchase = "ecommerce_purchase";
        public const string ParameterLevel = "level";
        public const string ParameterContent = "content";

        private static readonly object Lock = new object();
        private static readonly List<LoggedEvent> LoggedEvents = new List<LoggedEvent>();
        private static volatile bool _collectionEnabled;

        /// <summary>
        /// Stand-in only: false until SetAnalyticsCollectionEnabled is called, then its last value.
        /// </summary>
        public static bool AnalyticsCollectionEnabled
        {
            get { return _collectionEnabled; }
        }

        /// <summary>
        /// Stand-in only: a copy of the events logged so far, oldest first.
        /// </summary>
        public static IReadOnlyList<LoggedEvent> Events
        {
            get
            {
                lock (Lock)
                {
                    return LoggedEvents.ToArray();
                }
            }
        }

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            _collectionEnabled = enabled;
            Debug.Log("[Firebase] analytics collection enabled: " + enabled);
        }

        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            Record(new LoggedEvent(name, parameterName, parameterValue));
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Record(new LoggedEvent(name, parameterName, parameterValue));
        }

        private static void Record(LoggedEvent loggedEvent)
        {
            lock (Lock)
            {
                LoggedEvents.Add(loggedEvent);
            }

            Debug.Log("[Firebase] event " + loggedEvent.Name + " (" + loggedEvent.ParameterName + " = " +
                      loggedEvent.ParameterValue + ")");
        }

        /// <summary>
        /// Stand-in only: one logged event with its parameter.
        /// </summary>
        public class LoggedEvent
        {
            public LoggedEvent(string name, string parameterName, object parameterValue)
            {
                Name = name;
                ParameterName = parameterName;
                ParameterValue = parameterValue;
            }

            public string Name { get; private set; }

            public string ParameterName { get; private set; }

            /// <summary>
            /// The int or string value given to LogEvent.
            /// </summary>
            public object ParameterValue { get; private set; }
        }
    }
}
