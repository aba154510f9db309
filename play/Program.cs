/*
 * Plays a mission from commands read one per line from standard input. Main sets Scene.Build as
 * the level builder, starts the mission given by the first argument (1 if none), and then hands
 * each line to Command until input ends. Command either handles a fixed verb (wait, key, online,
 * offline, show, set) or treats the line as "object name, method, arguments" and calls that public
 * method by reflection. Value turns each word into the type that a parameter or field needs, and
 * Show prints the state of the scene.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays a mission scene from commands read one a line from standard input (see README).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Engine.BuildLevel = Scene.Build;
        // The mission number is 1-based and indexes Scene.Levels, so a value outside 1 to 10
        // throws here, before the loop, where nothing catches it.
        Scene.StartMission(args.Length > 0 ? int.Parse(args[0]) : 1);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                Command(line.Trim());
            }
            catch (Exception e)
            {
                // Methods called through MethodInfo.Invoke wrap their exceptions in
                // TargetInvocationException, so the inner one is printed to show the game's own
                // message; any failing command prints a message and the loop goes on.
                Console.WriteLine((e.InnerException ?? e).Message);
            }
        }
    }

    static void Command(string line)
    {
        // A blank line gives no words, so FirstOrDefault returns null and the line is skipped.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "wait":
                // "wait 1.5" runs Math.Round(1.5 / 0.02) = 75 frames; the invariant culture keeps
                // the decimal point the same on every locale.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "key":
                // The key counts as released on the next frame only, so one frame is run here for
                // Input.GetKeyUp to see it.
                Engine.ReleaseKey(Enum.Parse<KeyCode>(words[1]));
                Engine.Run(0.02f);
                return;
            case "online":
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                return;
            case "offline":
                Application.internetReachability = NetworkReachability.NotReachable;
                return;
            case "show":
                Show();
                return;
            case "set":
                // Sets a public static field of PlayerPref by name, e.g. "set TotalArmor 2" stores
                // the int 2; a missing value word throws and is reported by Main.
                FieldInfo field = typeof(PlayerPref).GetField(words[1]);
                if (field == null) Console.WriteLine("No PlayerPref field " + words[1]);
                else field.SetValue(null, Value(words[2], field.FieldType));
                return;
        }

        // An object's name may hold spaces ("FPS Player"): the longest name that starts the line is taken.
        GameObject obj = Engine.objects.Where(g => line.StartsWith(g.name + " ")).OrderByDescending(g => g.name.Length).FirstOrDefault();
        if (obj == null)
        {
            Console.WriteLine("No object or command: " + line);
            return;
        }
        string[] rest = line.Substring(obj.name.Length).Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only components on the object itself are searched, inactive ones too, in the order they
        // were added; the GameObject comes last, so a component method wins over a GameObject
        // method of the same name.
        object target = obj.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == obj).Append<object>(obj)
            .FirstOrDefault(t => t.GetType().GetMethod(rest[0]) != null);
        if (target == null)
        {
            Console.WriteLine("No method " + rest[0] + " on " + obj.name);
            return;
        }
        MethodInfo method = target.GetType().GetMethod(rest[0]);
        // Word i+1 fills parameter i and extra words are ignored; a parameter with no word gets
        // its declared default, else zero for a value type or null, e.g. M(int a, int b = 2)
        // called with "5" gets a=5, b=2.
        object[] values = method.GetParameters().Select((p, i) => i + 1 < rest.Length ? Value(rest[i + 1], p.ParameterType)
            : p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
        method.Invoke(target, values);
    }

    // Vector3 is written x,y,z.
    static object Value(string text, Type type)
    {
        // "0,0,10" becomes (0, 0, 10); fewer than three numbers throw, and other types go through
        // Convert.ChangeType.
        if (type != typeof(Vector3)) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        float[] xyz = text.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        return new Vector3(xyz[0], xyz[1], xyz[2]);
    }

    static void Show()
    {
        Console.WriteLine("level " + Application.loadedLevelName + ", time scale " + Time.timeScale + ", banner " + (Admob_Ads.instance && Admob_Ads.instance.bannerShown ? "shown" : "hidden"));
        GameObject player = Scene.Named("FPS Player"), hostage = Scene.Named("Hostage");
        // Without a player only the first line prints.
        if (!player) return;
        foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy && g.GetComponent<Text>()))
            Console.WriteLine("  " + g.name + ": " + g.GetComponent<Text>().text);
        Console.WriteLine("shown: " + string.Join(", ", Engine.objects.Where(g => g.activeInHierarchy && Scene.Panels.Contains(g)).Select(g => g.name)));
        // An object that is not found makes Named return null, so this line throws and Main prints
        // the error.
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "health fill {0:0.00}, armor fill {1:0.00}, music {2}, player hit points {3}",
            Scene.Named("bar_simple").GetComponent<Image>().fillAmount, Scene.Named("ArmorFill").GetComponent<Image>().fillAmount,
            Scene.Named("Music").GetComponent<AudioSource>().isPlaying ? "playing" : "paused", player.GetComponent<FPSPlayer>().hitPoints));
        if (hostage) Console.WriteLine("hostage at " + hostage.transform.position + ", " + hostage.GetComponent<Animator>().state);
    }
}
