// The Blacksmith level: the anvil with its metal shop, the horseshoe it makes, and the Granary's other pieces.
using UnityEngine;
using static Common;
using static GranaryScene;

public static class BlacksmithScene
{
    public static void Build()
    {
        // Workbench nests the anvil as Inside/InsideBuilding/Anvil00/Anvil, so
        // a.transform.parent.parent is InsideBuilding, and the horseshoe sits beside Anvil00 with
        // its own ItemSelect circle.
        GameObject a = Workbench("Anvil"), shoe = Obj("HorseShoe", a.transform.parent.parent.gameObject), circle = Obj("ItemSelect", shoe);
        Obj("Shoe", shoe);
        Add<BoxCollider>(shoe);
        Add<itemFocusChanged>(shoe);
        Add<horseShoe>(shoe, h => { h.go_particle = Particle("ShoeParticle", shoe); h.go_anvil = a; });
        Add<itemSelectCircle>(shoe, c => c.go_select = circle);
        Add<itemInfo>(shoe);
        // The shoe and its children are switched off only after its components are set; the anvil
        // below keeps the reference in go_horseShoe.
        shoe.SetActiveRecursively(false);
        Add<anvil>(a, c => { c.go_horseShoe = shoe; c.go_wrongParticle = Particle("WrongParticle", a); c.go_goodParticle = Particle("GoodParticle", a); });
        Tools(a, Obj("ItemSelect", a));
        Room(a);
    }

    public static void RegisterPrefabs()
    {
    }
}
