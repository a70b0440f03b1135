// What several levels share: the horse prefab and its particles, HorseSelect, the travel menu,
// and the two helpers every scene builds with.
using System;
using UnityEngine;

public static class Common
{
    // A new object, under a parent if one is given.
    public static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    // A component on an object, with the fields a scene would set.
    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T c = (T)go.AddComponent(typeof(T));
        if (set != null) set(c);
        return c;
    }

    public static void RegisterPrefabs()
    {
    }
}
