/*
 * Drives the game from typed text. Start registers the Main scene and thirty level scenes named 0
 * to 29, loads Main and runs one frame. Run splits each line into words, hands them to Do, then
 * advances one frame whether the command worked or not. Do turns each verb into input the scripts
 * would otherwise get: a button click, a slider value, pointer events, a key, a tilt, a physics
 * contact, or a printout of texts or components. Bad arguments end up as exceptions that Run
 * prints without stopping.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: registers the scenes, loads Main, and turns typed commands into the input
/// the engine would pass to the scripts. Each command runs one frame after it.
/// </summary>
public static class Commands
{
    /// <summary>
    /// This pointer is shared by every pointer command, so a drag continues from wherever the last
    /// down, enter or click left it.
    /// </summary>
    static readonly PointerEventData pointer = new PointerEventData();

    public static void Start()
    {
        Engine.RegisterScene("Main", MainScene.Build);
        for (int i = 0; i < 30; i++)
        {
            // The copy is needed because a for loop's variable is shared across iterations;
            // without it every level lambda would see 30.
            int index = i;
            Engine.RegisterScene(i.ToString(), () => LevelScene.Build(index));
        }
        SceneManager.LoadScene("Main");
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // Tokens are quoted strings or runs of non-space, with the quotes trimmed, so click "Play
        // Button" gives click and Play Button.
        string[] a = Regex.Matches(line, "\"[^\"]*\"|\\S+").Cast<Match>().Select(m => m.Value.Trim('"')).ToArray();
        // A blank line does nothing and runs no frame.
        if (a.Length == 0) return;
        try
        {
            Do(a);
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // A missing argument, an unparsable number and an unknown name all arrive as one of
            // these three types.
            Console.WriteLine("Can't do '" + line + "': " + e.Message);
        }
        Engine.Frame();
    }

    /// <summary>
    /// The invariant culture keeps the dot as the decimal separator whatever the system locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static GameObject Named(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) throw new ArgumentException("no active object " + name);
        return go;
    }

    static void Do(string[] a)
    {
        switch (a[0])
        {
            case "wait":
                // This runs n - 1 frames because Run adds the last one. With a frame time of 0.02
                // s, wait 0.1 gives n = 5: four frames here and the fifth in Run. A wait under 1.5
                // frames adds nothing here.
                for (int n = (int)Math.Round(F(a[1]) / Engine.FrameTime); n > 1; n--) Engine.Frame();
                break;
            case "click":
                Button b = Named(a[1]).GetComponent<Button>();
                if (b.interactable) b.onClick.Invoke();
                break;
            case "slide":
                Named(a[1]).GetComponent<Slider>().value = F(a[2]);
                break;
            case "pointer":
                // Coordinates are read only when both x and y follow the event kind; otherwise the
                // pointer goes to the origin.
                Pointer(Named(a[1]), a[2], a.Length > 4 ? new Vector2(F(a[3]), F(a[4])) : Vector2.zero);
                break;
            case "key":
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1]));
                // Together with the frame Run adds, a key command advances two frames.
                Engine.Frame();
                break;
            case "tilt":
                Engine.Tilt(new Vector3(F(a[1]), F(a[2]), F(a[3])));
                break;
            case "touch":
                Touch(Named(a[1]), Named(a[2]));
                break;
            case "show":
                foreach (Text t in Engine.Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Text>()))
                    Console.WriteLine(Path(t.transform) + ": " + t.text);
                break;
            case "inspect":
                Inspect(Named(a[1]));
                break;
            default:
                throw new ArgumentException("unknown command");
        }
    }

    static void Pointer(GameObject go, string kind, Vector2 xy)
    {
        // A drag moves the pointer by its delta. Enddrag leaves the pointer as it is. Every other
        // kind places it at xy with no delta. For example, down at 10 0 then drag 5 0 leaves it at
        // 15 0 with a delta of 5 0.
        if (kind == "drag") { pointer.delta = xy; pointer.position += xy; pointer.dragging = true; }
        else if (kind != "enddrag") { pointer.position = xy; pointer.delta = Vector2.zero; pointer.dragging = false; }
        foreach (Component c in go.GetComponents<Component>())
        {
            try
            {
                // An error thrown by one handler is reported and the remaining components still
                // get the event. The ArgumentException for an unknown kind escapes to Run.
                switch (kind)
                {
                    case "enter": (c as IPointerEnterHandler)?.OnPointerEnter(pointer); break;
                    case "exit": (c as IPointerExitHandler)?.OnPointerExit(pointer); break;
                    case "down": (c as IPointerDownHandler)?.OnPointerDown(pointer); break;
                    case "up": (c as IPointerUpHandler)?.OnPointerUp(pointer); break;
                    case "click": (c as IPointerClickHandler)?.OnPointerClick(pointer); break;
                    case "drag": (c as IDragHandler)?.OnDrag(pointer); break;
                    case "enddrag": (c as IEndDragHandler)?.OnEndDrag(pointer); break;
                    default: throw new ArgumentException("unknown pointer event " + kind);
                }
            }
            catch (Exception e) when (!(e is ArgumentException)) { Engine.Report(e); }
        }
        // The flag is cleared only after the handlers ran, so OnEndDrag still sees dragging as
        // true.
        if (kind == "enddrag") pointer.dragging = false;
    }

    /// <summary>As the physics engine reports a contact: triggers where either is one, else a collision.</summary>
    static void Touch(GameObject a, GameObject b)
    {
        Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
        if (ca == null || cb == null) throw new ArgumentException("both need a collider");
        bool trigger = ca.isTrigger || cb.isTrigger;
        // Each side receives the other's collider, or a Collision built from it.
        a.SendMessage(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)cb : new Collision(cb));
        b.SendMessage(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)ca : new Collision(ca));
    }

    static string Path(Transform t) { return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name; }

    static void Inspect(GameObject go)
    {
        Console.WriteLine(Path(go.transform) + " active=" + go.activeSelf + " position=" + go.transform.position);
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            Console.WriteLine("  " + c.GetType().Name);
            foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                PropertyInfo p = m as PropertyInfo;
                // Only properties added by the component's own type count, leaving out indexers
                // and those of Component and Behaviour. With the next line, a member is printed
                // when it is a field or such a property and is not called name.
                bool own = p != null && p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(Behaviour) && p.GetIndexParameters().Length == 0;
                if (!(m is FieldInfo) && !own || m.Name == "name") continue;
                object v = p != null ? p.GetValue(c) : ((FieldInfo)m).GetValue(c);
                // Arrays print as their length, for example [3] for three sprites, and engine
                // objects print by name.
                Console.WriteLine("    " + m.Name + " = " + (v is Array ? "[" + ((Array)v).Length + "]" : v is UnityEngine.Object ? ((UnityEngine.Object)v).name : v));
            }
        }
    }
}
