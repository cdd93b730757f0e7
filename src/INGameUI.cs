/*
 * Drives the in-game menus and HUD for one play session. OnEnable subscribes to the game start and
 * end events, hides the HUD, pause and end menus, resets time scale and counters, and shows the
 * tutorial. The tutorial's Play button raises game start, and OnGameStart answers by showing the
 * HUD. Button messages arriving through OnButtonClick switch between pause, resume, restart, main
 * menu and the sound toggles. OnGameEnd hides the HUD and opens the end menu after a delay, while
 * FixedUpdate copies the shared coin and distance counters into the HUD text every physics step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class INGameUI : Ace
{
    public static INGameUI Static;

    [Header("InGame Menu Ui")]
    public GameObject HUD;
    public GameObject TutorialMenu;
    public GameObject ResumeMenu;
    public GameObject GameEndMenu;
    public GameObject GratificationMenu;

    [Header("Timers")]
    public AceTimer MagnetTimer;

    [Header("HUD COUNTERS")]
    public Text CoinCountText;
    public Text DistanceCountText;

    [Header("Sounds")]
    public GameObject SpeakerOn;
    public GameObject SpeakerOff;

    [Header("CameraEffects")]
    bool isMuted;

    public override void OnEnable()
    {
        AceEvents.OnGameStart += OnGameStart;
        AceEvents.OnGameEnd += OnGameEnd;
        disableAllAtStart();
        base.OnEnable();

        // Time scale is global and survives a scene reload, so it is set back to 1 here in case
        // Pause left it at 0 before a restart.
        Time.timeScale = 1;
        TutorialMenu.SetActive(true);
        CoinCount = 0;
        DistanceCount = 0;
    }

    void Start()
    {
    }

    private void FixedUpdate()
    {
        CoinCountText.text = CoinCount.ToString();
        // Distance is rounded to a whole number before the unit suffix, so 12.6 shows as 13m.
        DistanceCountText.text = Mathf.RoundToInt(DistanceCount) + "m";
    }

    public void magnetTimerExample() 
    {
        MagnetTimer.StartTimer(20);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        AceEvents.OnGameStart -= OnGameStart;
        AceEvents.OnGameEnd -= OnGameEnd;
    }

    void OnGameEnd(object obj, System.EventArgs args) 
    {
        GameEnd();
    }

    public override void OnButtonClick(object obj, System.EventArgs args)
    {
        string message = obj.ToString();
        switch (message)
        {
            case "Play":
                // The tutorial's start button.
                TutorialMenu.SetActive(false);
                // This object subscribed in OnEnable, so its own OnGameStart is one of the
                // handlers and shows the HUD.
                AceEvents.OnGameStart(null, null);
                break;
            case "Pause":
                ResumeMenu.SetActive(true);
                HUD.SetActive(false);
                // Time scale 0 freezes physics and time-scaled updates while the resume menu is
                // up, and Resume puts it back to 1.
                Time.timeScale = 0;
                break;
            case "Resume":
                ResumeMenu.SetActive(false);
                HUD.SetActive(true);
                Time.timeScale = 1;
                break;
            case "Restart":
                SceneManager.LoadScene("GamePlay");
                Ace.GameRestart = true;
                break;
            case "Mainmenu":
                SceneManager.LoadScene("MainMenu");
                break;
            case "SoundOFF":
                AceEvents.MuteSound(null, null);
                // The speaker icons swap so the visible button offers the opposite action: after
                // muting, SpeakerOn is shown so sound can be turned back on.
                SpeakerOn.SetActive(true);
                SpeakerOff.SetActive(false);
                isMuted = true;
                break;
            case "SoundON":
                AceEvents.playSound(null, null);
                SpeakerOn.SetActive(false);
                SpeakerOff.SetActive(true);
                isMuted = false;
                break;
            default:
                break;
        }
    }

    void lateGameEnd()
    {
        GameEndMenu.SetActive(true);
    }

    public void GameEnd() 
    {
        // Invoke finds lateGameEnd by its name string, so renaming that method silently stops the
        // end menu. The player sets waitTimeForGameEndUI to 0 on a fall death, so in that case the
        // menu opens without a delay.
        Invoke("lateGameEnd", waitTimeForGameEndUI);
        HUD.SetActive(false);
    }

    void disableAllAtStart()
    {
        GameEndMenu.SetActive(false);
        HUD.SetActive(false);
        ResumeMenu.SetActive(false);
    }


    void OnGameStart(object obj, System.EventArgs args)
    {
        HUD.SetActive(true);
        GameEndMenu.SetActive(false);
        ResumeMenu.SetActive(false);
    }
}
