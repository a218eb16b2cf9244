// The host's part: loads the menu, runs the frames and passes on the player's clicks and button presses, one command a line.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
    /// <summary>
    /// Frame length in seconds: "wait 0.1" runs 0.1 / 0.02 = 5 frames.
    /// </summary>
    public const float Step = 0.02f;

    /// <summary>
    /// Scenes must be registered before LoadScene, which finds a scene only by a registered name.
    /// Lines are then read until standard input closes, and each line prints at most one answer.
    /// </summary>
    static void Main(string[] args)
    {
        // A seed, where given, replays the same game.
        if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string answer = Run(line);
            if (answer != null) Console.WriteLine(answer);
        }
    }

    /// <summary>
    /// Splits on spaces, skipping repeated ones, and acts on the first word. An empty line, a
    /// missing argument or an unparsable number throws IndexOutOfRange or Format, which the filter
    /// catches. Those cases and an unknown word all answer "? " plus the line; exceptions of any
    /// other type leave Run.
    /// </summary>
    public static string Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w[0])
            {
                case "wait":
                    // The invariant culture reads a dot as the decimal point whatever the
                    // machine's locale.
                    Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
                    return State();
                case "click":
                    // A click only records the point; it is seen in the next frame that Wait runs,
                    // so it answers nothing.
                    Engine.Click(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
                    return null;
                case "press":
                    return Press(w[1], w[2], w.Length > 3 ? w[3] : null);
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { }
        return "? " + line;
    }

    public static void Wait(float seconds)
    {
        // Whole frames only: 0.01 / 0.02 = 0.5 rounds to even, giving 0, so "wait 0.01" runs no
        // frame. A negative time also runs none.
        for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Engine.Frame(Step);
    }

    /// <summary>What a UI button does: calls the method on the component of the active object that has it.</summary>
    public static string Press(string name, string method, string arg = null)
    {
        // Find sees only active objects, so a button under a hidden parent answers "no active
        // object".
        var go = GameObject.Find(name);
        if (go == null) return "no active object " + name;
        foreach (var c in go.GetComponents<Component>())
        {
            // Components are tried in attach order. The first with a public method of that name
            // taking as many parameters as there are arguments (none or one) is called, and the
            // rest are skipped.
            var m = c.GetType().GetMethod(method);
            if (m == null || m.GetParameters().Length != (arg == null ? 0 : 1)) continue;
            try
            {
                // A failed conversion throws directly, while Invoke wraps the method's own
                // exceptions, so InnerException ?? e reaches the real message in both cases.
                m.Invoke(c, arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
            }
            catch (Exception e) { return "failed: " + (e.InnerException ?? e).Message; }
            return null;
        }
        return $"no {method} on {name}";
    }

    /// <summary>
    /// Whole numbers print without a point: position (-5, 0) gives "-5 0".
    /// </summary>
    static string At(Component c) => $"{c.transform.position.x:0.#} {c.transform.position.y:0.#}";

    /// <summary>What a player would see.</summary>
    public static string State()
    {
        var s = new StringBuilder($"{SceneManager.GetActiveScene().name} t={Time.time:0.00}");
        var bell = GameObject.Find("Bell");
        if (bell) s.Append(" bell=" + bell.GetComponent<Text>().text);
        if (GameObject.Find("MiniGames")) s.Append(" mini-games showing");
        // GameObject.Find looks up both builders by name, and the implicit bool in Where drops the
        // ones not found.
        foreach (var builder in new[] { "Monster1", "Monster2" }.Select(GameObject.Find).Where(b => b))
        {
            s.Append("\n" + builder.name + ":");
            for (int i = 0; i < builder.transform.childCount; i++)
            {
                // Every child of a builder is expected to carry a BaseBody; part is read without a
                // null check.
                var part = builder.transform.GetChild(i).GetComponent<BaseBody>();
                s.Append($" {part.name} {part.hp:0.#}/{part.baseHp:0.#} {part.statePart};");
            }
        }
        foreach (var a in Object.FindObjectsOfType<AcertMax>())
            s.Append($"\n{a.name}: angle {a.actualValue:0.#} hits in ({a.minAngle}, {a.maxAngle}]{(a.stop ? ", stopped" : "")}");
        foreach (var c in Object.FindObjectsOfType<Clicker>()) s.Append($"\n{c.name}: click it");
        foreach (var path in Object.FindObjectsOfType<PathPipeline>())
            s.Append($"\n{path.name}: " + string.Join(", ", path.pieces.Select(x => $"{x.name} state {x.state}")));
        // Two line points make one stitch, so 6 positions print as 3 stitches.
        foreach (var sew in Object.FindObjectsOfType<SewGAME>()) s.Append($"\n{sew.name}: {sew.line.positionCount / 2} stitches");
        foreach (var worms in Object.FindObjectsOfType<Smasher>()) s.Append($"\n{worms.name}: smash the worms");
        // Lists the enabled colliders on active objects, which are the places a click's ray can
        // hit.
        foreach (var target in Object.FindObjectsOfType<Collider>().Where(c => c.enabled)) s.Append($"\n  {target.name} at {At(target)}");
        return s.ToString();
    }
}
