// Stand-in for the game's executable, se5.exe. The game itself is not rebuilt: this program only
// carries the game's product version in its version resource (1.60, a version before 1.65), which
// the editor reads before it launches the map compiler.
using System;
using System.Reflection;

[assembly: AssemblyInformationalVersion("1.60")]

class StandInGame
{
    static void Main()
    {
        Console.WriteLine("Stand-in for the game, version 1.60: there is no game to play here.");
    }
}
