// Stand-in: the phone (see README). Main does the host's part and no more: it applies the phone's settings,
// launches the installed app's launcher activity as Android does, then shows the screen as text and takes
// the user's commands, one a line, from standard input (so a file of steps can be piped in).
using System;

namespace Phone
{
    static class Program
    {
        public static int Main(string[] args)
        {
            string api = null, data = null;
            for (var i = 0; i < args.Length; i += 2)
                if (i + 1 < args.Length && args[i] == "--api")
                    api = args[i + 1];
                else if (i + 1 < args.Length && args[i] == "--data")
                    data = args[i + 1];
                else
                {
                    Console.Error.WriteLine("Usage: Device [--api URL] [--data DIR]");
                    return 2;
                }
            try
            {
                Screen.Launch(api, data);
                Console.WriteLine(Screen.Show());
                Screen.Settle();
                Console.WriteLine("\n" + Screen.Show());
                for (var line = Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine())
                    if (line.Trim() != "")
                        Console.WriteLine($"\n> {line.Trim()}\n{Screen.Run(line)}");
                return 0;
            }
            catch (Exception crash)
            {
                Console.WriteLine($"\nThe app stopped: {crash}");
                return 1;
            }
        }
    }
}
