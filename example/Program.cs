using System;
using System.Globalization;

/// <summary>
/// dotnet run --project example -- GAME [DIFFICULTY] [SEED], then typed commands on standard input,
/// one a line (click, press, point, release, key, hold, wait, touch, send, show).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("usage: GAME [DIFFICULTY] [SEED]");
            return 2;
        }
        var difficulty = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 0;
        var seed = args.Length > 2 ? int.Parse(args[2], CultureInfo.InvariantCulture) : 0;
        var session = GameSession.Start(args[0], difficulty, seed, Console.WriteLine);
        if (session == null) return 2;
        string line;
        while (session.End == null && (line = Console.ReadLine()) != null) session.Execute(line);
        session.Stop();
        return 0;
    }
}
