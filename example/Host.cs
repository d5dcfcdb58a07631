// The host's commands: frames, the device's input, scene loads, stored prefs and what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns text commands into actions on the running scene and reports to one writer. A command that
/// needs the scene to react steps frames itself (wait, tap, press, key, click, load); call, type,
/// axis, touch, hit and pref change state but run no frame.
/// </summary>
public class Host
{
    readonly TextWriter output;

    public Host(TextWriter output)
    {
        this.output = output;
        // Every engine print and every script-requested scene load goes to this same writer.
        // Unlike Load, the loader handed to Engine builds the scene but runs no frame.
        Engine.Out = output;
        Engine.SceneLoader = scene => Scenes.Build(scene, output);
    }

    public bool Quit { get { return Engine.quit; } }

    /// <summary>Loads a scene as Application.LoadLevel does, and runs its first frame.</summary>
    public void Load(string scene)
    {
        // A frame runs only when the build succeeded. An unknown scene leaves the running one in
        // place and advances nothing.
        if (Scenes.Build(scene, output)) Engine.Step();
    }

    public void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first word starts with # are skipped.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        // rest is everything after the command word, and rest2 everything after the second word;
        // both keep inner runs of spaces. For "type IdInput a  b", rest is "IdInput a  b" and
        // rest2 is "a  b".
        string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
        string rest2 = words.Length > 2 ? rest.Substring(words[1].Length).Trim() : "";
        switch (words[0])
        {
            case "wait":
                // Seconds become frames at 60 per second, rounded, so "wait 0.5" runs 30 frames.
                // The loop also stops early as soon as a frame sets quit.
                int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60);
                for (int i = 0; i < frames && !Engine.quit; i++) Engine.Step();
                break;
            case "tap":
                // The name is looked up with GameObject.Find, not Named. With no name given, null
                // is tapped.
                Engine.Tap(words.Length > 1 ? GameObject.Find(words[1]) : null);
                Engine.Step();
                break;
            case "call":
                GameObject target = Named(words[1]);
                if (target == null) break;
                // A fourth word is passed as an int argument. Without one, the method is sent with
                // no argument.
                if (words.Length > 3) target.SendMessage(words[2], int.Parse(words[3]));
                else target.SendMessage(words[2]);
                break;
            case "press":
                GameObject pressed = Named(words[1]);
                if (pressed == null) break;
                Button button = pressed.GetComponent<Button>();
                // Listeners run only on an interactable button. Either way, one frame follows.
                if (button.interactable) button.onClick.Invoke();
                else output.WriteLine(words[1] + " is not interactable");
                Engine.Step();
                break;
            case "type":
                GameObject field = Named(words[1]);
                // The text is set directly, keeping the spaces of rest2, and no frame runs.
                if (field != null) field.GetComponent<InputField>().text = rest2;
                break;
            case "key":
                // The word must name a KeyCode member exactly, because Enum.Parse is
                // case-sensitive here. An unknown name throws.
                Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Engine.Step();
                break;
            case "axis":
                Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "touch":
            case "hit":
                // Both commands go to Meet, which reads the command word to choose a trigger or a
                // collision.
                Meet(words[0], words[1]);
                break;
            case "click":
                // The whole rest is passed, so a button label with spaces works.
                GUI.Click(rest);
                Engine.Step();
                break;
            case "load":
                Load(words[1]);
                break;
            case "pref":
                PlayerPrefs.SetString(words[1], rest2);
                break;
            case "prefs":
                foreach (var pref in PlayerPrefs.All()) output.WriteLine(pref.Key + " " + pref.Value);
                break;
            case "show":
                Show();
                break;
            default:
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>
    /// Prefers an object that is active in the hierarchy and falls back to an inactive one of the
    /// same name, so hidden objects can still be reached. It prints a note and returns null when
    /// there is none, and the callers then do nothing.
    /// </summary>
    GameObject Named(string name)
    {
        GameObject found = Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy)
            ?? Engine.objects.FirstOrDefault(o => o.name == name);
        if (found == null) output.WriteLine("no object " + name);
        return found;
    }

    // The player meets a new object tagged TAG: a trigger (touch) or a collision (hit).
    static void Meet(string how, string tag)
    {
        GameObject player = GameObject.Find("Player");
        // Without an object named Player, nothing happens and nothing is printed.
        if (player == null) return;
        GameObject other = new GameObject(tag) { tag = tag };
        // The new object is placed 0.5 units to the right of the player.
        other.transform.position = player.transform.position + new Vector3(0.5f, 0f);
        other.AddComponent<SpriteRenderer>();
        other.AddComponent<Animator>();
        Collider2D collider = other.AddComponent<Collider2D>();
        // A touch sends the new Collider2D. Any other word sends a Collision2D wrapping the new
        // object. No frame runs.
        if (how == "touch") player.SendMessage("OnTriggerEnter2D", collider);
        else player.SendMessage("OnCollisionEnter2D", new Collision2D(other));
    }

    /// <summary>Each active object, its position and what its components show, then the GUI buttons.</summary>
    public void Show()
    {
        // The roots are the objects with no parent; each one is printed with its children beneath
        // it.
        foreach (GameObject root in Engine.objects.Where(o => o.transform.parent == null).ToArray())
            Show(root.transform, "");
        string[] buttons = GUI.Buttons().ToArray();
        if (buttons.Length > 0) output.WriteLine("GUI buttons: " + string.Join(", ", buttons));
    }

    void Show(Transform t, string indent)
    {
        // An object that is inactive itself hides its whole subtree, so only objects active in the
        // hierarchy are printed.
        if (!t.gameObject.activeSelf) return;
        StringBuilder line = new StringBuilder(indent + t.gameObject.name + " " + t.position);
        // Scale is shown only when x or y differs from 1; z is not checked.
        if (t.localScale.x != 1f || t.localScale.y != 1f) line.Append(" scale=" + t.localScale);
        if (t.localEulerAngles.z != 0f) line.Append(" rotation=" + F(t.localEulerAngles.z));
        // The if/else chain means each component adds at most one entry, from the first type test
        // it passes.
        foreach (Component c in t.gameObject.GetComponents<Component>())
        {
            if (c is Text) line.Append(" text=\"" + ((Text)c).text + "\"");
            else if (c is InputField) line.Append(" input=\"" + ((InputField)c).text + "\"");
            else if (c is Image) line.Append(" image=" + Name(((Image)c).sprite) + " alpha=" + F(((Image)c).color.a));
            else if (c is Slider) line.Append(" slider=" + F(((Slider)c).value) + "/" + F(((Slider)c).maxValue));
            else if (c is Button) line.Append(" interactable=" + ((Button)c).interactable);
            else if (c is Canvas) line.Append(" canvas=" + (((Canvas)c).enabled ? "on" : "off") + " order=" + ((Canvas)c).sortingOrder);
            else if (c is SpriteRenderer) line.Append(" sprite=" + Name(((SpriteRenderer)c).sprite) + " alpha=" + F(((SpriteRenderer)c).color.a));
            else if (c is Animator) line.Append(" animator=" + Name(((Animator)c).runtimeAnimatorController)
                + (((Animator)c).enabled ? "" : " (off)") + string.Concat(((Animator)c).Triggers().Select(n => " trigger=" + n)));
            else if (c is AudioSource) line.Append(" clip=" + Name(((AudioSource)c).clip) + (((AudioSource)c).isPlaying ? " playing" : ""));
            else if (c is Rigidbody2D) line.Append(" velocity=" + ((Rigidbody2D)c).velocity + " gravity=" + F(((Rigidbody2D)c).gravityScale));
        }
        output.WriteLine(line);
        // Each level of children is indented two more spaces.
        foreach (Transform child in t) Show(child, indent + "  ");
    }

    static string Name(UnityEngine.Object asset) { return asset == null ? "none" : asset.name; }
    static string F(float value)
    {
        // Rounds to two decimals, so F(0.456f) gives "0.46" and F(2f) gives "2". A rounded
        // negative zero is replaced by 0, so F(-0.001f) prints "0" rather than "-0".
        double rounded = Math.Round(value, 2);
        return (rounded == 0 ? 0 : rounded).ToString("0.##", CultureInfo.InvariantCulture);
    }
}
