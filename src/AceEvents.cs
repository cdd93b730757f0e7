/// <summary>
/// The events that the game's scripts raise and subscribe. An event with no subscriber is null.
/// </summary>
public static class AceEvents
{
    public static System.EventHandler OnGameStart;
    public static System.EventHandler OnGameEnd;
    public static System.EventHandler OnButtonClick;
    public static System.EventHandler MuteSound;
    public static System.EventHandler playSound;
    public static System.EventHandler PlayMenuTween;
    public static System.EventHandler CheckIfVideoAvailable;
    public static System.EventHandler showVideo;
    // The sound's name is the sender.
    public static System.EventHandler PlaySingleShotSound;
    public static System.EventHandler PlayLoopSound;
    public static System.EventHandler StopLoopSound;

    public static bool isVideoAvailableToShow;
}
