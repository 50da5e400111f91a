// The start: opens the menu scene, reads what a person does from standard input, one line a
// thing, steps the engine after it, and prints what is on screen.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The constructor resets the engine's static state and opens the menu; each Do call then applies
/// one input line.
/// </summary>
public class Player
{
    readonly TextWriter output;

    public Player(TextWriter output, int seed = 0)
    {
        this.output = output;
        // With seed 0 the generator keeps its default seed, so runs differ; any other seed makes
        // Random.Range repeat between runs.
        if (seed != 0)
        {
            UnityEngine.Random.InitState(seed);
        }
        // These are static and would otherwise keep a previous Player's values in the same
        // process.
        Time.time = 0;
        Input.mousePosition = new Vector3(0, 0, 0);
        Application.quit = false;
        centr.play_sujet = false;
        // Open looks the name up among the registered builders, so both must be registered first.
        SceneManager.Register("menu", Scenes.menu);
        SceneManager.Register("play", Scenes.play);
        SceneManager.Open("menu");
    }

    public static void Main(string[] args)
    {
        var player = new Player(Console.Out, args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        // The quit flag is checked before each read, so no line is read after a handler quits.
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            player.Do(line);
        }
    }

    // One thing a person does.
    public void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with // do nothing and take no step.
        if (words.Length == 0 || words[0].StartsWith("//"))
        {
            return;
        }
        switch (words[0])
        {
            // show and wait skip the final step: "wait 3" steps three times, "wait 0" not at all.
            case "show":
                show(words.Length > 1 ? words[1] : "");
                return;
            case "wait":
                for (int i = 0; i < int.Parse(words[1]); i++)
                {
                    Engine.Step();
                }
                return;
            case "key":
                // The key is down only for the step at the end of Do; Engine.Step clears it
                // afterward.
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                break;
            default:
                click(words);
                break;
        }
        Engine.Step();
    }

    /// <summary>
    /// The first active match in scene order wins, else the first inactive one, else null; in the
    /// menu, "text" gives the label under play.
    /// </summary>
    public static GameObject find(string what)
    {
        GameObject found = null;
        foreach (GameObject g in SceneManager.all_objects())
        {
            string p = path(g);
            if ("#" + g.id == what || p == what || p.EndsWith("/" + what))
            {
                if (g.activeInHierarchy)
                {
                    return g;
                }
                found = found ?? g;
            }
        }
        return found;
    }

    static string path(GameObject g)
    {
        return g.transform.parent == null ? g.name : path(g.transform.parent.gameObject) + "/" + g.name;
    }

    // A click or hover: the handler on the object's component, given the second object where it takes one.
    void click(string[] words)
    {
        GameObject target = find(words[0]);
        // find may return an inactive object; it is reported, not clicked.
        if (target == null || !target.activeInHierarchy)
        {
            output.WriteLine(words[0] + ": not on screen");
            return;
        }
        string[] handler = words.Length > 1 ? words[1].Split('.') : new[] { "" };
        foreach (Component c in target.GetComponents().ToArray())
        {
            // "Type.Method" limits the search to that type name; a bare name calls the first
            // component with that public method, and only that one.
            if (handler.Length == 2 && c.GetType().Name != handler[0])
            {
                continue;
            }
            MethodInfo m = c.GetType().GetMethod(handler[handler.Length - 1], BindingFlags.Instance | BindingFlags.Public);
            if (m == null)
            {
                continue;
            }
            // The single argument is the object named by words[2], or null when that word is
            // missing or nothing matches.
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { words.Length > 2 ? find(words[2]) : null };
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                // A failing handler is printed and the line still counts, so Do still steps the
                // engine.
                Console.Error.WriteLine(e.InnerException);
            }
            return;
        }
        output.WriteLine(words[0] + ": no " + (words.Length > 1 ? words[1] : "handler"));
    }

    // What is on screen: each active object with its texts and animator bools.
    void show(string filter)
    {
        output.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject g in SceneManager.all_objects())
        {
            string p = path(g);
            if (!g.activeInHierarchy || !p.Contains(filter))
            {
                continue;
            }
            // The first menu caption prints its id, then play/text (1700, 700, 0) and "Сюжет" in
            // quotes: the label sits at its button's origin.
            var line = new StringBuilder("#" + g.id + " " + p + " " + g.transform.position);
            foreach (Component c in g.GetComponents())
            {
                if (c is Text t)
                {
                    line.Append(" \"" + t.text + "\"");
                }
                if (c is TextMeshPro tmp)
                {
                    line.Append(" \"" + tmp.text + "\"");
                }
                if (c is Animator a)
                {
                    foreach (var b in a.GetBools())
                    {
                        line.Append(" " + b.Key + "=" + b.Value);
                    }
                }
            }
            output.WriteLine(line);
        }
    }
}
