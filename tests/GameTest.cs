using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts from a fresh engine and the host's own scene, after its first frame.
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        GameScene.Build();
        Engine.Tick();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    protected static T Get<T>(string path) where T : Component
    {
        return Host.Find(path).GetComponent<T>();
    }
}
