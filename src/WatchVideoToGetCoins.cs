/*
 * Rewarded video panel. On enable it asks the ad events whether a video is ready and shows the
 * available or unavailable view to match. The Watch button plays a click, requests the video and
 * reruns OnEnable to refresh that view.
 */
using UnityEngine;
using UnityEngine.UI;

// to use Ace.cs 
public class WatchVideoToGetCoins : Ace
{
    public int FreeCoinAmount = 500;
    public GameObject VideoAvailable;
    public GameObject NoAvailable;

    public override void OnEnable()
    {
        base.OnEnable();
        if (AceEvents.CheckIfVideoAvailable != null)
        {
            AceEvents.CheckIfVideoAvailable(null , null);
        }
        // The flag is read right after the check call, so it shows only what the check handler set
        // before returning.
        if (AceEvents.isVideoAvailableToShow == true)
        {
            VideoAvailable.SetActive(true);
            NoAvailable.SetActive(false);
        }
        else
        {
            VideoAvailable.SetActive(false);
            NoAvailable.SetActive(true);
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
    }

    public override void OnButtonClick(object obj, System.EventArgs args)
    {
        string message = obj.ToString();
        Debug.Log(message);
        switch (message)
        {
            case "Watch":
                ShowVideo();
                Debug.Log("Watch");
                break;
            default:
                break;
        }
    }
    public void ShowVideo()
    {
        if (AceEvents.PlaySingleShotSound != null)
            AceEvents.PlaySingleShotSound("Click", null);

        if (AceEvents.showVideo != null)
        AceEvents.showVideo(null , null);
        OnEnable();
    }

    public void afterWatchedVideo(int num)
    {
        Debug.Log("addCoin");
        num = 100;
        // Calls JniCoin on the current Android activity through Unity's Java bridge; the using
        // blocks release both Java references, and this works only in an Android player.
        using (AndroidJavaClass _unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject _activity = _unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            Debug.Log("JcU");
            _activity.Call("JniCoin");
        }
    }

}
