/*
 * Shows Unity rewarded video ads and reports the result to one callback supplied by the caller.
 * RequestReward puts up a loader canvas, then either starts the ad or fails at once, and schedules
 * a 6-second check. The ad's result handler cancels that check and reports success only for a
 * finished ad. It then removes the canvas or relabels it with a failure message.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class AdManager : Inherits.SingletonObject<AdManager>
{
    private string _adId = "YOUR_UNITY_ADS_GAME_ID";
    private GameObject _adLoaderCanvas;
    private Action<bool> _rewardCallback;

    public void Init()
    {
        Advertisement.Initialize(_adId);
    }
    
    /// <summary>
    /// Replaces any loader canvas left from an earlier request, so only one exists at a time; the
    /// callback field is likewise overwritten by each new request.
    /// </summary>
    public void RequestReward(Action<bool> rewardCallback)
    {
        if (_adLoaderCanvas != null)
        {
            Destroy(_adLoaderCanvas);
        }
        _adLoaderCanvas = Instantiate(Resources.Load<GameObject>("Informers/AdLoaderCanvas"));

        _rewardCallback = rewardCallback;
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions {resultCallback = HandleRewardAd};
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            _rewardCallback(false);
            DestroyCanvas(true);
            return;
        }

        // Covers the case where Show returned but no ad appeared: if the ad has not answered
        // within 6 seconds, CheckIsShowing reports failure.
        Invoke("CheckIsShowing", 6);
    }

    private void CheckIsShowing()
    {
        if (!Advertisement.isShowing)
        {
            Debug.Log("ad not showing after 6 seconds");
            if (_rewardCallback != null)
            {
                _rewardCallback(false);
            }

            DestroyCanvas(true);
        }
    }

    /// <summary>
    /// After this call, the 6-second check no longer calls the previous requester.
    /// </summary>
    public void ClearCallback()
    {
        _rewardCallback = null;
    }
    
    private void HandleRewardAd(ShowResult result)
    {
       // The ad has answered, so the timeout check must not report it again.
       CancelInvoke("CheckIsShowing");
       switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                _rewardCallback(true);
                DestroyCanvas(false);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                _rewardCallback(false);
                DestroyCanvas(false);
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                _rewardCallback(false);
                DestroyCanvas(true);
                break;
        }
    }
    
    /// <summary>
    /// On failure the canvas stays up for 2 seconds with the localized failed_ad text, which needs
    /// a Text component under the canvas; after a finished or skipped ad it is removed at once.
    /// </summary>
    private void DestroyCanvas(bool failed)
    {
        if (_adLoaderCanvas == null) return;
        
        if (!failed)
        {
            if (_adLoaderCanvas != null)
            {
                Destroy(_adLoaderCanvas);
            }
        }
        else
        {
            _adLoaderCanvas.GetComponentInChildren<Text>().text = Localization.Lang.T["failed_ad"];
            Destroy(_adLoaderCanvas, 2);
        }
    }
}
