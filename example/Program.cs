// The start: boots the game on the engine stand-in and plays it from typed lines (see README.md).
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads one command per line from standard input and runs it against the running game, stepping
/// the host by one frame after each handled command.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // With no argument, the save folder is arena-cars under the user's local application data;
        // the first argument replaces that path.
        var save = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "arena-cars");
        Player.Boot(save);
        string line;
        // The loop ends when the host asks to quit or when input runs out, since ReadLine gives
        // null at end of input.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Splitting on the first space only keeps the rest whole, so "click Play Button" gives
            // command click and argument Play Button.
            var parts = line.Trim().Split(new[] { ' ' }, 2);
            var argument = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            var done = true;
            switch (parts[0])
            {
                // A blank line skips the frame step below.
                case "":
                    continue;
                case "click":
                    done = Player.Touch(argument, "OnClick");
                    break;
                case "press":
                    // press and release send the same OnPress message and differ only in the true
                    // or false flag.
                    done = Player.Touch(argument, "OnPress", true);
                    break;
                case "release":
                    done = Player.Touch(argument, "OnPress", false);
                    break;
                case "key":
                case "keyup":
                    KeyCode key;
                    // An unknown key name leaves done false, so no key changes and the message
                    // below is printed.
                    done = Enum.TryParse(argument, out key);
                    if (done && parts[0] == "key")
                        Host.PressKey(key);
                    else if (done)
                        Host.ReleaseKey(key);
                    break;
                case "wait":
                    float seconds;
                    // The invariant culture makes "0.5" parse the same under any system locale.
                    done = float.TryParse(argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds);
                    if (done)
                        Host.Run(seconds);
                    break;
                case "show":
                    Console.Write(Player.Show());
                    break;
                case "quit":
                    return;
                default:
                    // Like a blank line, an unknown command prints the command list and skips the
                    // frame.
                    Console.WriteLine("commands: click NAME, press NAME, release NAME, key KEY, keyup KEY, wait SECONDS, show, quit");
                    continue;
            }
            // Every recognised command except quit is followed by exactly one Host.Frame, even
            // when it did nothing.
            if (!done)
                Console.WriteLine("nothing to do for: " + line.Trim());
            Host.Frame();
        }
    }
}
