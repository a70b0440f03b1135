// The Opening level: the objects its scripts find, with the fields a scene would set.
using UnityEngine;

public static class OpeningScene
{
    public static void Build()
    {
        FacebookObjects.Build();
    }

    public static void RegisterPrefabs()
    {
    }
}
