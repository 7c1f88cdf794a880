// The start: builds the scenes, then reads the player's actions from standard input, one per line.
using System;

static class Program
{
    static int Main(string[] args)
    {
        // Default 1280x800; "--screen 1024X768" is lower-cased first, so X works as well. A bad
        // size exits with code 2, while other arguments, and a --screen with nothing after it, are
        // ignored.
        int width = 1280, height = 800;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--screen" && i + 1 < args.Length)
            {
                string[] size = args[++i].ToLowerInvariant().Split('x');
                if (size.Length != 2 || !int.TryParse(size[0], out width) || !int.TryParse(size[1], out height))
                {
                    Console.Error.WriteLine("--screen takes WIDTHxHEIGHT, e.g. 1024x768");
                    return 2;
                }
            }
        }
        Host.Start(width, height);
        string line;
        // Reads until end of input or until Execute returns false; either way the exit code is 0.
        while ((line = Console.ReadLine()) != null)
        {
            if (!Host.Execute(line))
            {
                break;
            }
        }
        return 0;
    }
}
