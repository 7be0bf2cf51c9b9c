/*
 * Starts Firebase and sends analytics events. Init turns on collection only when the dependency
 * check reports Available. LogLevel sends a level-up event with the stored player level, and
 * LogProductBuy sends a purchase event with the item name.
 */
using Firebase;
using UnityEngine;
using Firebase.Analytics;

public class FirebaseManager : Inherits.SingletonObject<FirebaseManager>
{
    private DependencyStatus _dependencyStatus;

    public void Init()
    {
        // The check runs asynchronously; the continuation reads task.Result and stores the status
        // before acting on it.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            _dependencyStatus = task.Result;
            if (_dependencyStatus == DependencyStatus.Available)
            {
                Debug.Log("firebase enabling data collection");
                FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
            }
            else
            {
                Debug.Log("Could not resolve firebase dependencies: " +
                                 _dependencyStatus);
            }
        });
    }

    public void LogLevel()
    {
        FirebaseAnalytics.LogEvent(
            FirebaseAnalytics.EventLevelUp,
            FirebaseAnalytics.ParameterLevel,
            GameManager.Instance.Storage.Level
        );
    }
    
    /// <summary>
    /// StoreList passes the item's localized title.
    /// </summary>
    public void LogProductBuy(string itemName)
    {
        FirebaseAnalytics.LogEvent(
            FirebaseAnalytics.EventEcommercePurchase,
            FirebaseAnalytics.ParameterContent,
            itemName
        );
    }
}
