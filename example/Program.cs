// The start: does the host's part for the game's scripts. It registers the levels and prefabs,
// builds the opening scene, then reads one command a line from standard input and runs frames.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!EngineHost.Quit && (line = Console.ReadLine()) != null) Execute(line);
    }

    public static void Start()
    {
        EngineHost.Reset();
        Levels.Register();
        EngineHost.LoadFirstLevel();
        EngineHost.Run(1);
    }

    public static void Execute(string line)
    {
        // A split count of 2 cuts only at the first space: "click Buy Hay 3" gives "click" and
        // "Buy Hay 3", so an argument may contain spaces.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            // Blank lines and lines whose first word is exactly "#" do nothing, so "# note" is
            // skipped, but "#note" reaches the default case.
            case "": case "#": break;
            // Invariant culture makes "0.5" parse the same under any locale; an empty or
            // non-numeric argument throws FormatException, and neither Execute nor Main catches
            // it.
            case "wait": EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "show":
                foreach (GuiRecord r in EngineHost.DisplayList)
                    Console.WriteLine($"{r.Kind} \"{r.Caption}\" [{r.Style}] ({r.Rect.x:0},{r.Rect.y:0},{r.Rect.width:0},{r.Rect.height:0}){(r.Enabled ? "" : " disabled")}");
                break;
            case "click":
                int n = 1, space = arg.LastIndexOf(' ');
                // A trailing integer is taken as the click count, so "Buy Hay 3" clicks "Buy Hay"
                // three times; for "Buy Hay", TryParse fails and sets n to 0, so the else restores
                // 1.
                if (space > 0 && int.TryParse(arg.Substring(space + 1), out n)) arg = arg.Substring(0, space); else n = 1;
                if (!EngineHost.Click(arg, n)) Console.WriteLine("no control: " + arg);
                break;
            case "key": EngineHost.Key(arg); break;
            case "mouse": EngineHost.Mouse(arg); break;
            case "hover": EngineHost.Hover(arg); break;
            case "leave": EngineHost.Leave(arg); break;
            case "type": EngineHost.Type(arg); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }
}
