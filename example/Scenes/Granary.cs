// The Granary level: the mortar with its herb shop, the arrow game (Mixing), the recipe book, the horse, the travel menu.
// The Blacksmith builds with the same pieces.
using UnityEngine;
using static Common;

public static class GranaryScene
{
    static GameObject P(string path) => (GameObject)Resources.Load(path);

    public static void Build()
    {
        GameObject m = Workbench("Mortar"), select = Obj("ItemSelect", m);
        Add<itemSelectCircleTutorial>(select);
        Add<mortar>(m, c =>
        {
            c.go_particleGood = Particle("GoodParticle", m); c.go_particleWrong = Particle("WrongParticle", m);
            c.go_particleItem = Particle("ItemParticle", m); c.go_itemSelect = select;
        });
        Tools(m, select);
        Room(m);
    }

    // Inside/InsideBuilding/<name>00/<name>: the maker the shop's icons are dropped on (the shop reads the parent's name);
    // the focus comes first, as what lost it may close the shop.
    public static GameObject Workbench(string name)
    {
        GameObject go = Obj(name, Obj(name + "00", Obj("InsideBuilding", Obj("Inside"))));
        Add<BoxCollider>(go);
        Add<itemFocusChanged>(go);
        return go;
    }

    // What follows the maker's own script on it: the drop target, the hover info and circle.
    public static void Tools(GameObject go, GameObject select)
    {
        Add<itemCollider>(go);
        Add<itemInfo>(go);
        Add<itemSelectCircle>(go, c => c.go_select = select);
    }

    public static GameObject Particle(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        Add<ParticleEmitter>(go);
        Add<AudioSource>(go);
        return go;
    }

    // The shop, the arrow game and the book for the maker, the camera, the horse and the menus.
    public static void Room(GameObject maker)
    {
        HorseSelect();
        Add<shop2>(Obj("Shop"), s => { s.go_manufacturer = maker; s.skin = Skin; });
        GameObject mix = Obj("Mixing"), start = Obj("ArrowStart", mix), fire = Obj("ArrowFireStart", mix), end = Obj("ArrowFireEnd", mix);
        start.transform.position = new Vector3(0, 2, 0);
        end.transform.position = new Vector3(0, -1, 0);
        Add<mixing>(mix, c =>
        {
            c.go_leftArrow = P("Mixing/MixArrowLeft"); c.go_rightArrow = P("Mixing/MixArrowRight");
            c.go_upArrow = P("Mixing/MixArrowUp"); c.go_downArrow = P("Mixing/MixArrowDown");
            c.go_arrowStartLocator = start; c.go_arrowFireStartLocator = fire; c.go_arrowFireEndLocator = end;
            c.i_arrowNumber = new[] { 5, 6, 7, 8, 10 }; c.f_arrowSpeed = new[] { 1f, 1.2f, 1.4f, 1.6f, 2f };
            c.go_manufacturer = maker; c.pf_buttonResult = P("Training/ButtonResult"); c.f_arrowScale = 1; c.skin = Skin;
            c.t_windowIcon = T("MixingIcon"); c.t_horizontalBar = T("HorizontalBar");
        });
        OpeningScene.MainCamera();
        GameObject cam = GameObject.Find("Main Camera");
        Add<BlurEffect>(cam, b => b.enabled = false);
        OpeningScene.InGameMenu();
        FarmScene.TravelMenu();
        Add<book>(Obj("Book", Obj("BookStand")), b =>
        {
            b.go_camera = cam; b.skin = Skin; b.t_horizontalBar = T("HorizontalBar");
            b.t_unknownIcon = (Texture)Resources.Load("Icons/Unknown_icon_off", typeof(Texture));
        });
    }

    public static void RegisterPrefabs()
    {
        foreach (string dir in new[] { "Left", "Right", "Up", "Down" })
            EngineHost.RegisterPrefab("Mixing/MixArrow" + dir, () =>
            {
                GameObject go = Obj("MixArrow" + dir);
                Obj("Arrow", go);
                Add<mixingArrow>(go);
                return go;
            });
    }
}
