using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The console start: does Unity's part. Builds the scenes and level prefabs, runs frames of 1/60 s and
/// turns typed commands (see the README) into input, clicks, contacts and frames.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Boot(args.Length > 0 ? args[0] : "data");
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>Starts the game afresh on a data folder: saved ints are read from it, the first scene is Loading.</summary>
    public static void Boot(string dataFolder)
    {
        Directory.CreateDirectory(dataFolder);
        Application.persistentDataPath = Path.GetFullPath(dataFolder);
        Application.isQuitting = false;
        PlayerPrefs.Reload();
        Input.held = false;
        Engine.time = 0;
        Scenes.Register();
        Engine.Load("Loading");
    }

    /// <summary>Runs one command; each but wait and show runs one frame.</summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        System.Action events = null;
        switch (words[0])
        {
            case "wait":
                for (int i = (int)Math.Round(Number(words[1]) * 60); i > 0 && !Application.isQuitting; i--)
                {
                    Engine.Frame();
                }
                return;
            case "show":
                GameObject shown = Find(words[1], true);
                if (shown)
                {
                    Show(shown, "");
                }
                return;
            case "press":
                Input.down = Input.held = true;
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "drag":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "release":
                Input.up = true;
                Input.held = false;
                break;
            case "escape":
                Input.escape = true;
                break;
            case "click":
            case "hit":
            case "enter":
            case "move":
                events = () => Deliver(words);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Engine.Frame(events);
        Input.down = Input.up = Input.escape = false;
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>An active object of that name; for show, an inactive one too.</summary>
    static GameObject Find(string name, bool inactiveToo)
    {
        GameObject found = GameObject.Find(name);
        if (found == null && inactiveToo)
        {
            found = Engine.objects.Find(obj => obj.name == name);
        }
        if (found == null)
        {
            Console.WriteLine("no " + name + " here");
        }
        return found;
    }

    /// <summary>A click, contact or scroll, given as NGUI and the physics engine would in this frame.</summary>
    static void Deliver(string[] words)
    {
        GameObject target = Find(words[1], false);
        if (target == null)
        {
            return;
        }
        if (words[0] == "move")
        {
            target.transform.localPosition = new Vector3(Number(words[2]), Number(words[3]), target.transform.localPosition.z);
        }
        else if (words[0] == "click")
        {
            target.SendMessage("OnClick", null);
            UIButton button = target.GetComponent<UIButton>();
            if (button && button.onClick != null)
            {
                try
                {
                    button.onClick();
                }
                catch (Exception e)
                {
                    Engine.Log(e);
                }
            }
        }
        else
        {
            Contact(target, words[0] == "enter", words.Length > 2 ? words[2] : "Ball");
        }
    }

    /// <summary>
    /// A collision (Enter, Stay, Exit) or a pass through a trigger (Enter, Exit) between two active objects
    /// whose colliders are enabled, told to both as the physics engine would.
    /// </summary>
    static void Contact(GameObject target, bool trigger, string byName)
    {
        GameObject by = Find(byName, false);
        Collider2D targetCollider = target.GetComponent<Collider2D>();
        Collider2D byCollider = by == null ? null : by.GetComponent<Collider2D>();
        if (!targetCollider || !byCollider || !targetCollider.enabled || !byCollider.enabled || targetCollider.isTrigger != trigger)
        {
            Console.WriteLine("no contact between " + target.name + " and " + byName);
            return;
        }
        string[] phases = trigger ? new[] { "Enter", "Exit" } : new[] { "Enter", "Stay", "Exit" };
        foreach (string phase in phases)
        {
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            target.SendMessage(message, trigger ? byCollider : new Collision2D());
            by.SendMessage(message, trigger ? targetCollider : new Collision2D());
        }
    }

    static void Show(GameObject obj, string indent)
    {
        Transform t = obj.transform;
        Console.WriteLine(indent + obj.name + ": active " + obj.activeSelf + ", position " + t.position + ", scale " + t.localScale
            + ", z " + t.eulerAngles.z.ToString("0.###", CultureInfo.InvariantCulture));
        foreach (Component component in obj.Components)
        {
            if (component is Transform)
            {
                continue;
            }
            string values = "";
            foreach (MemberInfo member in component.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                if (member.DeclaringType == typeof(Component) || member.DeclaringType == typeof(Object))
                {
                    continue;
                }
                if (member is FieldInfo)
                {
                    values += " " + member.Name + "=" + Text(((FieldInfo)member).GetValue(component));
                }
                else if (member is PropertyInfo && ((PropertyInfo)member).GetIndexParameters().Length == 0)
                {
                    values += " " + member.Name + "=" + Text(((PropertyInfo)member).GetValue(component));
                }
            }
            Console.WriteLine(indent + "  " + component.GetType().Name + ":" + values);
        }
        foreach (Transform child in t)
        {
            Show(child.gameObject, indent + "  ");
        }
    }

    static string Text(object value)
    {
        if (value is Object)
        {
            return (Object)value ? ((Object)value).name : "none";
        }
        if (value is Array)
        {
            string items = "";
            foreach (object item in (Array)value)
            {
                items += (items.Length > 0 ? "," : "") + Text(item);
            }
            return "[" + items + "]";
        }
        if (value is float)
        {
            return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
        }
        return value == null ? "none" : value is Delegate ? "set" : value.ToString();
    }
}
