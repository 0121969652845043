// The start: it does the part of Unity's player and of the scene, which are not here. It creates
// the station's objects and components, wires their fields as the scene does, runs frames in real
// time and takes each typed line as a button: "component method [argument]", or "toggle station".
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds every object it creates in creation order; Press looks components up in that order and
/// Print lists them in it.
/// </summary>
public class Scene
{
    public readonly List<GameObject> objects = new List<GameObject>();
    public readonly script_expe expe;
    public readonly script_watchdog watchdog;

    /// <summary>
    /// Wire fills only fields that are still null, so cbid, server and the Toggle arrays are set
    /// before the Wire calls that would otherwise fill them; int fields are never null and are left
    /// alone. No Start runs here: each MonoBehaviour added waits for the next Player.Frame, so
    /// every field is set before any Start reads it.
    /// </summary>
    public Scene(int stations, int cbid)
    {
        var station = Add("station");
        expe = station.AddComponent<script_expe>();
        watchdog = station.AddComponent<script_watchdog>();
        expe.cbid = watchdog.cbid = cbid;
        expe.server = watchdog.server = "127.0.0.1";
        Wire(expe, stations);
        watchdog.Toggle = Enumerable.Range(0, stations).Select(i => Add("script_watchdog.Toggle" + i).AddComponent<Toggle>()).ToArray();
        watchdog.ToggleGameobject = watchdog.Toggle.Select(toggle => toggle.gameObject).ToArray();
        foreach (var toggle in watchdog.Toggle) toggle.gameObject.AddComponent<interactable_toggle>().toggle = toggle;
        Wire(watchdog, stations);
        // Webcam is the GameObject that Wire(expe) made for that field, so these lines must come
        // after it.
        expe.Webcam.AddComponent<Renderer>();
        expe.Webcam.AddComponent<webcam>();
        Wire(Add("changetext").AddComponent<changetext>(), stations);
        Wire(Add("threadtest").AddComponent<threadtest>(), stations);
        Add("SpeedTestClass").AddComponent<SpeedTestClass>();
    }

    private GameObject Add(string name)
    {
        var gameObject = new GameObject(name);
        objects.Add(gameObject);
        return gameObject;
    }

    /// <summary>
    /// A Texture is a plain object with no GameObject, a GameObject field gets the new object
    /// itself, and any other type becomes a component on a new object named after the field, such
    /// as script_expe.Text_status.
    /// </summary>
    private object Make(Type type, string name)
    {
        if (type == typeof(Texture)) return new Texture { name = name };
        var gameObject = Add(name);
        return type == typeof(GameObject) ? gameObject : (object)gameObject.AddComponent(type);
    }

    /// <summary>Gives each public field that is still empty an object of its own, an array one per station.</summary>
    private void Wire(Component component, int stations)
    {
        foreach (var field in component.GetType().GetFields())
        {
            // Fields set before the call, and value-type fields, which GetValue boxes and so never
            // return as null, are left as they are.
            if (field.GetValue(component) != null) continue;
            var name = component.GetType().Name + "." + field.Name;
            if (!field.FieldType.IsArray)
            {
                field.SetValue(component, Make(field.FieldType, name));
                continue;
            }
            // With 3 stations, the TMP_Text[] field TextCB of script_watchdog gets three objects
            // named script_watchdog.TextCB0 to script_watchdog.TextCB2.
            var array = Array.CreateInstance(field.FieldType.GetElementType(), stations);
            for (int i = 0; i < stations; i++) array.SetValue(Make(field.FieldType.GetElementType(), name + i), i);
            field.SetValue(component, array);
        }
    }

    /// <summary>A button: "component method [argument]"; "toggle station" clicks that station's toggle.</summary>
    public object Press(string line)
    {
        // At most three parts, so an argument keeps its spaces: "changetext SetText hello world"
        // gives words[2] = "hello world".
        var words = line.Split(new[] { ' ' }, 3);
        if (words[0] == "toggle")
        {
            int station = int.Parse(words[1]);
            var toggle = watchdog.Toggle[station];
            // The stub Toggle raises no change event, so the click's handler is called by hand
            // after the flip, and then the cooldown starts.
            toggle.isOn = !toggle.isOn;
            watchdog.Ontogglechecked(station);
            toggle.GetComponent<interactable_toggle>().interractable_off();
            return null;
        }
        // First throws when no component has that type name; Main's Player.Call logs the
        // exception.
        var component = objects.SelectMany(o => o.GetComponents<Component>()).First(c => c.GetType().Name == words[0]);
        var method = component.GetType().GetMethod(words[1]);
        // Every parameter gets the same third word, converted to that parameter's type; a method
        // with parameters but no third word throws when words[2] is read.
        var arguments = method.GetParameters().Select(p => Convert.ChangeType(words[2], p.ParameterType)).ToArray();
        return method.Invoke(component, arguments);
    }

    public void Print()
    {
        foreach (var gameObject in objects)
        {
            var parts = new[] { gameObject.name, gameObject.activeSelf ? "on" : "off" }
                .Concat(gameObject.GetComponents<Component>().Select(Describe));
            Console.WriteLine(string.Join(" ", parts.Where(part => part != null)));
        }
    }

    private static string Describe(Component component)
    {
        switch (component)
        {
            case TMP_Text label:
                return "\"" + label.text + "\" " + label.color;
            case Toggle toggle:
                return (toggle.isOn ? "ticked" : "unticked") + (toggle.interactable ? " interactable" : " not interactable");
            case RawImage dot:
                return "texture " + dot.texture?.name;
            case Renderer renderer:
                var camera = renderer.material.mainTexture as WebCamTexture;
                return "texture " + camera?.name + (camera?.isPlaying == true ? " playing" : "");
        }
        var speed = component.GetType().GetProperty("DownloadSpeed");
        return speed == null ? null : "DownloadSpeed " + speed.GetValue(component);
    }
}

public static class Program
{
    /// <summary>Arguments: the number of stations, and this station's cbid.</summary>
    public static void Main(string[] args)
    {
        var scene = new Scene(int.Parse(args[0]), int.Parse(args[1]));
        var lines = new BlockingCollection<string>();
        // Console.ReadLine blocks, so it runs on its own thread and frames keep going between
        // lines; as a background thread it does not keep the process alive.
        new Thread(() =>
        {
            for (string typed; (typed = Console.ReadLine()) != null;) lines.Add(typed);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        while (!lines.IsCompleted)
        {
            Player.Frame();
            // Waits at most 20 ms for a line, so with no input a frame runs about every 20 ms.
            if (!lines.TryTake(out var line, 20)) continue;
            // An empty line presses nothing but still reprints the scene.
            var result = line == "" ? null : Player.Call(() => scene.Press(line));
            // A collection result is joined with commas; a string, though enumerable, is printed
            // whole.
            if (result != null) Console.WriteLine(result is IEnumerable items && !(result is string) ? string.Join(", ", items.Cast<object>()) : result);
            scene.Print();
        }
    }
}
