using System;

namespace Example
{
    /// <summary>
    /// dotnet run --project example [-- --scene NAME] [--cheater]: starts the game and runs one command a line from
    /// standard input (tap, drag, swipe, key, wait, show, invoke, quit), printing what each shows.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = "MainMenu";
            bool cheater = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];
                else if (args[i] == "--cheater") cheater = true;
                else
                {
                    Console.Error.WriteLine("usage: Example [--scene NAME] [--cheater]");
                    return 2;
                }
            }

            GameHost.Start(scene, cheater);
            Console.WriteLine(GameHost.Show());

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                if (Console.IsInputRedirected) Console.WriteLine("> " + line);
                string shown = GameHost.Execute(line);
                if (shown == null) break;
                Console.WriteLine(shown);
            }
            return 0;
        }
    }
}
