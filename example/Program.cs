/*
 * Runs a scene headlessly from standard input, treating each input line as one step of play. Main
 * registers the scenes and loads one. For each line, Read turns every space-separated token into
 * held input, an axis value, a mouse position, a frame count, a direct combat call or a request to
 * print. Main then runs that many frames through PlayerLoop.RunFrame. Show prints one line per
 * active object and then asks each object to draw its gizmos; it runs after any line that asks for
 * it and once more at the end.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the host's part for a built game: loads a scene, feeds a line of standard input to each
/// frame and runs the frames until the input ends or the game quits, then prints the screen.
/// </summary>
public static class Program
{
    /// <summary>
    /// Tokens handed to Input.Set exactly as written; Read tests this list before any other case.
    /// </summary>
    static readonly string[] Held = { "Fire1", "Fire2", "Space", "Escape", "Mouse0" };

    public static void Main(string[] args)
    {
        // AltPlay may appear anywhere among the arguments, and only the card combat scene builder
        // receives it.
        Scenes.RegisterAll(args.Contains("AltPlay"));
        // The scene is the first argument that isn't the flag, so "AltPlay CauldronDemo" loads
        // CauldronDemo, and with no other argument Overworld loads.
        SceneManager.LoadScene(args.FirstOrDefault(a => a != "AltPlay") ?? "Overworld");
        string line;
        // Stops when ReadLine gives null at the end of input, or once play has stopped.
        while (Application.isPlaying && (line = System.Console.ReadLine()) != null)
        {
            Input.ReleaseAll();
            // Per-line defaults of one frame and no printing, so an empty line still advances one
            // frame.
            int frames = 1;
            bool show = false;
            // RemoveEmptyEntries drops the empty tokens that double spaces would make, which
            // matters because Read indexes token[0].
            foreach (var token in line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
            {
                // Tokens act in order, and EndTurn and ResetScene take effect at once, before any
                // of this line's frames run.
                if (!Read(token, ref frames, ref show))
                {
                    System.Console.Error.WriteLine("Skipped, it means nothing: " + token);
                }
            }
            // isPlaying is checked again before each frame, so a game that quits partway through
            // "x10" stops early.
            for (int i = 0; i < frames && Application.isPlaying; i++)
            {
                PlayerLoop.RunFrame();
            }
            if (show)
            {
                Show();
            }
        }
        // The final print happens whether input ran out or play stopped.
        Show();
    }

    static bool Read(string token, ref int frames, ref bool show)
    {
        // Used by the axis and mouse forms: "Horizontal=0.5" gives two parts, while a token with
        // two '=' gives three and matches neither.
        var parts = token.Split('=');
        // Looked up afresh for each token. With no active CardCombatManager, EndTurn and
        // ResetScene fall through to the end and are reported as skipped.
        var combat = Object.FindObjectOfType<CardCombatManager>();
        if (Held.Contains(token))
        {
            Input.Set(token);
        }
        else if (token == "show")
        {
            show = true;
        }
        else if (token == "EndTurn" && combat != null)
        {
            combat.EndTurn();
        }
        else if (token == "ResetScene" && combat != null)
        {
            CardCombatManager.ResetScene();
        }
        else if (token[0] == 'x' && int.TryParse(token.Substring(1), out var count) && count > 0)
        {
            // Only positive counts apply: "x5" runs five frames, "x0" and "x-2" are skipped, and a
            // later xN on the same line overrides an earlier one.
            frames = count;
        }
        else if (parts.Length == 2 && (parts[0] == "Horizontal" || parts[0] == "Vertical") && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var axis))
        {
            // Invariant culture, so "Vertical=-1" or "Horizontal=0.5" parse with a dot whatever
            // the system locale.
            Input.Set(parts[0], axis);
        }
        else if (parts.Length == 2 && parts[0] == "mouse" && parts[1].Split(',') is var xy && xy.Length == 2
            && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
            && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
        {
            // "mouse=120,40" sets (120, 40, 0); any other number of commas fails the match.
            Input.mousePosition = new Vector3(x, y, 0);
        }
        else
        {
            // An unknown token leaves frames and show unchanged; Main reports it on standard
            // error.
            return false;
        }
        return true;
    }

    /// <summary>
    /// Each active object with what it shows, then the gizmos, as the editor draws them for what is selected.
    /// </summary>
    static void Show()
    {
        // One snapshot serves both passes, so objects created during the gizmo pass are neither
        // listed nor messaged.
        var shown = Object.FindObjectsOfType<GameObject>();
        foreach (var gameObject in shown)
        {
            // For example "Player [Player] at (0.00, 0.00, 0.00) scale (1.00, 1.00, 1.00)",
            // followed by sprite, text and image parts only for the components present.
            var line = gameObject.name + " [" + gameObject.tag + "] at " + gameObject.transform.position + " scale " + gameObject.transform.localScale;
            var sprite = gameObject.GetComponent<SpriteRenderer>();
            if (sprite != null)
            {
                // A renderer with no sprite prints "none", and flipX appears only when it is set.
                line += " sprite " + (sprite.sprite?.name ?? "none") + " " + sprite.color + (sprite.flipX ? " flipX" : "");
            }
            var text = gameObject.GetComponent<Text>();
            if (text != null)
            {
                line += " text \"" + text.text + "\"";
            }
            var image = gameObject.GetComponent<Image>();
            if (image != null)
            {
                line += " image " + image.color;
            }
            System.Console.WriteLine(line);
        }
        foreach (var gameObject in shown)
        {
            // All gizmo output follows the object lines; objects with no handler are passed over,
            // since no receiver is required.
            gameObject.SendMessage("OnDrawGizmosSelected", SendMessageOptions.DontRequireReceiver);
        }
    }
}
