// The game's scenes and assets, built in code as their scene and asset files would hold them, with
// blank placeholders for art and sound. This does Unity's part; the scripts are the game's own.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    // The loading scene's LoadingScript, as its inspector would be set.
    public static LoadingScript.loadingType LoadingType;
    public static string LoadingValue = "GamePlay";

    public static void Register()
    {
        SceneManager.buildOrder = new[] { "MainMenu", "Loading", "GamePlay", "Tuning", "Test" };
        SceneManager.build = name =>
        {
            switch (name)
            {
                case "MainMenu": MainMenu(); break;
                case "Loading": Loading(); break;
                case "GamePlay": GamePlay(); break;
                case "Tuning": Tuning(); break;
                case "Test": Test(); break;
            }
        };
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

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static T[] Blank<T>(params string[] names) where T : Object, new()
    {
        return names.Select(n => new T { name = n }).ToArray();
    }

    static void Sounds()
    {
        SoundManager sounds = Add<SoundManager>("Sounds");
        sounds.Clips = Blank<AudioClip>("cityAmbientSound", "gameplayBg", "CyclePedaling", "Death", "OnLanding", "Jump", "Down", "Click");
        sounds.SingleShotSource = sounds.gameObject.AddComponent<AudioSource>();
    }

    static void MainCamera()
    {
        GameObject cam = Obj("Main Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraControler>();
    }

    static void GamePlay()
    {
        GameObject bike = Obj("Bike");
        bike.transform.localRotation = Quaternion.Euler(0, 90, 0);
        bike.AddComponent<Rigidbody>();
        PlayerController player = bike.AddComponent<PlayerController>();
        player.backWheel = Add<WheelCollider>("BackWheel", bike);
        player.frontWheel = Add<WheelCollider>("FrontWheel", bike);
        player.wheels = new[] { player.backWheel.transform, player.frontWheel.transform };
        player.CycleRenderer = Add<MeshRenderer>("BikeMesh", bike);
        player.bikeMeshTrans = player.CycleRenderer.transform;
        player.CycleMaterials = Blank<Material>("Red", "Blue", "Green");
        player.PlayerBody = Obj("PlayerBody", bike);
        player.PlayerAnim = player.PlayerBody.AddComponent<Animator>();
        player.CharacterCollider = Obj("CharacterCollider", bike);
        player.RagdollBody = Obj("RagdollBody", bike);
        bike.AddComponent<Ground>().wheels = new[] { player.backWheel, player.frontWheel };

        MainCamera();
        Add<InputController>("Input");
        Sounds();

        GameObject canvas = Obj("Canvas");
        INGameUI ui = canvas.AddComponent<INGameUI>();
        ui.HUD = Obj("HUD", canvas);
        ui.CoinCountText = Label("CoinCount", ui.HUD);
        ui.DistanceCountText = Label("DistanceCount", ui.HUD);
        ui.MagnetTimer = Add<AceTimer>("MagnetTimer", Obj("Timers", ui.HUD), false);
        ui.MagnetTimer.fillImage = ui.MagnetTimer.gameObject.AddComponent<Image>();
        ui.TutorialMenu = Obj("TutorialMenu", canvas);
        ui.ResumeMenu = Obj("ResumeMenu", canvas);
        ui.GameEndMenu = Obj("GameEndMenu", canvas);
        ui.GratificationMenu = Obj("GratificationMenu", canvas, false);
        ui.SpeakerOn = Obj("SpeakerOn", canvas, false);
        ui.SpeakerOff = Obj("SpeakerOff", canvas);
        HealthGameAdvice advice = Add<HealthGameAdvice>("HealthAdvice", canvas);
        advice.healthAdviceImage = advice.gameObject.AddComponent<Image>();

        TripleTransformRepeater track = Add<TripleTransformRepeater>("Track");
        track.ChangeTrackingDistance = 30;
        track.DistanceToChange = 90;
        track.transforms = Enumerable.Range(0, 3).Select(i => Obj("TrackPiece" + i, track.gameObject).transform).ToArray();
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
        GameObject canvas = Obj("Canvas");
        StoreMenuScript store = canvas.AddComponent<StoreMenuScript>();
        store.Mainmenu = Obj("Mainmenu", canvas);
        store.NoCurrenPopUp = Obj("InsufficientPopUp", canvas);
        store.StoreObj = Obj("Store", canvas, false);
        canvas.AddComponent<MenuTween>().Menus = new[] { store.NoCurrenPopUp, store.StoreObj };

        WatchVideoToGetCoins coins = Add<WatchVideoToGetCoins>("FreeCoins", canvas);
        coins.VideoAvailable = Obj("VideoAvailable", coins.gameObject);
        coins.NoAvailable = Obj("NoAvailable", coins.gameObject);

        InAppDesigner shop = Add<InAppDesigner>("InAppStore", canvas);
        shop.Layout = Obj("Layout", shop.gameObject);
        foreach (string text in new[] { "Heading", "Price", "CurrencyToGain" }) Label(text, shop.Layout);
        shop.Layouts = new[]
        {
            new InAppDataLayout { Heading = "Pouch", Price = "$0.99", CurrencyToGain = "1000" },
            new InAppDataLayout { Heading = "Chest", Price = "$4.99", CurrencyToGain = "6000" },
        };
    }

    static void Loading()
    {
        GameObject canvas = Obj("Canvas");
        LoadingScript loading = canvas.AddComponent<LoadingScript>();
        loading.progressBallImage = Add<Image>("ProgressBall", canvas);
        loading.loadinTextCount = Label("LoadingText", canvas);
        loading.currentType = LoadingType;
        loading.value = LoadingValue;
    }

    static void Tuning()
    {
        ReflectionTargetToParse target = Add<ReflectionTargetToParse>("TuningTarget");
        GameObject canvas = Obj("Canvas");
        ReflectionSetiings settings = canvas.AddComponent<ReflectionSetiings>();
        settings.bheaviour = target;
        settings.debugText = Label("DebugText", canvas);
        settings.mainSlider = Add<Slider>("Slider", Obj("SliderPanel", canvas));
        Label("Label", settings.mainSlider.gameObject);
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
        ScriptableObject[] assets = { ScriptableObject.CreateInstance<tryCountData>(), ScriptableObject.CreateInstance<PlayerData>() };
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
        Rigidbody body = GetComponent<Rigidbody>();
        Vector3 p = transform.position, v = body.velocity;
        bool grounded = solid && p.y <= 0;
        if (grounded)
        {
            p.y = 0;
            v.y = System.Math.Max(v.y, 0);
            v.x += wheels[0].motorTorque / 1000 * Time.deltaTime;
        }
        else v += Physics.gravity * Time.deltaTime;
        foreach (WheelCollider wheel in wheels) wheel.isGrounded = grounded;
        transform.position = p;
        body.velocity = v;
    }
}
