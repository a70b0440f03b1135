// The Gate level: the objects its scripts find, with the fields a scene would set.
using UnityEngine;

public static class GateScene
{
    public static void Build()
    {
    }

    public static void RegisterPrefabs()
    {
    }
}
