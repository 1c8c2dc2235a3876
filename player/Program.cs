/*
 * Builds the scene once, then reads standard input a line at a time and maps each line's first
 * word onto one action. The action is one of: a UIManager handler called by name, a flip of the
 * sound toggle, a touch, the Escape key, a focus message, a timed run of frames, or a printout of
 * the visible state. Actions that queue input or change state are followed by one Engine.Frame.
 * wait runs its own frames, and show, a blank line or an unknown word advance none.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: builds the scene, then reads one command a line and runs the frames, until the
/// input ends or the game quits. Screen: 480 x 640 pixels, (0, 0) at the bottom left.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
    }

    static void Command(string[] words)
    {
        var ui = ResourceManager.instance.UIManagers;
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            // A name that is not a public method declared on UIManager, taking nothing or one
            // bool, fails this guard and prints the help. A bool handler gets true only from a
            // third word of exactly "true"; any other word, or none, gives false.
            case "press" when words.Length > 1 && Handler(words[1]) is MethodInfo handler:
                handler.Invoke(ui, handler.GetParameters().Length == 1 ? new object[] { words.Length > 2 && words[2] == "true" } : null);
                break;
            case "toggle":
                ui.UISoundOnOff.isOn = !ui.UISoundOnOff.isOn;
                ui.SoundOnOff(ui.UISoundOnOff.isOn);
                break;
            // Pixel coordinates parse with the invariant culture, so "touch 240.5 320" works on
            // any locale while "touch 240,5 320" prints the help.
            case "touch" when words.Length == 3 && Number(words[1], out float x) && Number(words[2], out float y):
                Engine.Touch(x, y);
                break;
            case "back":
                Engine.Key(KeyCode.Escape);
                break;
            case "focus":
                Engine.Focus();
                break;
            // Runs round(S × targetFrameRate) frames and returns before the single frame below; at
            // 60 frames per second "wait 0.5" is 30 frames.
            case "wait" when words.Length == 2 && Number(words[1], out float seconds):
                Engine.Run(seconds);
                return;
            case "show":
                Show(ui);
                return;
            default:
                Console.WriteLine("commands: press NAME [true|false], toggle, touch X Y, back, focus, wait S, show");
                return;
        }
        // Frame clears Input.touches and Input.keys at its end, so input queued above lives for
        // exactly this frame.
        Engine.Frame();
    }

    /// <summary>A public handler of UIManager's own that takes nothing or one bool.</summary>
    static MethodInfo Handler(string name)
    {
        var handler = typeof(UIManager).GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        var parameters = handler?.GetParameters();
        return handler != null && parameters.Length < 2 && parameters.All(p => p.ParameterType == typeof(bool)) ? handler : null;
    }

    static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    static void Show(UIManager ui)
    {
        var panels = new[] { ui.Splash, ui.UIBasic, ui.UIMain, ui.UICharacterSelect, ui.UI_Gameing, ui.UI_GameOver, ui.AdsMovie, ui.GameOverBtn, ui.UI_Tutorial, ui.UI_Stop, ui.UI_OutPopup };
        var texts = new[] { ui.Score, ui.TopScore, ui.Gold, ui.CharSelText, ui.AdsMovieText, ui.GameOverContinueCountDownText };
        var character = ResourceManager.instance.CharList[Gdata.SelectCharIndex];
        Console.WriteLine("panels: " + string.Join(" ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
        Console.WriteLine("texts: " + string.Join(" | ", texts.Where(t => t.gameObject.activeInHierarchy).Select(t => t.gameObject.name + " " + t.text)));
        Console.WriteLine("animation: " + ui.GetComponent<Animator>().state + ", state: " + Gdata.State + ", force: " + Gdata.Force.ToString("0.000", CultureInfo.InvariantCulture));
        Console.WriteLine(character.CharT + " at " + character.transform.position + ", velocity " + character.Rigi.velocity);
        // FindObjectsOfType here scans every scene object, inactive ones included, while prefab
        // templates are no longer in that list.
        int pads = UnityEngine.Object.FindObjectsOfType<CircleCollider2D>().Count(c => c.CompareTag("Circle") && Mathf.Abs(c.transform.position.x) < 1);
        Console.WriteLine("pads " + pads + ", saucers " + ResourceManager.instance.GameManagers.UFOs.Count(u => u.IsDisplay)
            + ", coins " + GameManager.Coins.Count(c => c.IsDisplay) + ", combos " + GameManager.Combos.Count(c => c.IsDisplay));
    }
}
