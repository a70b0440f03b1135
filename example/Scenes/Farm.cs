// The Farm level: the objects its scripts find, with the fields a scene would set.
using UnityEngine;

public static class FarmScene
{
    public static void Build()
    {
    }

    public static void RegisterPrefabs()
    {
    }
}
