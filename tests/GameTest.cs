using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// MyEvent's table and the stand-in's scene are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty event table and builds the example's scene through its own code.
public abstract class GameTest
{
    protected GameTest()
    {
        typeof(MyEvent).GetField("dictAction", BindingFlags.NonPublic | BindingFlags.Static)
            .SetValue(null, new Dictionary<EnumEvent, Dictionary<OrderAction, List<MyAction>>>());
        Application.isPlaying = true;
    }

    // Runs the pad lines from the given level and returns the last screen.
    protected static string Play(int level, params string[] lines)
    {
        string screen = Game.Start(level);
        return Run(lines) ?? screen;
    }

    protected static string Run(params string[] lines)
    {
        string screen = null;
        foreach (string line in lines)
        {
            screen = Game.Run(line);
        }
        return screen;
    }
}
