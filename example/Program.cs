// The start: dotnet run --project example -- MODE [LEVEL] TOKEN...
// MODE 0 endless, 1 challenge level LEVEL, 2 climbing, 3 tutorial. A token is what a player does:
// L or R taps the left or right half of the screen, W<seconds> waits, pause sends the application
// pause, any other token presses the GameController button of that name. With no tokens given, it
// reads them from standard input, so a player can answer what each line shows.
using System;
using System.Collections.Generic;
using System.Linq;

if (args.Length == 0 || !int.TryParse(args[0], out int mode))
{
    Console.WriteLine("usage: dotnet run --project example -- MODE [LEVEL] TOKEN...");
    return 1;
}
bool hasLevel = args.Length > 1 && int.TryParse(args[1], out _);
Game.Start(mode, hasLevel ? int.Parse(args[1]) : 0);
Console.WriteLine("start: " + Game.Status());
int first = hasLevel ? 2 : 1;
foreach (string token in args.Length > first ? args.Skip(first) : Typed())
{
    Console.WriteLine(token + ": " + Game.Do(token));
}
return 0;

static IEnumerable<string> Typed()
{
    for (string line; (line = Console.ReadLine()) != null;)
    {
        foreach (string token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            yield return token;
        }
    }
}
