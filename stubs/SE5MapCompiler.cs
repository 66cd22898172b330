// Stand-in for the game's map compiler (Utilities\mapcompiler\SE5MapCompiler.exe). It compiles
// nothing: it runs for a moment, says which Data\StellarObjectTypes.txt it finds beside the game
// by that file's first line, and exits.
using System;
using System.IO;
using System.Threading;

class StandInMapCompiler
{
    static void Main()
    {
        // The editor starts it by a path with backslashes, which Mono keeps in its location.
        string exe = typeof(StandInMapCompiler).Assembly.Location.Replace('\\', '/');
        string gameFolder = Path.Combine(Path.GetDirectoryName(exe), "..", "..");
        string dataFile = Path.GetFullPath(Path.Combine(gameFolder, "Data", "StellarObjectTypes.txt"));
        Console.WriteLine("Stand-in map compiler: {0} starts with: {1}", dataFile, File.ReadAllLines(dataFile)[0]);
        Thread.Sleep(3000);
        Console.WriteLine("Stand-in map compiler: done.");
    }
}
