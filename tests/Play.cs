using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays in a fresh working directory, through the host's typed commands.</summary>
public abstract class Play : IDisposable
{
    protected readonly string Dir = System.IO.Directory.CreateTempSubdirectory("game").FullName;

    protected Play()
    {
        System.IO.Directory.SetCurrentDirectory(Dir);
    }

    public void Dispose()
    {
        System.IO.Directory.SetCurrentDirectory(Path.GetTempPath());
        System.IO.Directory.Delete(Dir, true);
    }

    protected static void Run(string commands) { Host.Run(commands); }
    protected static string Show(string path) { return Host.Show(path); }
    protected static string Scene { get { return Engine.ActiveScene; } }

    /// <summary>A new player as one is made in SelectPlayer; the game then stands in StartMenu.</summary>
    protected static void NewPlayer(string name = "Ema")
    {
        Host.Start("SelectPlayer");
        Run("type PlayerNameText " + name + "\nclick ConfirmNewPlayer\nclick AcceptCharIndex");
    }

    protected string Read(string path) { return File.ReadAllText(Path.Combine(Dir, path)); }
}
