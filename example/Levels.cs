// The levels the scripts load, in the order of their indexes, and the prefabs that jobs instantiate.
using UnityEngine;

public static class Levels
{
    public static void Register()
    {
        EngineHost.RegisterLevel("Opening", () => { });
        EngineHost.RegisterLevel("Farm", () => { });
        EngineHost.RegisterLevel("Stable", () => { });
        EngineHost.RegisterLevel("Granary", () => { });
        EngineHost.RegisterLevel("Blacksmith", () => { });
        EngineHost.RegisterLevel("Corral", () => { });
        EngineHost.RegisterLevel("Gate", () => { });
        EngineHost.RegisterLevel("Training", () => { });
    }
}
