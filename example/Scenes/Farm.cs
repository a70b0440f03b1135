// The Farm level: the objects its scripts find, with the fields a scene would set.
using UnityEngine;
using static Common;

public static class FarmScene
{
    /// <summary>
    /// This order drives both the per-type holders built below and the prefab paths: six types
    /// times levels 1 to 5 register thirty Buildings/&lt;type&gt;&lt;level&gt; prefabs.
    /// </summary>
    static readonly string[] types = { "Stable", "Gate", "Well", "Blacksmith", "Corral", "Granary" };
    /// <summary>
    /// Indexes matter here: fogs[i] is built from weathers[i] and handed out by position in the
    /// farmFogControl setter, so reordering this array changes which fog each field gets.
    /// </summary>
    static readonly string[] weathers = { "Sunny", "Fog", "Storm", "Rainbow", "Rain", "Snow", "Blizzard" };

    // Each building at level 1 under Buildings/<type>, beside its upgrade effect; the bonus locators,
    // the season's tree, bush, forest, grass, fence, sun and the weathers' fogs.
    public static void Build()
    {
        // InGameMenu runs first because it creates the Main Camera that the Find on the next line
        // looks for; infoBuilding receives that camera as go_camera.
        OpeningScene.InGameMenu();
        GameObject cam = GameObject.Find("Main Camera"), buildings = Obj("Buildings");
        for (int i = 0; i < types.Length; i++)
        {
            // Holder names are lower-cased, so Stable ends up at Buildings/stable/Stable1, next to
            // its BuildingUpgradeFX with an audio source and a non-emitting Sparks emitter.
            GameObject holder = Obj(types[i].ToLower(), buildings), fx = Obj("BuildingUpgradeFX", holder);
            Add<AudioSource>(fx);
            Add<ParticleEmitter>(Obj("Sparks", fx), e => e.emit = false);
            Building(types[i], 1).transform.parent = holder.transform;
        }
        // Building skips Select for the info building, so Select and Info are added under its
        // Building child (office) instead.
        GameObject info = Building("InfoBuilding", 1), office = info.transform.Find("Building").gameObject;
        info.transform.parent = Obj("infoBuilding", buildings).transform;
        Obj("Select", office);
        Obj("Info", office);
        Add<infoBuilding>(office, b => { b.go_camera = cam; b.skin = Skin; b.t_header = T("InfoHeader"); b.t_horizontalBar = T("HorizontalBar"); });

        Add<farm>(Obj("Farm"), f => { f.go_clover = (GameObject)Resources.Load("Bonus/Clover"); f.go_rainbow = (GameObject)Resources.Load("Bonus/Rainbow", typeof(GameObject)); });
        Add<grass>(Obj("Grass"));
        GameObject locators = Obj("Locators"), stones = Obj("BuildingLocator");
        // Three locators share the name clover; each is still a separate object with its own
        // bonusLocator.
        foreach (string l in new[] { "clover", "clover", "clover", "rainbow" }) Add<bonusLocator>(Obj(l, locators));
        foreach (string s in new[] { "stable", "gate", "corral", "granary", "blacksmith" }) Add<buildingLocator>(Obj(s + "Stone", stones));
        Add<sun>(Obj("Sun"), s => { s.b_rotate = true; s.i_minAngle = 10; s.i_maxAngle = 170; s.f_sunnyIntensity = 1; });
        GameObject tree = Obj("Tree");
        Obj("ShadowRoot", tree);
        GameObject mesh = Obj("TreeA", tree);
        foreach (string part in new[] { "TreeAMesh", "BranchA", "BranchB" }) Obj(part, mesh);
        Add<tree>(mesh, t => { t.b_rotate = true; t.i_minAngle = -10; t.i_maxAngle = 10; });
        Add<bush>(Obj("Bush"), b => { b.b_fade = true; b.f_fadeTime = 5; });
        // M makes a new material on each call, so each season field gets its own instance.
        Material M() => new Material((Shader)null);
        Add<forest>(Obj("Forest"), f => { f.m_spring = M(); f.m_summer = M(); f.m_fall = M(); f.m_winter = M(); });
        GameObject fence = Obj("Fence");
        fence.renderer.material.mainTexture = (Texture)Resources.Load("Buildings/Textures/Fence", typeof(Texture));
        Add<itemSeason>(fence);
        GameObject weather = Obj("Weather");
        GameObject[] fogs = new GameObject[weathers.Length];
        for (int i = 0; i < weathers.Length; i++)
        {
            fogs[i] = Obj("Fog" + weathers[i], weather);
            fogs[i].active = false;
            // Add runs the setter at once, so i is still this iteration's index: only Sunny (i =
            // 0) gets density 0.002, and the other six get 0.01.
            Add<fog>(fogs[i], f => { f.b_fade = true; f.f_fadeTime = 5; f.f_density = i == 0 ? 0.002f : 0.01f; });
        }
        Add<farmFogControl>(weather, c =>
        {
            c.go_sunny = fogs[0]; c.go_fog = fogs[1]; c.go_storm = fogs[2]; c.go_rainbow = fogs[3];
            c.go_rain = fogs[4]; c.go_snow = fogs[5]; c.go_blizzard = fogs[6];
        });
    }

    // Buildings/<type><level>: building.cs reads the type and level from this name; its Select shows on hover.
    static GameObject Building(string type, int level)
    {
        // For ("Gate", 3) this gives Gate3 with a Building child that carries building and
        // buildingSeason, whose summer texture path is Buildings/Textures/Gate.
        GameObject go = Obj(type + level), b = Obj("Building", go);
        Add<building>(b);
        Add<buildingSeason>(b, s => s.s_summer = "Buildings/Textures/" + type);
        if (type != "InfoBuilding") Obj("Select", go);
        return go;
    }

    // The travel menu of the building levels (insideBuildingMenu): the farm and the other buildings.
    public static GameObject TravelMenu()
    {
        GameObject go = Obj("InsideBuildingMenu");
        Add<insideBuildingMenu>(go, m => m.skin = Skin);
        return go;
    }

    public static void RegisterPrefabs()
    {
        foreach (string t in types)
            for (int l = 1; l <= 5; l++)
            {
                // The copy is needed because the lambda runs later, at instantiation, and
                // capturing l itself would see 6 once the loop ends; t is a foreach variable, so
                // each iteration already has its own.
                int level = l;
                EngineHost.RegisterPrefab("Buildings/" + t + l, () => Building(t, level));
            }
        EngineHost.RegisterPrefab("Buildings/Stone", () => { GameObject go = Obj("Stone"); Add<stone>(go); return go; });
        EngineHost.RegisterPrefab("Bonus/Clover", () =>
        {
            // The clover script and its audio source sit on the Leaf child, not on the root that
            // the prefab returns.
            GameObject go = Obj("Clover"), leaf = Obj("Leaf", go);
            Add<AudioSource>(leaf);
            Add<clover>(leaf);
            return go;
        });
        EngineHost.RegisterPrefab("GUI/Clock", () =>
        {
            GameObject go = Obj("Clock");
            Add<AudioSource>(go);
            Add<clock>(go, c =>
            {
                c.skin = Skin; c.t_body = T("ClockBody"); c.t_glass = T("ClockGlass"); c.t_pendulum = T("ClockPendulum");
                c.t_clockHandHour = T("ClockHandHour"); c.t_clockHandMinute = T("ClockHandMinute"); c.t_clockHandSecond = T("ClockHandSecond");
                c.ac_clockEnd = (AudioClip)Resources.Load("Sound/ClockEnd");
            });
            return go;
        });
    }
}
