/*
 * Tests that play each job by feeding command lines to Program.Run, then check the text that
 * "show" prints and the components found by name in the built scenes. Play registers the scenes
 * again before every batch, while the engine, Ace, prefs, AudioListener.volume and
 * AndroidJavaObject.Calls are static and persist between calls, so a test can run several Play
 * calls in a row on the same scene. Because that state is shared by all tests, the assembly
 * attribute below turns off parallel runs, and each test starts with its own "load".
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of ../shared/jobs.md, each played with the start's commands in the scenes it builds.
public class JobTests
{
    // Runs the command lines, then returns what show prints.
    static string Play(params string[] lines)
    {
        // Register runs on every call, so a later Play in the same test reuses the scene already
        // loaded unless a "load" line changes it.
        Scenes.Register();
        return string.Concat(lines.Select(Program.Run)) + Program.Run("show");
    }

    static T Get<T>(string name) { return Engine.Find(name).GetComponent<T>(); }
    static Vector3 At(string name) { return Engine.Find(name).transform.position; }
    static string Shots() { return string.Join(" ", Get<AudioSource>("Sounds").oneShots); }

    [Fact]
    public void TutorialStartsTheRun()
    {
        string scene = Play("load GamePlay", "click Play");
        Assert.DoesNotContain("TutorialMenu", scene);
        Assert.Contains(" HUD\n", scene);
        Assert.Contains("PlayerController waitForTap", scene);
        scene = Play("key Space");
        Assert.Contains("PlayerController alive", scene);
        Assert.Contains("gameplayBg playing; CyclePedaling playing", scene);
        Assert.Contains("triggers Pedal", scene);
    }

    [Fact]
    public void RideIsPinnedAtMaxSpeed()
    {
        // Holding W for a second sets the rear wheel's motor torque, which the scene dump prints.
        Assert.Contains("BackWheel: torque 5000", Play("load GamePlay", "click Play", "key W", "wait 1"));
        string scene = Play("wait 4");
        // After five seconds of riding the speed must sit at its cap, between 15 and 15.2.
        Assert.InRange(Get<Rigidbody>("Bike").velocity.x, 15, 15.2f);
        Assert.Contains("DistanceCount: text \"" + Mathf.RoundToInt(Ace.DistanceCount) + "m", scene);
        // Distance is the bike's x divided by 10, within 0.1 below it: at x 100 the count must lie
        // in 9.9..10.
        Assert.InRange(Ace.DistanceCount, At("Bike").x / 10 - 0.1f, At("Bike").x / 10);
        Assert.Equal(At("Bike").x, At("Main Camera").x);
    }

    [Fact]
    public void JumpOnlyFromTheGroundThenLand()
    {
        Play("load GamePlay", "click Play", "key Space", "key UpArrow");
        // Exactly 1 here, the vertical speed a jump from the ground gives.
        Assert.Equal(1, Get<Rigidbody>("Bike").velocity.y);
        Play("swipe up", "wait 1");
        // Only one Jump is played before OnLanding, so just one of the two jump inputs takes
        // effect.
        Assert.Equal("Jump OnLanding", Shots());
    }

    [Fact]
    public void SwipeDownDucks()
    {
        string scene = Play("load GamePlay", "click Play", "key S", "swipe down");
        Assert.DoesNotContain("CharacterCollider", scene);
        Assert.Contains("triggers Pedal Duck", scene);
        Assert.Equal("Down", Shots());
        Assert.Contains("CharacterCollider", Play("wait 1"));
    }

    [Fact]
    public void EndMenuWaitsUnlessTheBikeFell()
    {
        // GameEnd alone doesn't show the menu at once; it appears within two seconds. Taking the
        // ground away instead swaps in the ragdoll and shows the menu by 0.9 s.
        Assert.DoesNotContain("GameEndMenu", Play("load GamePlay", "click Play", "call GameEnd"));
        Assert.Contains("GameEndMenu", Play("wait 2"));
        string scene = Play("load GamePlay", "click Play", "key Space", "ground off", "wait 0.9");
        Assert.Contains("\nRagdollBody", scene);
        Assert.DoesNotContain("PlayerBody", scene);
        Assert.DoesNotContain(" HUD\n", scene);
        Assert.Contains("  GameEndMenu\n", scene);
        Assert.Contains("gameplayBg stopped; CyclePedaling stopped", scene);
        Assert.Equal("Death", Shots());
    }

    [Fact]
    public void PauseHaltsAndResumeGoesOn()
    {
        Play("load GamePlay", "click Play", "key Space", "wait 1");
        float x = At("Bike").x;
        string scene = Play("click Pause", "wait 1");
        Assert.Contains("ResumeMenu", scene);
        Assert.DoesNotContain(" HUD\n", scene);
        // While paused the bike mustn't move at all, so x is compared for exact equality.
        Assert.Equal(x, At("Bike").x);
        // An unknown button name in between must leave the resumed run going.
        scene = Play("click Resume", "click NoSuchButton", "wait 1");
        Assert.Contains(" HUD\n", scene);
        Assert.DoesNotContain("ResumeMenu", scene);
        Assert.True(At("Bike").x > x);
    }

    [Fact]
    public void RestartAndMainMenuLoadScenes()
    {
        string scene = Play("load GamePlay", "click Play", "key Space", "wait 2", "click Restart");
        Assert.True(Ace.GameRestart);
        Assert.Equal(0, Ace.DistanceCount);
        Assert.Contains("TutorialMenu", scene);
        Assert.StartsWith("scene MainMenu", Play("click Mainmenu"));
    }

    [Fact]
    public void SoundOffAndOn()
    {
        string scene = Play("load GamePlay", "click SoundOFF");
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("SpeakerOn\n", scene);
        Assert.DoesNotContain("SpeakerOff", scene);
        Assert.DoesNotContain("SpeakerOn", Play("click SoundON"));
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void MagnetTimerCountsDown()
    {
        Play("load GamePlay", "click Play", "call magnetTimerExample", "wait 10");
        // Half full after 10 s means the timer drains over 20 s; after 20.1 s in all the timer is
        // gone.
        Assert.Equal(0.5f, Get<Image>("MagnetTimer").fillAmount, 2);
        Assert.DoesNotContain("MagnetTimer", Play("wait 10.1"));
    }

    [Fact]
    public void OkTweensThePopupOutAndTheStoreIn()
    {
        string scene = Play("load MainMenu", "click ok", "wait 0.5");
        Assert.DoesNotContain("InsufficientPopUp", scene);
        Assert.Contains("Store", scene);
    }

    [Fact]
    public void WatchAVideoForCoins()
    {
        // "video no" is given before the menu loads, so the menu starts without a video; "video
        // yes" then lets two Watch clicks each play a Click sound.
        Assert.Contains("NoAvailable", Play("video no", "load MainMenu"));
        string scene = Play("video yes", "click Watch", "click Watch", "call afterWatchedVideo 1");
        Assert.DoesNotContain("NoAvailable", scene);
        Assert.Equal("Click Click", Shots());
        Assert.Equal("com.unity3d.player.UnityPlayer.currentActivity.JniCoin()", AndroidJavaObject.Calls.Last());
    }

    [Fact]
    public void LoadingScreenLoadsTheChosenScene()
    {
        // After 0.06 s the bar is two thirds full, and the label shows the same value as a whole
        // percent.
        Assert.Contains("fill 0.67\n  LoadingText: text \"67%\"", Play("load Loading NextLevel", "wait 0.06"));
        Assert.StartsWith("scene GamePlay", Play("wait 1"));
        Assert.StartsWith("scene Tuning", Play("load Loading LoadFromStringValue Tuning", "wait 1"));
        Assert.StartsWith("scene Test", Play("pref Next Test", "load Loading LoadFromPlayerPrefence Next", "wait 1"));
    }

    [Fact]
    public void SlidersTuneTheTargetsFields()
    {
        string scene = Play("load Tuning");
        // One slider is cloned per tuned field: seven here.
        Assert.Equal(7, scene.Split('\n').Count(l => l.Contains("Slider(Clone)")));
        Assert.Contains("slider 0 in -12..12", scene);
        // 2.6 rounds to 3 for the int field, and the bool is true for 0.6 and false for 0.4.
        Play("slider integer 2.6", "slider float1 0.5", "slider boolVal 0.6");
        ReflectionTargetToParse target = Get<ReflectionTargetToParse>("TuningTarget");
        Assert.Equal(3, target.integer);
        Assert.Equal(0.5f, target.float1);
        Assert.True(target.boolVal);
        Play("slider boolVal 0.4");
        Assert.False(target.boolVal);
    }

    [Fact]
    public void InAppStoreCopiesTheLayoutPerEntry()
    {
        string scene = Play("load MainMenu");
        Assert.Contains("Chest\n      Heading: text \"Chest\"\n      Price: text \"$4.99\"\n      CurrencyToGain: text \"6000\"", scene);
        Assert.Contains("Pouch\n", scene);
        Assert.DoesNotContain("Layout", scene);
    }

    [Fact]
    public void TryCountsReadPrefs()
    {
        string counts = Play("pref TryCount_Level_2 7", "pref TryCount_Level_80 1", "assets").Split('\n')[0];
        // 81 counts: levels 0 and 1 are 0, level 2 is 7, 77 zeros fill levels 3 to 79, and level
        // 80 is 1; keys without a pref give 0.
        Assert.Equal("tryCountData: 0 0 7" + string.Concat(Enumerable.Repeat(" 0", 77)) + " 1", counts);
    }

    [Fact]
    public void TrackPiecesLeapfrogAndWrap()
    {
        Play("load GamePlay", "click Play", "key Space", "wait 10");
        // After ten seconds the pieces sit 30 apart, and the order 180, 120, 150 shows that pieces
        // left behind have jumped ahead of the others.
        Assert.Equal(new[] { 180f, 120f, 150f }, Enumerable.Range(0, 3).Select(i => At("TrackPiece" + i).x));
    }

    [Fact]
    public void LampBobsOnPerlinNoise()
    {
        Play("load GamePlay", "wait 1.3");
        Vector3 lamp = At("StreetLamp");
        // The lamp's height maps noise 0..1 to -0.25..0.25: noise 0.7 gives (1.4 - 1) / 4 = 0.1,
        // while x and z stay at 5 and 3.
        Assert.Equal((Mathf.PerlinNoise(0, Time.timeSinceLevelLoad) * 2 - 1) / 4, lamp.y, 5);
        Assert.Equal(new[] { 5f, 3f }, new[] { lamp.x, lamp.z });
    }

    [Fact]
    public void BuildingGetsOneOfItsTextures()
    {
        Play("load GamePlay");
        Assert.Contains(Get<Renderer>("Building").material.textures["_mask3"], Get<SetRandomTextureToMaterial>("Building").Tex);
    }

    [Fact]
    public void RReloadsTheScene()
    {
        Play("load GamePlay", "click Play", "key Space", "wait 1");
        // R reloads the running scene: the dump restarts at 0.02 s and the bike is back at x 0.
        Assert.Contains("scene GamePlay, 0.02 s", Play("key R"));
        Assert.Equal(0, At("Bike").x);
    }

    [Fact]
    public void AdviceGoesAfterThreeSeconds()
    {
        Assert.Contains("HealthAdvice", Play("load GamePlay", "wait 2.9"));
        // Still shown at 2.9 s and gone by 3.1 s, so the advice is removed at three seconds.
        Assert.DoesNotContain("HealthAdvice", Play("wait 0.2"));
    }

    [Fact]
    public void SpinnerSpinsAboutMinusRight()
    {
        Assert.Contains("Spinner: Angulartest; velocity (0, 0, 0), spin (-100, 0, 0)", Play("load Test"));
    }

    [Fact]
    public void TestBikeDrivesJumpsAndLevelsInTheAir()
    {
        Assert.Contains("BackWheel: torque 6000", Play("load Test", "key W"));
        Assert.True(Get<Rigidbody>("TestBike").velocity.y > 0);
        Play("ground off", "wait 1");
        Assert.Equal(10, Get<Rigidbody>("TestBike").angularDrag);
        // In the air the test bike's angular drag is raised to 10 and its yaw is set to 90
        // degrees, checked to three decimals.
        Assert.Equal(90, Get<Rigidbody>("TestBike").rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void BikeColourFollowsThePref()
    {
        Assert.Contains("BikeMesh: material Green", Play("pref PlayerIndex 2", "load GamePlay"));
    }

    [Fact]
    public void RemapIsLinear()
    {
        // Remap is linear: 0.45 is halfway through 0..0.9, so it gives 0.5 in 0..1; 30 at the top
        // of 0..30 gives the top of 1..1.5.
        Assert.Equal(0.5f, 0.45f.Remap(0, 0.9f, 0, 1), 5);
        Assert.Equal(1.5f, 30f.Remap(0, 30, 1, 1.5f), 5);
    }
}
