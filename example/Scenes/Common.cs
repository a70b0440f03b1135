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

    public static Texture T(string name) => (Texture)Resources.Load("GUI/" + name, typeof(Texture));
    public static GUISkin Skin => (GUISkin)Resources.Load("GUI/BuildingSkin", typeof(GUISkin));

    // The horse bar (horseSelect) with the grown-up particle, the paths horses walk in and out on, and the fade of a box change.
    public static GameObject HorseSelect()
    {
        GameObject go = Obj("HorseSelect");
        GameObject fx = Obj("GrownUpFX", go);
        Add<ParticleEmitter>(fx, p => p.emit = false);
        Add<horseGrownUpParticle>(fx, p => p.f_playingTime = 2);
        Add<horseSelect>(go, h =>
        {
            h.skin = Skin; h.t_nameBar = T("NameBar"); h.t_nameBox = T("NameBox"); h.t_goldBar = T("GoldBar");
            h.t_orangeBar = T("MoodBar"); h.t_cyanBar = T("RelaxBar"); h.go_grownupParticle = fx;
        });
        HorseRoots();
        HorseFade();
        return go;
    }

    public static void HorseRoots()
    {
        Obj("HorseRootStart").transform.position = new Vector3(-8, 0, 0);
        Obj("HorseRootCenter");
        Obj("HorseRootEnd").transform.position = new Vector3(8, 0, 0);
    }

    public static GameObject HorseFade()
    {
        GameObject go = Obj("HorseFade");
        Add<horseFade>(go, f => f.t_fade = T("Black"));
        return go;
    }

    // A horse (Horses/Superhorse) or colt (Horses/Colt): the meshes of the five superhorses, the bones the
    // scripts find and the body parts a click or a tool touches.
    static GameObject Horse(string name)
    {
        GameObject go = Obj(name);
        Add<Animation>(go);
        Add<horse>(go);
        Add<idle>(go);
        GameObject mesh = Obj("HorseMesh", go);
        Add<Renderer>(mesh);
        foreach (string m in new[] { "Mane", "Tail", "Unicornis", "Pegazus", "IceSteed", "FireSteed", "DemonSteed" })
            Add<Renderer>(Obj("SuperHorse_" + m, mesh));
        GameObject wings = Obj("Wings", mesh.transform.Find("SuperHorse_Pegazus").gameObject);
        Add<Animation>(wings);
        Add<pegazusWing>(wings);
        GameObject spine = Part("SpineRoot", go), chest = Part("Chest", spine), ham = Obj("Ham_bone", spine);
        Obj("ChestEffector", chest);
        Part("Head", Part("Neck2", Obj("Neck", chest)));
        Part("LFootBone2", chest); Part("RFootBone2", chest); Part("BLFootBone2", ham); Part("BRFootBone2", ham);
        return go;
    }

    static GameObject Part(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        Add<horseClick>(go);
        return go;
    }

    // A particle effect: a root with emitting children (or itself when no child is named).
    static GameObject Particle(string name, bool timed, params string[] children)
    {
        GameObject go = Obj(name);
        foreach (string c in children) Add<ParticleEmitter>(Obj(c, go));
        if (children.Length == 0) Add<ParticleEmitter>(go);
        if (timed) Add<particle>(go);
        return go;
    }

    public static void RegisterPrefabs()
    {
        EngineHost.RegisterPrefab("Horses/Superhorse", () => Horse("Superhorse"));
        EngineHost.RegisterPrefab("Horses/Colt", () => Horse("Colt"));
        foreach (string m in new[] { "SH05_Unicornis", "SH04_Pegazus", "SH03_Ice", "SH02_Fire", "SH01_Demon" })
            EngineHost.RegisterAsset("Horses/" + m + "_Fur_mat", new Material((Shader)null));
        EngineHost.RegisterPrefab("ParticleFX/HorseCareingFX", () => Particle("HorseCareingFX", false, "Sparkle"));
        EngineHost.RegisterPrefab("ParticleFX/HorseHealingFX", () => Particle("HorseHealingFX", false, "Stars", "Glow"));
        EngineHost.RegisterPrefab("ParticleFX/ArrowGoodFX", () => Particle("ArrowGoodFX", true));
        EngineHost.RegisterPrefab("ParticleFX/ArrowBadFX", () => Particle("ArrowBadFX", true));
    }
}
