// The Stable level: the objects its scripts find, with the fields a scene would set.
using UnityEngine;
using static Common;

public static class StableScene
{
    static readonly string[] tools = { "Sponge", "Groomer", "Heelbrush" }, fixtures = { "Feeder", "Blotter", "Bucket", "Lamp" };

    // Under /Inside/InsideBuilding: a place for each care item (horseSelect puts the horse's item there),
    // the empty box a colt is bought into, the colt's stone, the drug cupboard, the stethoscope and the medicine it sells.
    public static void Build()
    {
        OpeningScene.InGameMenu();
        FarmScene.TravelMenu();
        GameObject inside = Obj("InsideBuilding", Obj("Inside"));
        foreach (string place in new[] { "Sponge", "Groomer", "Heelbrush", "Feeder", "Blotter", "Bucket", "Lamp", "Drug", "Scanner", "Medicine" })
            Add<itemSelectCircleTutorial>(Obj("ItemSelect", Obj(place, inside)));
        Add<itemCollider>(Obj("Box", Obj("Colt00", Obj("Horse", inside))));
        Add<stableColtCollider>(Obj("Collider", Obj("Colt", Obj("Stone", inside))));
        GameObject drugs = Obj("Cupboard", Obj("Drug00", inside.transform.Find("Drug").gameObject));
        Add<itemCollider>(drugs);
        Add<itemSelectCircle>(drugs, c => c.go_select = drugs.transform.parent.parent.Find("ItemSelect").gameObject);
        GameObject med = Obj("Mesh", Obj("Medicine00", inside.transform.Find("Medicine").gameObject)), fx = Obj("MedicineFX", med);
        Add<ParticleEmitter>(fx, p => p.emit = false);
        Add<itemFocusChanged>(med);
        Add<itemSelectCircle>(med, c => { c.go_select = med.transform.parent.parent.Find("ItemSelect").gameObject; c.go_select.active = c.enabled = false; });
        Add<medicine>(med, m => m.go_particle = fx);
        GameObject scan = Obj("Mesh", Obj("Scanner00", inside.transform.Find("Scanner").gameObject));
        Add<stethoscope>(scan, s => { s.go_medicine = med; s.ac_ill = (AudioClip)Resources.Load("Sound/FXHorse/Ill", typeof(AudioClip)); });
        Add<item>(scan);
        Add<stableItem>(scan);
        Add<itemFocusChanged>(scan);
        HorseSelect();
        Add<shop>(Obj("Shop"), s => s.skin = Skin);
        GameObject table = Obj("Table");
        Add<numberTable>(table);
        for (int i = 1; i <= 12; i++) Obj("Number_" + i, table);
        Add<breeding>(Obj("Breeding"), b => b.skin = Skin);
    }

    // Items/<kind>: horseSelect.ShowItems instantiates it under its place, named as the item (Sponge01);
    // the clickable child is a tool taken in hand (item) or a fixture (itemCollider).
    static GameObject Item(string kind, bool tool)
    {
        GameObject go = Obj(kind), mesh = Obj("Mesh", go);
        if (tool) Add<item>(mesh); else Add<itemCollider>(mesh);
        Add<itemInfo>(mesh);
        Add<stableItem>(mesh);
        Add<itemFocusChanged>(mesh);
        return go;
    }

    public static void RegisterPrefabs()
    {
        foreach (string t in tools) EngineHost.RegisterPrefab("Items/" + t, () => Item(t, true));
        foreach (string f in fixtures) EngineHost.RegisterPrefab("Items/" + f, () => Item(f, false));
        EngineHost.RegisterPrefab("Items/Drug", () => Obj("Drug"));
    }
}
