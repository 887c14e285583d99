// The player's commands, as the host passes them on: wait, press, key, type, swipe, ride, load, show.
using System;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    public static void Execute(string line)
    {
        // Empty entries are dropped, so runs of spaces between words do no harm.
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Rejoins the words from index `from` onward with single spaces, for example the words of
        // a typed sentence.
        string rest(int from) { return string.Join(" ", words.Skip(from)); }
        switch (words[0])
        {
            case "wait": Host.Wait(float.Parse(words[1])); break;
            // The form is "press OBJECT METHOD [ARG...]". Everything after the method name becomes
            // one string argument, and with nothing there the argument is null, so only
            // parameterless methods match.
            case "press": Press(Find(words[1]), words[2], words.Length > 3 ? rest(3) : null); break;
            case "key":
                // The name must be a KeyCode member, such as "Escape". The key is held for one
                // frame of host time.
                Host.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Host.Frame(Host.FrameTime);
                break;
            // Sets the field's text directly. No change event is raised here.
            case "type": Find(words[1]).GetComponent<InputField>().text = rest(2); break;
            case "swipe": Swipe(words[1]); break;
            case "ride": Ride(float.Parse(words[1]), words.Length > 2 && words[2] == "back"); break;
            case "load": Host.Open(int.Parse(words[1])); break;
            case "show": Fields.Show(); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    // The scene object of that name, an active one first.
    public static GameObject Find(string name)
    {
        // First throws when no object has the name. Sorting true before false puts an active match
        // ahead of inactive ones.
        return Host.Objects.Where(o => o.name == name).OrderByDescending(o => o.activeInHierarchy).First();
    }

    // A button press: METHOD(ARG) on one of the object's behaviours, or on the GameObject itself.
    static void Press(GameObject target, string methodName, string argument)
    {
        // The argument count chooses between a parameterless method and a one-parameter one of the
        // same name.
        int count = argument == null ? 0 : 1;
        // The behaviours are tried in component order and the GameObject last. The first receiver
        // with a matching method is invoked and the search stops.
        foreach (var receiver in Host.Components(target).OfType<MonoBehaviour>().Append<object>(target))
        {
            var method = receiver.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == count);
            if (method == null) continue;
            // The text is converted to the parameter's type, so "3" can call a method taking an
            // int. Text that cannot convert throws out of Execute to the caller.
            var args = count == 0 ? null : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType) };
            try { method.Invoke(receiver, args); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
            return;
        }
        Console.WriteLine("no " + methodName + " on " + target.name);
    }

    // The rider holds the throttle and steers toward the next point of the road, or away from it.
    static void Ride(float seconds, bool back)
    {
        // The first BikeCamera found decides which bike is ridden.
        var camera = Host.Objects.Select(o => o.GetComponent<BikeCamera>()).FirstOrDefault(c => c != null);
        if (camera == null)
        {
            Console.WriteLine("no bike to ride here");
            return;
        }
        var bike = camera.target;
        var road = bike.GetComponent<DirectionIndicator>();
        camera.BikeAccelForward(1f);
        // The frame count is seconds / FrameTime rounded. At 0.02 s a frame, "ride 2" gives 100
        // frames. The loop stops early if the scene changes or the game quits.
        for (int i = 0, scene = Host.Scene; i < (int)Math.Round(seconds / Host.FrameTime) && Host.Scene == scene && !Host.QuitRequested; i++)
        {
            // currPos is the DirectionIndicator's static index of the player's current waypoint.
            var ahead = road.waypoints[DirectionIndicator.currPos].position - bike.position;
            // The height difference is dropped so the bike stays level. "back" turns it to face
            // directly away from the point.
            bike.forward = new Vector3(ahead.x, 0f, ahead.z) * (back ? -1f : 1f);
            Host.Frame(Host.FrameTime);
        }
        // The throttle is released once the ride ends.
        if (camera != null) camera.BikeAccelForward(0f);
    }

    // A finger across the screen: down in the middle, moved, and up 300 pixels away.
    static void Swipe(string direction)
    {
        // The finger starts at (500,500). "left", "right" and "up" end 300 px that way, and any
        // other word means down.
        var middle = new Vector2(500f, 500f);
        var end = direction switch
        {
            "left" => new Vector2(200f, 500f),
            "right" => new Vector2(800f, 500f),
            "up" => new Vector2(500f, 800f),
            _ => new Vector2(500f, 200f),
        };
        // Three frames pass: the touch begins in the middle, then moves to the end, then ends
        // there.
        foreach (var (position, phase) in new[] { (middle, TouchPhase.Began), (end, TouchPhase.Moved), (end, TouchPhase.Ended) })
        {
            Host.SetTouches(new Touch { fingerId = 0, position = position, phase = phase });
            Host.Frame(Host.FrameTime);
        }
        // Clears the touches so later frames see no finger.
        Host.SetTouches();
    }
}
