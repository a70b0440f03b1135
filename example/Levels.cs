// The levels the scripts load, in the order of their indexes, and the prefabs that the game instantiates.
using UnityEngine;

public static class Levels
{
    /// <summary>
    /// Registers every level and then every prefab; Program.Start calls this once, after
    /// EngineHost.Reset and before EngineHost.LoadFirstLevel.
    /// </summary>
    public static void Register()
    {
        // Each Build is passed as a method group, not called, so no scene objects are made here; a
        // level's objects are built only when EngineHost invokes its delegate.
        EngineHost.RegisterLevel("Opening", OpeningScene.Build);
        EngineHost.RegisterLevel("Farm", FarmScene.Build);
        EngineHost.RegisterLevel("Stable", StableScene.Build);
        EngineHost.RegisterLevel("Granary", GranaryScene.Build);
        EngineHost.RegisterLevel("Blacksmith", BlacksmithScene.Build);
        EngineHost.RegisterLevel("Corral", CorralScene.Build);
        EngineHost.RegisterLevel("Gate", GateScene.Build);
        EngineHost.RegisterLevel("Training", TrainingScene.Build);
        Common.RegisterPrefabs();
        FarmScene.RegisterPrefabs();
        StableScene.RegisterPrefabs();
        GranaryScene.RegisterPrefabs();
        BlacksmithScene.RegisterPrefabs();
        CorralScene.RegisterPrefabs();
        GateScene.RegisterPrefabs();
        TrainingScene.RegisterPrefabs();
    }
}
