/*
 * Reads commands from standard input one line at a time, echoes each, and turns it into an action
 * on the scene Scene.Build made. An action can be a script method called as a button would call
 * it, a finger, a physics contact, a link click, a map scroll, the next ad result, or a printout.
 * Most commands are followed by one engine frame, so their effects show in later output. wait runs
 * many frames, while show, blank lines and # lines run none. A failing command prints its message
 * and the loop goes on to the next line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The engine's part of a run: builds the scene, runs frames of 1/60 s and turns typed commands
/// into button clicks, the finger, swipes of the level map and physics contacts. Saved progress
/// lives in prefs.txt, or in the file named by the first argument.
/// </summary>
public static class Program {
    /// <summary>
    /// Every frame the host runs has this length, so "wait 1" runs 60 frames.
    /// </summary>
    const float FrameTime = 1 / 60f;

    public static void Main(string[] args) {
        // With the invariant culture, float.Parse of command numbers and the floats printed by
        // show use a dot as decimal point on any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Set before Start because Scene.Build calls Engine.Reset, which loads the prefs from this
        // path.
        Engine.PrefsPath = args.Length > 0 ? args[0] : "prefs.txt";
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) {
            try {
                Execute(line);
            } catch (Exception e) {
                // Click calls the script through reflection, which wraps the script's exception in
                // a TargetInvocationException; the inner message is the one worth printing.
                Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    /// <summary>
    /// Loads the scene and runs its first frame.
    /// </summary>
    public static void Start() {
        Scene.Build();
        // The first frame wakes and starts the scripts on active objects, because nothing wakes
        // while the scene is still loading.
        Engine.Frame(FrameTime);
    }

    public static void Execute(string line) {
        line = line.Trim();
        // Blank lines and # lines are comments in the command script: they are not echoed and run
        // no frame.
        if (line.Length == 0 || line.StartsWith("#")) return;
        Console.WriteLine("> " + line);
        // word[0] always exists because the line is not empty. A missing argument throws an
        // IndexOutOfRangeException, which Main reports.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word[0]) {
            case "click":
                // click <object> <method> [argument]. The object must be active in the hierarchy,
                // because Find is called without inactiveToo.
                Click(Scene.Find(word[1]), word[2], word.Length > 3 ? word[3] : null);
                break;
            case "touch":
                // The phase name is matched ignoring case, so "touch began 960 540" works. x and y
                // become both the touch and the mouse position seen by the next frame's Update.
                Engine.Touch(Enum.Parse<TouchPhase>(word[1], true), float.Parse(word[2]), float.Parse(word[3]));
                break;
            case "enter":
            case "exit":
                // Both objects' scripts get the message, and each is handed the other object's
                // collider.
                Engine.Contact(Scene.Find(word[1]), Scene.Find(word[2]), word[0] == "enter");
                break;
            case "link":
                // Finds the object even when it is inactive. Raises the link event with the href
                // name, e.g. "link Links Help".
                Scene.Find(word[1], true).GetComponent<TextPic>().onHrefClick.Invoke(word[2]);
                break;
            case "scroll":
                // Pages sit 1920 apart under Map, so "scroll -1920" puts page 2's holder at x 0.
                Scene.Find("Map").transform.localPosition = new Vector3(float.Parse(word[1]), 0, 0);
                break;
            case "video":
                // Affects only the next video shown, because Advertisement.Show sets the result
                // back to Finished afterwards.
                Advertisement.nextResult = Enum.Parse<ShowResult>(word[1], true);
                break;
            case "wait":
                // The duration is rounded to whole frames: "wait 0.5" runs 30 frames and "wait
                // 0.001" runs none. The return skips the extra frame at the end.
                for (int i = (int)Math.Round(float.Parse(word[1]) / FrameTime); i > 0; i--) Engine.Frame(FrameTime);
                return;
            case "show":
                // Without a name, every root is printed. With a name, the subtree of that active
                // object is printed.
                foreach (var go in word.Length > 1 ? new[] { Scene.Find(word[1]) } : Engine.Roots) Show(go, "");
                return;
            case "prefs":
                // Keys are sorted ordinally so the line is the same on every run, whatever order
                // the dictionary holds them in.
                Console.WriteLine(string.Join(" ", Engine.Prefs.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value)));
                break;
            default:
                throw new ArgumentException("unknown command " + word[0]);
        }
        // One frame after each acting command lets Update react before the next line is read.
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// What a UI button's OnClick does: calls the public method on a script of the object.
    /// </summary>
    static void Click(GameObject go, string method, string number) {
        // Scripts are tried in component order, and the first one with a public method of that
        // name and arity is used.
        foreach (var script in go.GetComponents<MonoBehaviour>()) {
            var handler = script.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (number == null ? 0 : 1));
            if (handler != null) {
                // Convert.ChangeType turns the word into the parameter's type, e.g. "5" becomes
                // int 5. A word that cannot be converted throws.
                handler.Invoke(script, number == null ? null : new[] { Convert.ChangeType(number, handler.GetParameters()[0].ParameterType) });
                return;
            }
        }
        throw new ArgumentException("no " + method + " on " + go.name);
    }

    static void Show(GameObject go, string indent) {
        // Only activeSelf is checked, but an inactive object's children are never reached either,
        // so only the active tree is printed.
        if (!go.activeSelf) return;
        Console.WriteLine(indent + go.name + string.Concat(go.GetComponents<Component>().Select(Describe)));
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, indent + "  ");
    }

    static string Describe(Component part) {
        Transform t = part.transform;
        switch (part) {
            // A Transform adds text only when it is scaled, and then shows only the x scale.
            case Transform when t.localScale != Vector3.one: return " scale " + t.localScale.x.ToString("F2");
            case Text text: return " \"" + text.text + "\"" + (text.color.a < 1 ? " alpha " + text.color.a.ToString("F2") : "");
            case Image image: return " " + image.color + (image.sprite != null ? " " + image.sprite.name : "");
            case UIObjectMove: return " at " + t.position;
            case SpriteRenderer sprite: return " at " + t.position + " " + sprite.color;
            case LineRenderer line: return " points" + string.Concat(Enumerable.Range(0, line.numPositions).Select(i => " " + (Vector2)line.GetPosition(i)));
            // Only colliders whose parent has a LineRenderer are described, so the plain colliders
            // of levels, car and walls add nothing.
            case BoxCollider2D box when t.parent != null && t.parent.GetComponent<LineRenderer>() != null:
                return " collider " + box.size + " at " + (Vector2)t.position + " angle " + t.localEulerAngles.z.ToString("F1");
            case Rigidbody2D body: return " body " + body.bodyType + " gravity " + body.gravityScale;
            case WheelJoint2D wheel: return " motor " + wheel.motor.motorSpeed + " torque " + wheel.motor.maxMotorTorque;
            case Animator animator: return " state " + animator.state;
            case AudioSource audio: return " audio " + audio.clip?.name + (audio.isPlaying ? " playing" : "") + " volume " + audio.volume + " last " + audio.lastOneShot?.name;
            case Camera camera: return " camera size " + camera.orthographicSize + " at " + t.position;
            default: return "";
        }
    }
}
