// The start: does Unity's part for the game's scripts. It builds the game's scenes and assets in code,
// as their files would hold them, with blank placeholders for art and sound; then it reads one command
// a line from standard input, feeds input, runs frames and shows the scene (README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Answers each input line with text. A command that changes the game then runs a few frames, so
/// the scripts react before the next command is read.
/// </summary>
public static class Program
{
    const string Help = "commands (README.md): load, key, swipe, click, slider, pref, call, video, ground, wait, assets, show\n";

    static void Main()
    {
        // Must run first. It sets the build order printed next and the builder that scene loads
        // call.
        Scenes.Register();
        Console.Write("scenes: " + string.Join(", ", SceneManager.buildOrder) + "\n" + Help);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // A failing command prints its error and the loop goes on. InnerException comes first
            // because Invoke, used by call and by scene building, wraps a thrown exception in
            // TargetInvocationException.
            try { Console.Write(Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
    }

    static string Frames(float seconds)
    {
        // Counts frames, not game seconds, because each frame advances FixedStep times
        // Time.timeScale. At timeScale 1, 0.04 gives two frames. At timeScale 0.5, "wait 1" runs
        // 50 frames but moves game time by only 0.5 s. Math.Round rounds halves to even, so 0.03
        // gives 2 frames and 0.05 also gives 2.
        for (int i = 0; i < Math.Round(seconds / Engine.FixedStep); i++) Engine.Frame();
        // Returns empty so that a command can return this call as its whole answer.
        return "";
    }

    /// <summary>
    /// A slider's label is the Text on its first child, as Scenes.Tuning builds it. GetChild throws
    /// if a slider has no child.
    /// </summary>
    static string Label(Slider slider) { return slider.transform.GetChild(0).GetComponent<Text>().text; }

    /// <summary>Runs one command line and returns what it has to say.</summary>
    public static string Run(string line)
    {
        // The two padding words make sure that the words each command reads exist, with "_" for an
        // absent argument. For example, "load GamePlay" splits into load, GamePlay, _, _, so both
        // loading settings stay as they are. RemoveEmptyEntries makes runs of spaces count as one.
        string[] w = (line + " _ _").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string arg = w[1];
        KeyCode key;
        switch (w[0])
        {
            case "load":
                if (!SceneManager.buildOrder.Contains(arg)) return "no scene " + arg + "\n";
                // The optional third and fourth words feed the Loading scene's LoadingScript. They
                // are static, so they also hold for later loads. Enum.Parse throws on an unknown
                // name, and Main reports it.
                if (w[2] != "_") Scenes.LoadingType = (LoadingScript.loadingType)Enum.Parse(typeof(LoadingScript.loadingType), w[2]);
                if (w[3] != "_") Scenes.LoadingValue = w[3];
                SceneManager.LoadScene(arg);
                // Engine.Frame builds a pending scene only at the end of a frame, and the new
                // scripts get Start in the frame after, hence two frames.
                return Frames(0.04f);
            case "key":
                if (!Enum.TryParse(arg, out key)) return "no key " + arg + "\n";
                Input.Press(key);
                return Frames(0.04f);
            case "swipe":
                // Presses at the origin and holds for one frame, then releases 200 pixels up or
                // down. InputController counts that vertical move as a swipe because it is past
                // its 50-pixel minimum. Any word but "down" swipes up.
                Input.mousePosition = Vector3.zero;
                Input.mouseHeld = true;
                Frames(0.02f);
                Input.mousePosition = new Vector3(0, arg == "down" ? -200 : 200, 0);
                Input.mouseHeld = false;
                return Frames(0.04f);
            case "click":
                // Any active Ace will do. ButtonClick raises the shared AceEvents.OnButtonClick,
                // so the message reaches every subscribed script, not just this one.
                Ace button = UnityEngine.Object.FindObjectOfType<Ace>();
                if (button == null) return "no button in this scene\n";
                button.ButtonClick(arg);
                return Frames(0.04f);
            case "slider":
                // Matches on the label's text before the first colon; a label "speed: 3" is found
                // by "slider speed 5".
                Slider slider = Engine.Active<Slider>().FirstOrDefault(s => Label(s).Split(':')[0] == arg);
                if (slider == null) return "no slider " + arg + "\n";
                // Parsed with the invariant culture, so the decimal mark is always a dot. A
                // missing value ("_") throws.
                slider.value = float.Parse(w[2], CultureInfo.InvariantCulture);
                // Reports the label right after the value is set, without running a frame.
                return Label(slider) + "\n";
            case "pref":
                int number;
                // A value that parses as an int is stored as an int, and anything else as a
                // string. For example, "pref coins 500" stores the int 500, while "pref rate 5.5"
                // stores the string "5.5".
                if (int.TryParse(w[2], out number)) PlayerPrefs.SetInt(arg, number);
                else PlayerPrefs.SetString(arg, w[2]);
                return "";
            case "call":
                // Takes the first active script, in object order, whose own class declares a
                // public instance method of that name. DeclaredOnly leaves out inherited methods
                // such as Ace's ButtonClick.
                var call = Engine.Active<MonoBehaviour>().Select(b => new { b, m = b.GetType().GetMethod(arg, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) })
                    .FirstOrDefault(c => c.m != null);
                if (call == null) return "no public method " + arg + " in this scene\n";
                // Every parameter gets the third word parsed as an int. A method with no
                // parameters needs no third word, but one with parameters and no value makes
                // int.Parse("_") throw.
                call.m.Invoke(call.b, call.m.GetParameters().Select(p => (object)int.Parse(w[2])).ToArray());
                return Frames(0.04f);
            case "video":
                // The ad service's answer; no ad service runs here.
                AceEvents.isVideoAvailableToShow = arg == "yes";
                return "";
            case "ground":
                // Any word but "off" makes the ground solid again. With it off, each bike falls
                // under gravity.
                foreach (Ground ground in Engine.Active<Ground>()) ground.solid = arg != "off";
                return "";
            case "wait":
                return Frames(float.Parse(arg, CultureInfo.InvariantCulture));
            case "assets":
                ScriptableObject[] assets = Scenes.Assets();
                // Scenes.Assets makes new assets on every call, so this shows their values just
                // after OnValidate, not anything the game has changed. PlayerData's public fields
                // are listed by reflection as name and value.
                return "tryCountData: " + string.Join(" ", ((tryCountData)assets[0]).tryCount) + "\nPlayerData: "
                    + string.Join(", ", assets[1].GetType().GetFields().Select(f => f.Name + " " + f.GetValue(assets[1]))) + "\n";
            case "show":
                // timeSinceLevelLoad restarts at each scene load. The Android calls line appears
                // only when some have been recorded.
                return string.Format(CultureInfo.InvariantCulture, "scene {0}, {1:0.00} s, timeScale {2}, volume {3}, restarted {4}\n",
                    SceneManager.GetActiveScene().name, Time.timeSinceLevelLoad, Time.timeScale, AudioListener.volume, Ace.GameRestart)
                    + string.Concat(Engine.Objects.Where(g => g.transform.parent == null).Select(g => Show(g.transform, "")))
                    + (AndroidJavaObject.Calls.Count > 0 ? "android calls: " + string.Join("; ", AndroidJavaObject.Calls) + "\n" : "");
            default:
                return "unknown command " + w[0] + "; " + Help;
        }
    }

    // Each active object with what the jobs change on it.
    static string Show(Transform t, string indent)
    {
        // An inactive object is skipped together with its whole subtree, so the children of a
        // hidden menu don't appear even if they are themselves active.
        if (!t.gameObject.activeSelf) return "";
        string[] parts = t.gameObject.GetComponents<Component>().Select(Describe).Where(d => d != null).ToArray();
        // The world position appears only for an object whose local offset is nonzero. Children
        // are indented two spaces per level.
        return indent + t.gameObject.name + (t.localPosition.magnitude > 0 ? " at " + t.position : "") + (parts.Length > 0 ? ": " + string.Join("; ", parts) : "")
            + "\n" + string.Concat(Enumerable.Range(0, t.childCount).Select(i => Show(t.GetChild(i), indent + "  ")));
    }

    static string Describe(Component c)
    {
        // The first matching case wins, so PlayerController and the UI types are caught before the
        // general MonoBehaviour case. A component with no case, such as Transform, gives null and
        // Show drops it.
        switch (c)
        {
            case Text label: return "text \"" + label.text + "\"";
            case Image image: return "fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
            case Slider s: return string.Format(CultureInfo.InvariantCulture, "slider {0} in {1}..{2}", s.value, s.minValue, s.maxValue);
            case PlayerController player: return "PlayerController " + player.currentPlayerState;
            case Rigidbody body: return "velocity " + body.velocity + ", spin " + body.angularVelocity + ", angular drag " + body.angularDrag;
            case WheelCollider wheel: return "torque " + wheel.motorTorque + (wheel.isGrounded ? ", grounded" : ", in the air");
            case Animator animator: return "triggers " + string.Join(" ", animator.triggers);
            case Renderer r: return "material " + r.material + string.Concat(r.material.textures.Select(p => ", " + p.Key + " " + p.Value));
            // A source with a clip shows whether it is playing. One without a clip, such as
            // SoundManager's single-shot source, lists the clips played on it with PlayOneShot.
            case AudioSource audio: return audio.clip != null ? audio.clip + (audio.isPlaying ? " playing" : " stopped") : "shots " + string.Join(" ", audio.oneShots);
            case MonoBehaviour script: return script.GetType().Name;
            default: return null;
        }
    }
}

/// <summary>
/// Builds each scene's objects in code. Engine holds back Awake and OnEnable while a scene builds,
/// so fields set after AddComponent are already in place when the scripts first run.
/// </summary>
public static class Scenes
{
    // The loading scene's LoadingScript, as its inspector would be set.
    public static LoadingScript.loadingType LoadingType;
    /// <summary>
    /// Static, so values given by a "load" command also hold for later builds of the Loading scene.
    /// </summary>
    public static string LoadingValue = "GamePlay";

    public static void Register()
    {
        SceneManager.buildOrder = new[] { "MainMenu", "Loading", "GamePlay", "Tuning", "Test" };
        // Finds the private static builder named after the scene. Each name in the build order has
        // such a method in this class.
        SceneManager.build = name => typeof(Scenes).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Makes empty assets with just a name. Scripts look these up by name, such as SoundManager's
    /// clips.
    /// </summary>
    static T[] Blank<T>(params string[] names) where T : UnityEngine.Object, new()
    {
        return names.Select(n => new T { name = n }).ToArray();
    }

    static void Sounds()
    {
        SoundManager sounds = Add<SoundManager>("Sounds");
        // These names match Ace's LoopSounds and SingleShotSounds plus "Click", because
        // SoundManager finds clips by name.
        sounds.Clips = Blank<AudioClip>("cityAmbientSound", "gameplayBg", "CyclePedaling", "Death", "OnLanding", "Jump", "Down", "Click");
        sounds.SingleShotSource = sounds.gameObject.AddComponent<AudioSource>();
    }

    static void MainCamera()
    {
        Add<Camera>("Main Camera").gameObject.AddComponent<CameraControler>();
    }

    static void GamePlay()
    {
        PlayerController player = Add<PlayerController>("Bike");
        GameObject bike = player.gameObject;
        bike.transform.localRotation = Quaternion.Euler(0, 90, 0);
        bike.AddComponent<Rigidbody>();
        player.backWheel = Add<WheelCollider>("BackWheel", bike);
        player.frontWheel = Add<WheelCollider>("FrontWheel", bike);
        player.wheels = new[] { player.backWheel.transform, player.frontWheel.transform };
        player.CycleRenderer = Add<MeshRenderer>("BikeMesh", bike);
        player.bikeMeshTrans = player.CycleRenderer.transform;
        player.CycleMaterials = Blank<Material>("Red", "Blue", "Green");
        player.PlayerAnim = Add<Animator>("PlayerBody", bike);
        player.PlayerBody = player.PlayerAnim.gameObject;
        player.CharacterCollider = Obj("CharacterCollider", bike);
        player.RagdollBody = Obj("RagdollBody", bike);
        // The back wheel comes first because Ground drives the body by wheels[0]'s torque.
        bike.AddComponent<Ground>().wheels = new[] { player.backWheel, player.frontWheel };
        MainCamera();
        Add<InputController>("Input");
        Sounds();

        INGameUI ui = Add<INGameUI>("Canvas");
        GameObject canvas = ui.gameObject;
        ui.HUD = Obj("HUD", canvas);
        ui.CoinCountText = Add<Text>("CoinCount", ui.HUD);
        ui.DistanceCountText = Add<Text>("DistanceCount", ui.HUD);
        // Starts inactive; AceTimer shows itself when StartTimer is called.
        ui.MagnetTimer = Add<AceTimer>("MagnetTimer", Obj("Timers", ui.HUD), false);
        ui.MagnetTimer.fillImage = ui.MagnetTimer.gameObject.AddComponent<Image>();
        ui.TutorialMenu = Obj("TutorialMenu", canvas);
        ui.ResumeMenu = Obj("ResumeMenu", canvas);
        ui.GameEndMenu = Obj("GameEndMenu", canvas);
        ui.SpeakerOn = Obj("SpeakerOn", canvas, false);
        ui.SpeakerOff = Obj("SpeakerOff", canvas);
        Add<HealthGameAdvice>("HealthAdvice", canvas);

        TripleTransformRepeater track = Add<TripleTransformRepeater>("Track");
        track.ChangeTrackingDistance = 30;
        track.DistanceToChange = 90;
        track.transforms = Enumerable.Range(0, 3).Select(i => Obj("TrackPiece" + i, track.gameObject).transform).ToArray();
        // Places the three pieces 30 units apart, at x 0, 30 and 60.
        for (int i = 0; i < 3; i++) track.transforms[i].localPosition = new Vector3(30 * i, 0, 0);
        Add<smoothRandomNoise>("StreetLamp").transform.localPosition = new Vector3(5, 0, 3);
        SetRandomTextureToMaterial building = Add<SetRandomTextureToMaterial>("Building");
        building.render = building.gameObject.AddComponent<MeshRenderer>();
        building.render.material = new Material { name = "BuildingMaterial" };
        building.Tex = Blank<Texture>("Bricks", "Glass", "Concrete");
        Add<RestartLevel>("LevelRestarter");
    }

    static void MainMenu()
    {
        Sounds();
        StoreMenuScript store = Add<StoreMenuScript>("Canvas");
        GameObject canvas = store.gameObject;
        store.NoCurrenPopUp = Obj("InsufficientPopUp", canvas);
        store.StoreObj = Obj("Store", canvas, false);
        // MenuTween finds menus by object name, so PlayMenuTween senders must use
        // "InsufficientPopUp" or "Store". Store starts hidden, so its first tween is an in-tween;
        // the pop-up starts shown, so its first is an out-tween.
        canvas.AddComponent<MenuTween>().Menus = new[] { store.NoCurrenPopUp, store.StoreObj };
        WatchVideoToGetCoins coins = Add<WatchVideoToGetCoins>("FreeCoins", canvas);
        coins.VideoAvailable = Obj("VideoAvailable", coins.gameObject);
        coins.NoAvailable = Obj("NoAvailable", coins.gameObject);

        InAppDesigner shop = Add<InAppDesigner>("InAppStore", canvas);
        shop.Layout = Obj("Layout", shop.gameObject);
        foreach (string text in new[] { "Heading", "Price", "CurrencyToGain" }) Add<Text>(text, shop.Layout);
        shop.Layouts = new[]
        {
            new InAppDataLayout { Heading = "Pouch", Price = "$0.99", CurrencyToGain = "1000" },
            new InAppDataLayout { Heading = "Chest", Price = "$4.99", CurrencyToGain = "6000" },
        };
    }

    static void Loading()
    {
        LoadingScript loading = Add<LoadingScript>("Canvas");
        loading.progressBallImage = Add<Image>("ProgressBall", loading.gameObject);
        loading.loadinTextCount = Add<Text>("LoadingText", loading.gameObject);
        // Read once, when the scene builds.
        loading.currentType = LoadingType;
        loading.value = LoadingValue;
    }

    static void Tuning()
    {
        ReflectionSetiings settings = Add<ReflectionSetiings>("Canvas");
        settings.bheaviour = Add<ReflectionTargetToParse>("TuningTarget");
        settings.mainSlider = Add<Slider>("Slider", Obj("SliderPanel", settings.gameObject));
        // Created as the slider's first child, which is where Program.Label reads it.
        Add<Text>("Label", settings.mainSlider.gameObject);
    }

    static void Test()
    {
        TestOnly bike = Add<TestOnly>("TestBike");
        bike.gameObject.AddComponent<Rigidbody>();
        bike.backWheel = Add<WheelCollider>("BackWheel", bike.gameObject);
        bike.frontWheel = Add<WheelCollider>("FrontWheel", bike.gameObject);
        bike.bikeMeshTrans = Obj("BikeMesh", bike.gameObject).transform;
        bike.gameObject.AddComponent<Ground>().wheels = new[] { bike.backWheel, bike.frontWheel };
        MainCamera();
        Add<Angulartest>("Spinner").gameObject.AddComponent<Rigidbody>();
    }

    /// <summary>
    /// Makes the tryCountData and PlayerData assets, running OnValidate as the editor does.
    /// </summary>
    public static ScriptableObject[] Assets()
    {
        ScriptableObject[] assets = { new tryCountData(), new PlayerData() };
        // Send calls OnValidate only if it takes no parameters; it may be private.
        foreach (ScriptableObject asset in assets) Engine.Send(asset, "OnValidate");
        return assets;
    }
}

/// <summary>
/// Stands in for Unity's wheel physics on a flat track at y 0. While the ground is solid the wheels
/// touch it there and the back wheel's torque drives the body; off it, gravity pulls the body down.
/// </summary>
public class Ground : MonoBehaviour
{
    public bool solid = true;
    public WheelCollider[] wheels;

    void FixedUpdate()
    {
        // Needs a Rigidbody on the same object, which both GamePlay and Test add.
        Rigidbody body = GetComponent<Rigidbody>();
        Vector3 p = transform.position, v = body.velocity;
        // Grounded only while solid and at or below y 0, so a body above 0 falls even when the
        // ground is on.
        bool grounded = solid && p.y <= 0;
        if (grounded)
        {
            p.y = 0;
            // Keeps upward speed but removes downward speed, so landing stops the fall without a
            // bounce: v.y of -3 becomes 0, while 2 stays 2.
            v.y = System.Math.Max(v.y, 0);
            // Torque adds speed along world x. A torque of 500 over one 0.02 s step adds 500 /
            // 1000 × 0.02 = 0.01.
            v.x += wheels[0].motorTorque / 1000 * Time.deltaTime;
        }
        else v += Physics.gravity * Time.deltaTime;
        foreach (WheelCollider wheel in wheels) wheel.isGrounded = grounded;
        transform.position = p;
        // Written back before Engine.Frame steps the Rigidbodies, which it does after every
        // FixedUpdate.
        body.velocity = v;
    }
}
