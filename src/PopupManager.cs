/*
 * Static helpers that instantiate popup prefabs from Resources, parent them under a given canvas
 * and fill in their texts and callbacks. Alert and Confirm share one slot: showing either one
 * destroys the popup shown before it through _prevPopup. JailEmpty neither closes that popup nor
 * registers itself, so it can stack with them.
 */
using Inherits;
using Popups;
using UnityEngine;
using UnityEngine.Events;

public class PopupManager
{
    private static GameObject _prevPopup;

    public static void Alert(Transform inCanvas, string header, string message, string buttonText="")
    {
        ClosePrev();
        GameObject popup =
            MonoBehaviour.Instantiate(Resources.Load<GameObject>("Popups/AlertPopup"));
        AlertPopup alert = popup.GetComponent<AlertPopup>();
        _prevPopup = popup;
        // worldPositionStays false keeps the prefab's local layout relative to the canvas instead
        // of preserving its world position.
        popup.transform.SetParent(inCanvas, false);
        alert.Header = header;
        alert.Message = message;
        alert.ButtonText = buttonText;
    }

    public static void Confirm(Transform inCanvas, UnityAction okAction, string header, string message, string okButtonText = "", string cancelButtonText = "")
    {
        ClosePrev();
        GameObject popup =
            MonoBehaviour.Instantiate(Resources.Load<GameObject>("Popups/ConfirmPopup"));
        ConfirmPopup confirm = popup.GetComponent<ConfirmPopup>();
        _prevPopup = popup;
        popup.transform.SetParent(inCanvas, false);
        confirm.OkAction = okAction;
        confirm.Header = header;
        confirm.Message = message;
        confirm.OkButtonText = okButtonText;
        confirm.CancelButtonText = cancelButtonText;
    }

    public static void JailEmpty(Transform inCanvas, string header, string message, UnityAction afterSuccess = null)
    {
        GameObject popup =
            MonoBehaviour.Instantiate(Resources.Load<GameObject>("Popups/JailEmptyPopup"));
        var jailEmptyPopup = popup.GetComponent<JailEmptyPopup>();
        jailEmptyPopup.HeaderText = header;
        jailEmptyPopup.MessageText = message;
        // Only a callback that is actually given replaces the popup's own AfterSuccess value.
        if (afterSuccess != null)
        {
            jailEmptyPopup.AfterSuccess = afterSuccess;
        }
        popup.transform.SetParent(inCanvas, false);
    }

    /// <summary>
    /// The slot is cleared after Destroy so that a second call does nothing; Unity's == null also
    /// reports a popup destroyed elsewhere as null.
    /// </summary>
    private static void ClosePrev()
    {
        if (_prevPopup == null)
        {
            return;
        }

        Object.Destroy(_prevPopup);
        _prevPopup = null;
    }

    /// <summary>
    /// The rated flag is set and saved only when the player presses OK, after the store page has
    /// been opened.
    /// </summary>
    public static void RateUs(Transform inCanvas)
    {
        Confirm(
            inCanvas,
            () =>
            {
                Application.OpenURL(GetApplicationUrl());
                GameManager.Instance.Storage.WasRated = true;
                GameManager.Instance.Save();
            },
            Localization.Lang.T["rate-us-header"],
            Localization.Lang.T["rate-us-text"],
            string.Empty,
            string.Empty
        );
    }

    /// <summary>
    /// Returns the fixed store page address that RateUs opens.
    /// </summary>
    public static string GetApplicationUrl()
    {
        return "https://play.google.com/store/apps/details?id=com.example.hellgame";
    }
}
