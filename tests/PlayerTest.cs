using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player afresh, drives the example's host with typed commands and reads
/// what it printed and what reached the Java plugin.
/// </summary>
public abstract class PlayerTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter printed = new StringWriter();

    protected PlayerTest()
    {
        Player.Reset();
        Console.SetOut(printed);
    }

    public void Dispose() => Console.SetOut(console);

    protected string Printed => printed.ToString();

    protected static List<string> Plugin => AndroidJavaObject.Calls;

    protected static IEnumerable<string> Packets => Plugin.Where(c => c.StartsWith("SendPacket ")).Select(c => c.Substring(11));

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Do(line);
        }
    }

    /// <summary>A finger put on the udder at pixel x, drawn down half a unit, and lifted.</summary>
    protected static void Squeeze(int x) =>
        Do($"touch 0 Began {x} 560", "frames", $"touch 0 Moved {x} 520", "frames", $"touch 0 Ended {x} 520", "frames");

    protected static float Y(string name) => GameObject.Find(name).transform.localPosition.y;

    protected static float ScaleY(string name) => GameObject.Find(name).transform.localScale.y;

    protected static bool Shown(string name) => GameObject.Find(name);
}
