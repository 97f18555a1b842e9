// The start program: plays the game from its first scene, as the engine would, on scripted input.
using System;
using System.Collections.Generic;
using System.IO;

public static class Program
{
    const string Usage = @"usage: dotnet run --project host -- [options]
  --data DIR       the game's data folder (persistentDataPath); default ./PersistentData
  --input FILE     scripted input, one command a line ('-' reads standard input); see README.md
  --frames N       run N frames (60 a second); default: to the input's last line, or 600 without input
  --pad [GUID]     plug in a pad (repeat for more); GUID is its Rewired hardware type, 'ps' for the
                   one the code names for PlayStation icons; default a generic pad
  --texts          print the texts on screen at the end
  --web NAME=DIR   serve DIR's files from a local web server and point the host name NAME at it";

    /// <summary>
    /// Parses every option first, then the script, and only then starts the game, so a bad option
    /// or bad input exits with code 2 before any frame runs.
    /// </summary>
    public static int Main(string[] args)
    {
        string data = "PersistentData", input = null;
        int? frames = null;
        bool texts = false;
        List<string> pads = new List<string>();
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--data": data = args[++i]; break;
                case "--input": input = args[++i]; break;
                case "--frames": frames = int.Parse(args[++i]); break;
                case "--texts": texts = true; break;
                case "--web":
                    string[] web = args[++i].Split('=', 2);
                    new WebServer(web[0], web[1]);
                    break;
                case "--pad":
                    // The next argument is taken as the GUID only if there is one and it does not
                    // start with "--": "--pad --texts" plugs in a generic pad and leaves --texts
                    // for the next pass of the loop.
                    string guid = i + 1 < args.Length && !args[i + 1].StartsWith("--") ? args[++i] : Launch.GenericPad;
                    pads.Add(guid == "ps" ? "cd9718bf-a87a-44bc-8716-60a0def28a9f" : guid);
                    break;
                // Any unknown option, or any argument without a leading option, prints the usage
                // and exits with code 2.
                default:
                    Console.Error.WriteLine(Usage);
                    return 2;
            }
        }
        Script script;
        // No --input gives an empty script; "-" reads standard input line by line until it ends.
        try { script = Script.Parse(input == null ? new string[0] : input == "-" ? ReadAll(Console.In) : File.ReadAllLines(input)); }
        catch (FormatException e)
        {
            Console.Error.WriteLine(e.Message);
            return 2;
        }
        Launch.Start(data, pads.ToArray());
        // --frames wins; otherwise a run without input plays 600 frames (ten seconds at 60 a
        // second), and one with input stops at the script's last frame.
        Launch.Play(script, frames ?? (input == null ? 600 : script.LastFrame));
        if (texts) Script.PrintTexts();
        return 0;
    }

    static IEnumerable<string> ReadAll(TextReader reader)
    {
        for (string line; (line = reader.ReadLine()) != null;) yield return line;
    }
}
