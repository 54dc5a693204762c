// The start: does the host's part. It registers the scenes, loads "Menu", then runs frames on a
// player's commands from standard input, one a line (README.md), and prints what the player sees.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Invariant culture makes float.Parse read '.' as the decimal point and makes positions print with
// '.' on any machine.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
SceneManager.LoadScene("Menu");
// LoadScene only records the scene as pending, so this first frame is what builds it and gives
// Status objects to find.
Engine.Frame();
Status();
string line;
// Reading stops at end of input or once Application.Quit has set Engine.quit, as the Exit button
// does.
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    string rest = string.Join(" ", words.Skip(1));
    switch (words[0])
    {
        case "axis":
            // An axis name may hold spaces, so the first numeric word after the command ends it:
            // "axis Mouse Y -2 2" gives at = 3, axis "Mouse Y", value -2 and two frames; at = 1
            // means no name and -1 no number.
            int at = Array.FindIndex(words, 1, w => float.TryParse(w, out _));
            if (at < 2) goto default;
            string axis = string.Join(" ", words[1..at]);
            Input.axes[axis] = float.Parse(words[at]);
            for (int i = words.Length > at + 1 ? int.Parse(words[at + 1]) : 1; i > 0; i--) Engine.Frame();
            Input.axes.Remove(axis);
            break;
        case "press":
            // Input.down is cleared at the end of every frame, so the press lasts this one frame.
            Input.down.Add(rest);
            Engine.Frame();
            break;
        case "wait":
            // Seconds become whole frames at 60 a second: "wait 1.5" runs 90 frames.
            for (int i = (int)(float.Parse(rest) * 60); i > 0 && !Engine.quit; i--) Engine.Frame();
            break;
        case "click":
            var menu = GameObject.Find("Menu")?.GetComponent<Menu>();
            var options = GameObject.Find("Options")?.GetComponent<Options>();
            // Options can be found only while it is shown, so when it is, its buttons are matched
            // instead of the menu's.
            Action button = options ? rest switch { "Apply" => options.applyNewSettings, "Back" => options.closeOptions, _ => null }
                : menu ? rest switch { "Start" => menu.StartGame, "Options" => menu.ShowOptions, "Exit" => menu.ExitGame, _ => null }
                : null;
            if (button == null) Console.WriteLine("no button " + rest + " here");
            else
            {
                button();
                Engine.Frame();
            }
            break;
        case "select":
            var dropdown = GameObject.Find("Options")?.GetComponentInChildren<Dropdown>();
            if (dropdown) dropdown.value = int.Parse(rest);
            break;
        case "toggle":
            var toggle = GameObject.Find("WindowedToggle")?.GetComponent<Toggle>();
            if (toggle) toggle.isOn = !toggle.isOn;
            break;
        default:
            Console.WriteLine("unknown command: " + line);
            // continue skips the Status line for an unknown command.
            continue;
    }
    Status();
}

static void Status()
{
    var player = GameObject.Find("Player");
    if (Engine.scene == "Ending") Console.WriteLine("[ending] the Ending scene shows");
    else if (player)
    {
        Vector3 look = Camera.main.transform.forward;
        // Yaw is the compass angle of the view, atan2(x, z) moved into 0..360, so forward (-1, 0,
        // 0) gives -90 + 360 = 270; pitch is positive looking down, so forward.y = -sin 10° prints
        // 10, and "0;-0;0" prints a value that rounds to zero as 0, never -0.
        float yaw = (MathF.Atan2(look.x, look.z) * 180 / MathF.PI + 360) % 360, pitch = -MathF.Asin(look.y) * 180 / MathF.PI;
        var popup = GameObject.Find("Popup")?.GetComponentInChildren<Text>();
        Console.WriteLine($"[game] at {player.transform.position} yaw {yaw:F0} pitch {pitch:0;-0;0} | prompt \"{player.GetComponent<FirstPersonController>().interactText.text}\""
            + (popup ? $" | popup \"{popup.text}\"" : ""));
    }
    else
    {
        var d = GameObject.Find("Options")?.GetComponentInChildren<Dropdown>();
        // The selected mode is printed in brackets.
        var modes = d ? d.options.Select((o, i) => i == d.value ? "[" + o.text + "]" : o.text) : null;
        Console.WriteLine((d ? $"[options] resolution {string.Join(" ", modes)} | windowed {GameObject.Find("WindowedToggle").GetComponent<Toggle>().isOn}"
            : "[menu] Start, Options, Exit") + $" | screen {Screen.width}x{Screen.height} {(Screen.fullScreen ? "fullscreen" : "windowed")}");
    }
}
