using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its singletons in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh play session of the example's scene, driven by the player's commands, with what the game
/// prints (sounds, logs) recorded.
/// </summary>
public sealed class Game : IDisposable
{
    public readonly Commands Commands;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    public Game(int seed = 1)
    {
        Console.SetOut(output);
        Commands = new Commands(seed);
    }

    public Game Do(params string[] lines)
    {
        foreach (string line in lines)
            Commands.Run(line);
        return this;
    }

    /// <summary>What was printed since the last call.</summary>
    public string Printed()
    {
        string s = output.ToString();
        output.GetStringBuilder().Clear();
        return s;
    }

    public string Screen => Commands.Screen();
    public GameObject Me => Commands.Me;
    public GameObject Other => Commands.Other;
    public T Find<T>(string name) => Scene.Find(name).GetComponent<T>();

    public void Dispose() => Console.SetOut(console);
}
