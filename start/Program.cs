// The start: does Unity's part for the game's scripts. It reads one command a line from standard
// input, feeds input, runs frames and shows the scene; README.md lists the commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const string Help = "commands: load SCENE [LOADINGTYPE [VALUE]] | key KEY | swipe up|down | click MESSAGE | slider LABEL VALUE"
        + " | pref KEY VALUE | call METHOD [INT] | video yes|no | ground on|off | wait SECONDS | assets | show\n";

    static void Main()
    {
        Scenes.Register();
        Console.Write("scenes: " + string.Join(", ", SceneManager.buildOrder) + "\n" + Help);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try { Console.Write(Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    static T[] Active<T>()
    {
        return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>Runs one command line and returns what it has to say.</summary>
    public static string Run(string line)
    {
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        string arg = w.Length > 1 ? w[1] : "";
        switch (w[0])
        {
            case "load":
                if (!SceneManager.buildOrder.Contains(arg)) return "no scene " + arg + "\n";
                if (w.Length > 2) Scenes.LoadingType = (LoadingScript.loadingType)Enum.Parse(typeof(LoadingScript.loadingType), w[2]);
                if (w.Length > 3) Scenes.LoadingValue = w[3];
                SceneManager.LoadScene(arg);
                Frames(2);
                return "";
            case "key":
                KeyCode key;
                if (!Enum.TryParse(arg, out key)) return "no key " + arg + "\n";
                Input.Press(key);
                Frames(2);
                return "";
            case "swipe":
                Input.mousePosition = Vector3.zero;
                Input.mouseHeld = true;
                Frames(1);
                Input.mousePosition = new Vector3(0, arg == "down" ? -200 : 200, 0);
                Input.mouseHeld = false;
                Frames(2);
                return "";
            case "click":
                Ace button = UnityEngine.Object.FindObjectOfType<Ace>();
                if (button == null) return "no button in this scene\n";
                button.ButtonClick(arg);
                Frames(2);
                return "";
            case "slider":
                Slider slider = Active<Slider>().FirstOrDefault(s => s.transform.GetChild(0).GetComponent<Text>().text.Split(':')[0] == arg);
                if (slider == null) return "no slider " + arg + "\n";
                slider.value = Number(w[2]);
                return slider.transform.GetChild(0).GetComponent<Text>().text + "\n";
            case "pref":
                int number;
                if (int.TryParse(w[2], out number)) PlayerPrefs.SetInt(arg, number);
                else PlayerPrefs.SetString(arg, w[2]);
                return "";
            case "call":
                var call = Active<MonoBehaviour>().Select(b => new { b, m = b.GetType().GetMethod(arg, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) })
                    .FirstOrDefault(x => x.m != null);
                if (call == null) return "no public method " + arg + " in this scene\n";
                call.m.Invoke(call.b, call.m.GetParameters().Select(p => (object)int.Parse(w[2])).ToArray());
                Frames(1);
                return "";
            case "video":
                // The ad service's answer; no ad service runs here.
                AceEvents.isVideoAvailableToShow = arg == "yes";
                return "";
            case "ground":
                foreach (Ground ground in Active<Ground>()) ground.solid = arg != "off";
                return "";
            case "wait":
                Frames((int)Math.Round(Number(arg) / Engine.FixedStep));
                return "";
            case "assets":
                ScriptableObject[] assets = Scenes.Assets();
                return "tryCountData: " + string.Join(" ", ((tryCountData)assets[0]).tryCount) + "\nPlayerData: "
                    + string.Join(", ", assets[1].GetType().GetFields().Select(f => f.Name + " " + f.GetValue(assets[1]))) + "\n";
            case "show":
                return Show();
            default:
                return "unknown command " + w[0] + "; " + Help;
        }
    }

    static string Show()
    {
        StringBuilder text = new StringBuilder();
        text.AppendFormat(CultureInfo.InvariantCulture, "scene {0}, {1:0.00} s, timeScale {2}, volume {3}, coins {4}, distance {5:0.0}, jumps {6}, restarted {7}\n",
            SceneManager.GetActiveScene().name, Time.timeSinceLevelLoad, Time.timeScale, AudioListener.volume, Ace.CoinCount, Ace.DistanceCount, Ace.jumpCount, Ace.GameRestart);
        foreach (GameObject g in Engine.Objects.Where(o => o.transform.parent == null)) Show(g.transform, "", text);
        if (AndroidJavaObject.Calls.Count > 0) text.AppendLine("android calls: " + string.Join("; ", AndroidJavaObject.Calls));
        return text.ToString();
    }

    static void Show(Transform t, string indent, StringBuilder text)
    {
        if (!t.gameObject.activeSelf) return;
        string[] parts = t.gameObject.GetComponents<Component>().Select(Describe).Where(d => d != null).ToArray();
        text.AppendLine(indent + t.gameObject.name + (t.localPosition.magnitude > 0 ? " at " + t.position : "") + (parts.Length > 0 ? ": " + string.Join("; ", parts) : ""));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ", text);
    }

    static string Describe(Component c)
    {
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
            case AudioSource audio: return audio.clip != null ? audio.clip + (audio.isPlaying ? " playing" : " stopped") : "shots " + string.Join(" ", audio.oneShots);
            case MonoBehaviour script: return script.GetType().Name;
            default: return null;
        }
    }
}
