// The start: builds the scene, then plays it from typed commands (one a line, on standard input).
using System;
using System.Globalization;
using System.Linq;
using Assets.ResourcesPerso.Scripts.UI;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The same text is printed once at startup and appended to every reply for an unknown command.
    /// </summary>
    public const string Help = "commands: click NAME | press NAME | release NAME | type NAME TEXT | touch X Y | untouch | gaze NAME | wait SECONDS | show | quit";

    /// <summary>The console, collapsing a line repeated within the last few (as Unity's console can).</summary>
    class Collapse : System.IO.StringWriter
    {
        /// <summary>
        /// Holds at most the last four distinct lines written. A repeat of any of them is dropped,
        /// so a message logged every frame prints once. Example: with A, B, C and D queued, writing
        /// A again prints nothing; writing E prints, the count reaches five and A is dequeued, so a
        /// later A prints again.
        /// </summary>
        readonly System.Collections.Generic.Queue<string> recent = new System.Collections.Generic.Queue<string>();
        public override void WriteLine(string value)
        {
            if (recent.Contains(value)) return;
            recent.Enqueue(value);
            if (recent.Count > 4) recent.Dequeue();
            Console.WriteLine(value);
        }
    }

    public static void Main(string[] args)
    {
        // The log is replaced before Start so that messages from building the scene also pass
        // through the collapsing writer.
        Engine.Log = new Collapse();
        Start(args);
        Console.WriteLine(Help);
        string line;
        // Reading stops at end of input or at a "quit" line. Blank lines are skipped because
        // Execute reads words[0], which a line with no words does not have.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length > 0) Console.WriteLine(Execute(line));
        }
    }

    /// <summary>
    /// Set once by Start and read later by the gaze command.
    /// </summary>
    static bool oculus;

    /// <summary>Flags: --gyroscope (the device has one), --oculus (the Oculus VR manager, with a gyroscope).</summary>
    public static void Start(string[] flags)
    {
        oculus = flags.Contains("--oculus");
        // The Oculus variant runs in a headset whose phone always has a gyroscope.
        SystemInfo.supportsGyroscope = oculus || flags.Contains("--gyroscope");
        // One frame runs right after the scene is built, before any command is read.
        Scene.Build(oculus);
        Engine.Frame();
    }

    /// <summary>The active object of that name (else any of that name), or null.</summary>
    public static GameObject Find(string name)
    {
        // OrderBy is a stable sort, so active objects come first and keep their Engine.Objects
        // order. Example: with a hidden "Label" listed before a shown "Label", the shown one is
        // returned. An inactive object is returned only when no active one has the name.
        return Engine.Objects.Where(go => go.name == name).OrderBy(go => go.activeInHierarchy ? 0 : 1).FirstOrDefault();
    }

    /// <summary>Runs one command and returns what it shows; an input command lets one frame pass.</summary>
    public static string Execute(string line)
    {
        // Splitting into at most three words keeps the spaces inside a typed text: "type NameInput
        // Ace Pilot" gives "type", "NameInput" and "Ace Pilot". Because the line is trimmed and
        // empty entries are removed, runs of spaces do not create empty words.
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        string verb = words[0];
        // touch and wait carry numbers in their second word, so no lookup is done for them.
        GameObject target = words.Length > 1 && verb != "touch" && verb != "wait" ? Find(words[1]) : null;
        float number;
        if (target == null && (verb == "click" || verb == "press" || verb == "release" || verb == "type" || verb == "gaze"))
            return words.Length > 1 ? "no object named " + words[1] : verb + " needs NAME";
        // Commands aimed at a hidden object are refused. gaze is the exception, because it only
        // turns the head toward the object's position.
        if (target != null && !target.activeInHierarchy && verb != "gaze")
            return words[1] + " is not shown";
        switch (verb)
        {
            case "click":
                // A click is sent as press, release and then click, in that order, to every
                // component on the target, the same sequence a tap produces.
                target.SendMessage("OnPress", true);
                target.SendMessage("OnPress", false);
                target.SendMessage("OnClick");
                break;
            case "press":
            case "release":
                // Sending only one half lets a press be held across later commands, such as waits,
                // until a release is sent.
                target.SendMessage("OnPress", verb == "press");
                break;
            case "type":
                UIInput input = target.GetComponent<UIInput>();
                if (input == null || words.Length < 3) return "type needs a text field and a text";
                input.value = words[2];
                break;
            case "touch":
                float x, y;
                if (words.Length < 3 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                    return "touch needs X Y in pixels";
                // Replaces any earlier touch with one stationary finger, id 0, at pixel x,y. It
                // stays down until untouch or the next touch.
                Input.touches = new[] { new Touch { fingerId = 0, position = new Vector2(x, y), phase = TouchPhase.Stationary } };
                break;
            case "untouch":
                Input.touches = new Touch[0];
                break;
            case "gaze":
                // The scene builds exactly one CardboardHead, under the camera rig, so this lookup
                // finds it.
                CardboardHead head = UnityEngine.Object.FindObjectOfType<CardboardHead>();
                Transform frame = head.transform.parent;
                Vector3 look = target.transform.position - head.transform.position;
                // The look direction is turned into the head parent's local space, since the head
                // rotation is applied under that parent. Example: with the parent turned 90° about
                // y, a target straight ahead in world space (+z) becomes local -x, and the
                // parent's turn brings the head back to +z.
                Cardboard.SDK.HeadRotation = Quaternion.LookRotation(frame == null ? look : Quaternion.Inverse(frame.rotation) * look);
                // With the Oculus variant, Unity's own VR turns the camera with the headset.
                if (oculus) head.transform.localRotation = Cardboard.SDK.HeadRotation;
                break;
            case "wait":
                if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number) || number < 0)
                    return "wait needs SECONDS";
                // A zero wait is accepted. wait advances time itself and returns early, so the
                // single frame at the end of Execute is not added.
                Engine.RunSeconds(number);
                return "waited " + number + " s";
            case "show":
                return Show();
            default:
                return "unknown command '" + verb + "'; " + Help;
        }
        // Each input command that gets here is followed by one frame, so its effect takes hold
        // before "ok" is returned.
        Engine.Frame();
        return "ok";
    }

    /// <summary>What the screen shows.</summary>
    public static string Show()
    {
        var lines = new System.Collections.Generic.List<string>();
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            UILabel label = go.GetComponent<UILabel>();
            // A label is listed only when it is enabled and has text. PhaseWarning, which the
            // scene disables, therefore stays out until something enables it.
            if (label != null && label.enabled && label.text != "") lines.Add("  " + go.name + ": " + label.text);
            UISlider slider = go.GetComponent<UISlider>();
            // Slider values are formatted in the invariant culture, so 0.5 always shows as "0.50".
            if (slider != null) lines.Add("  " + go.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        }
        AudioManager audio = AudioManager._this;
        // No music line is added until the audio manager has been given a clip.
        if (audio != null && audio.music.clip != null)
            lines.Add("music: " + audio.music.clip.name + (audio.music.isPlaying ? "" : " (paused)") + (audio.music.mute ? " (muted)" : "") + " pitch " + audio.music.pitch.ToString("0.00", CultureInfo.InvariantCulture));
        // Player._this and the GameManager instance are read with no null check.
        Destructible life = Player._this.GetComponent<Destructible>();
        lines.Add("health: " + life.currentHealth + "/" + life.MaximumHealth + (life.IsAlive ? "" : " (dead)"));
        GameObject planet = Singleton<GameManager>.Instance.planeteToReach;
        if (planet != null && Camera.main != null)
        {
            // The result is in screen pixels. A negative z means the planet is behind the camera,
            // which is why it is marked "behind".
            Vector3 p = Camera.main.WorldToScreenPoint(planet.transform.position);
            lines.Add("target: " + planet.name + " at screen (" + p.x.ToString("0") + ", " + p.y.ToString("0") + (p.z < 0 ? ", behind" : "") + "), distance " + Vector3.Distance(Player._this.ThisTransform.position, planet.transform.position).ToString("0"));
        }
        lines.Add("VR mode: " + (Singleton<CameraManagerVR>.Instance.Is3DMode ? "on" : "off") + ", fog: " + (RenderSettings.fog ? "on" : "off") + ", time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        return string.Join(Environment.NewLine, lines);
    }
}
