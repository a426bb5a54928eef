// Starts the game: `dotnet run --project host [-- Scene [commandFile]]`. The first scene is
// SelectPlayer; commands come from standard input, or from the file given.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 1 ? File.OpenText(args[1]) : Console.In;
        Host.Start(args.Length > 0 ? args[0] : "SelectPlayer");
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            Host.Do(line.Trim());
        }
        return 0;
    }
}
