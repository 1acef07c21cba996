using System;

namespace Example
{
    /// <summary>
    /// dotnet run --project example [-- --scene NAME] [--cheater] [--cheater-earn-more]: starts the game and runs one
    /// command a line from standard input (tap, drag, swipe, key, wait, show, invoke, type, select, quit), printing what
    /// each shows.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = "MainMenu";
            bool cheater = false, earnMore = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];
                else if (args[i] == "--cheater") cheater = true;
                else if (args[i] == "--cheater-earn-more") cheater = earnMore = true;
                else
                {
                    Console.Error.WriteLine("usage: Example [--scene NAME] [--cheater] [--cheater-earn-more]");
                    return 2;
                }
            }

            GameHost.Start(scene, cheater, earnMore);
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
