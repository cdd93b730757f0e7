using UnityEngine;

/// <summary>
/// Base of the game's scripts. Caches the transform and rigidbody, gets button clicks through
/// AceEvents, keeps the counters that the scripts share and hands sounds on by name.
/// </summary>
public class Ace : MonoBehaviour
{
    public enum LoopSounds { cityAmbientSound, gameplayBg, CyclePedaling }
    public enum SingleShotSounds { Death, OnLanding, Jump, Down }

    // Static, so INGameUI shows and resets what PlayerController sets.
    public static int CoinCount;
    public static float DistanceCount;
    public static float waitTimeForGameEndUI = 2f;
    public static bool GameRestart;
    public static int jumpCount;
    public static float stuntPlayTime;

    protected Transform thisTrans;
    protected Rigidbody rigidBody;

    public virtual void OnEnable()
    {
        thisTrans = transform;
        rigidBody = GetComponent<Rigidbody>();
        // Removed first, so running OnEnable again does not double every later click.
        AceEvents.OnButtonClick -= OnButtonClick;
        AceEvents.OnButtonClick += OnButtonClick;
    }

    public virtual void OnDisable()
    {
        AceEvents.OnButtonClick -= OnButtonClick;
    }

    public virtual void OnButtonClick(object obj, System.EventArgs args)
    {
    }

    /// <summary>
    /// A UI Button's onClick calls this with its message.
    /// </summary>
    public void ButtonClick(string message)
    {
        AceEvents.OnButtonClick(message, null);
    }

    public void PlayLoopSound(LoopSounds sound)
    {
        if (AceEvents.PlayLoopSound != null)
            AceEvents.PlayLoopSound(sound.ToString(), null);
    }

    public void StopLoopSound(LoopSounds sound)
    {
        if (AceEvents.StopLoopSound != null)
            AceEvents.StopLoopSound(sound.ToString(), null);
    }

    public void PlaySingleShotSound(SingleShotSounds sound)
    {
        if (AceEvents.PlaySingleShotSound != null)
            AceEvents.PlaySingleShotSound(sound.ToString(), null);
    }
}
