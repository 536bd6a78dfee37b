using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game on Car_UI_New and reads the player's commands, one a line, from a script file
/// or standard input, printing what they show. Usage: Host [--prefs FILE] [--log] [SCRIPT]
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        string script = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs") PlayerPrefs.Path = args[++i];
            else if (args[i] == "--log") Runtime.Echo = true;
            else script = args[i];
        }
        TextReader input = script == null ? Console.In : File.OpenText(script);
        Game.Start();
        if (script == null) Console.WriteLine(Game.Help);
        string line;
        while (!Runtime.QuitRequested && (line = input.ReadLine()) != null)
        {
            if (script != null && line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
            Console.Write(Game.Run(line));
        }
        return 0;
    }
}
