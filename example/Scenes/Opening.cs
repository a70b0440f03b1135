// The Opening level: the objects its scripts find, with the fields a scene would set.
using UnityEngine;
using static Common;

public static class OpeningScene
{
    /// <summary>
    /// These hide Common's T and Skin, because a class's own members win over using static imports;
    /// Skin here loads GUI/MenuSkin, not BuildingSkin, even when other levels call InGameMenu.
    /// </summary>
    static Texture T(string name) => (Texture)Resources.Load("GUI/" + name, typeof(Texture));
    static GUISkin Skin => (GUISkin)Resources.Load("GUI/MenuSkin", typeof(GUISkin));
    /// <summary>
    /// Off returns its argument, so it can wrap Obj inside an initializer and pass the object on
    /// already inactive.
    /// </summary>
    static GameObject Off(GameObject go) { go.active = false; return go; }
    static TextAsset Db(string lang) => (TextAsset)Resources.Load("qdtsDB_" + lang, typeof(TextAsset));

    public static void Build()
    {
        // profile and MusicCenter start inactive while Dictionary stays active; all three are
        // handed to languageMenu below.
        GameObject prof = Off(Obj("profile")), dict = Obj("Dictionary"), music = Off(Obj("MusicCenter"));
        Add<profile>(prof);
        Add<dictionary>(dict, d => { d.ta_qdtsDB_EN = Db("EN"); d.ta_qdtsDB_FR = Db("FR"); d.ta_qdtsDB_ES = Db("ES"); d.ta_qdtsDB_DE = Db("DE"); });
        Add<musicCenter>(music);
        Add<levelLoader>(Obj("LevelLoader"), l => { l.t_texture = T("Black"); l.t_loading = T("Loading"); l.t_watermark = T("Watermark"); });
        Add<tutorial>(Obj("Tutorial"), t => t.skin = Skin);
        GameObject info = Obj("ShowInfo");
        Add<AudioSource>(info, a => a.clip = (AudioClip)Resources.Load("Sound/Money_1"));
        Add<showInfo>(info, s => s.skin = Skin);
        Add<mouseCursor>(Obj("MouseCursor"), m => m.skin = Skin);
        MainCamera();
        RegisterPrefabs(); // the music centre's tracks (Levels.cs registers no opening prefabs)

        // MainMenu contains MainTitle, which contains CharacterMenu, and all three start inactive;
        // the load menu hangs under MainMenu and the save menu under CharacterMenu.
        GameObject main = Off(Obj("MainMenu")), title = Off(Obj("MainTitle", main)), chars = Off(Obj("CharacterMenu", title));
        GameObject load = LoadSave("LoadMenu", main);
        LoadSave("SaveMenu", chars);
        Add<mainMenu>(main, m =>
        {
            // Smoke is made at the root rather than under MainMenu, and it starts inactive.
            m.prof = prof; m.go_load = load; m.skin = Skin; m.go_smoke = Off(Obj("Smoke"));
            m.t_background = T("MenuBackground"); m.t_headerHiRes = T("Header"); m.t_headerIconHiRes = T("HeaderIcon");
            m.t_cloudHiRes = new[] { T("Cloud1"), T("Cloud2"), T("Cloud3"), T("Cloud4") };
        });
        Add<mainTitle>(title, m =>
        {
            m.skin = Skin; m.t_background = T("MenuBackground"); m.t_window = T("StoryWindow");
            m.t_mainTitle = new Texture[6];
            // Adding 1 to i gives Story01 through Story06 for the six slots.
            for (int i = 0; i < 6; i++) m.t_mainTitle[i] = T("Story0" + (i + 1));
        });
        Add<characterMenu>(chars, c => { c.skin = Skin; c.t_background = T("MenuBackground"); c.t_header = T("CharacterHeader"); });
        Add<languageMenu>(Obj("LanguageMenu"), l =>
        {
            l.go_menu = main; l.prof = prof; l.go_dictionary = dict; l.go_musicCenter = music;
            l.gui_skin = Skin; l.t_background = T("LanguageBackground");
        });
        FacebookObjects.Build();
    }

    // The main camera with the image effects that cameraQuality and the in-game menu switch.
    public static void MainCamera()
    {
        // The name "Main Camera" is what the GameObject.Find calls in InGameMenu, FarmScene.Build
        // and GranaryScene.Room look up.
        GameObject cam = Obj("Main Camera");
        Add<Camera>(cam);
        Add<SepiaToneEffect>(cam);
        // Add returns the new component, so the bloom and glow effects are created and assigned to
        // cameraQuality in one step.
        Add<cameraQuality>(cam, c => { c.sc_bloomEffect = Add<BloomAndLensFlares>(cam); c.sc_glowEffect = Add<GlowEffect>(cam); });
    }

    // The in-game menu each level holds (its scripts keep none of it across loads): escape opens FarmMenu
    // with its options pages and its save and load menus; escapeMenuActivate needs the level's camera.
    public static void InGameMenu()
    {
        // The guard keeps each level to one camera: GranaryScene.Room calls MainCamera just before
        // InGameMenu, while Farm, Gate, Corral and Stable get theirs from this call.
        if (GameObject.Find("Main Camera") == null) MainCamera();
        // The tree is EscapeMenu/FarmMenu/Options with the four option pages under Options; every
        // object below the root starts inactive.
        GameObject root = Obj("EscapeMenu"), farm = Off(Obj("FarmMenu", root)), opts = Off(Obj("Options", farm));
        Add<escapeMenu>(root);
        Add<escapeMenuActivate>(root);
        // Both textures are loaded once and shared by the four pages and optionsMenu; farmMenu
        // loads its own copies.
        Texture h = T("Header"), i = T("OptionsIcon");
        GameObject gfx = Page("OptionsGraphics", opts), snd = Page("OptionsSound", opts), set = Page("OptionsSettings", opts), fb = Page("OptionsFacebook", opts);
        Add<optionsMenu1>(gfx, p => { p.skin = Skin; p.t_headerHiRes = h; p.t_headerIconHiRes = i; });
        Add<optionsMenu2>(snd, p => { p.skin = Skin; p.t_headerHiRes = h; p.t_headerIconHiRes = i; });
        Add<optionsMenu3>(set, p => { p.skin = Skin; p.t_headerHiRes = h; p.t_headerIconHiRes = i; });
        Add<optionsMenu4>(fb, p => { p.skin = Skin; p.t_headerHiRes = h; p.t_headerIconHiRes = i; });
        Add<optionsMenu>(opts, o =>
        {
            o.skin = Skin; o.t_headerHiRes = h; o.t_headerIconHiRes = i;
            o.go_optionsGraphics = gfx; o.go_optionsSound = snd; o.go_optionsSettings = set; o.go_optionsFacebook = fb;
        });
        // escapeMenu goes on every object in this tree: the root, each page, Options, FarmMenu and
        // both load and save menus.
        Add<escapeMenu>(opts);
        GameObject load = LoadSave("LoadMenu", farm), save = LoadSave("SaveMenu", farm);
        Add<farmMenu>(farm, f =>
        {
            f.skin = Skin; f.t_headerHiRes = T("Header"); f.t_headerIconHiRes = T("HeaderIcon"); f.t_texture = T("Black");
            f.go_options = opts; f.go_loadMenu = load; f.go_saveMenu = save;
        });
        Add<escapeMenu>(farm);
    }

    static GameObject Page(string name, GameObject parent)
    {
        GameObject go = Off(Obj(name, parent));
        Add<escapeMenu>(go);
        return go;
    }

    static GameObject LoadSave(string name, GameObject parent)
    {
        GameObject go = Off(Obj(name, parent));
        // LoadSave serves both the main menu and the in-game menu; each call builds a separate
        // inactive object with its own loadSaveMenu and escapeMenu.
        Add<loadSaveMenu>(go, m =>
        {
            m.skin = Skin; m.t_background = T("MenuBackground"); m.t_headerHiRes = T("Header");
            m.t_loadHeaderIconHiRes = T("LoadIcon"); m.t_saveHeaderIconHiRes = T("SaveIcon"); m.t_girl = T("Girl"); m.t_boy = T("Boy");
        });
        Add<escapeMenu>(go);
        return go;
    }

    public static void RegisterPrefabs()
    {
        // One prefab per season, Music/Spring through Music/Winter, each an AudioSource plus
        // music.
        foreach (string season in new[] { "Spring", "Summer", "Fall", "Winter" })
            EngineHost.RegisterPrefab("Music/" + season, () =>
            {
                GameObject go = Obj(season);
                Add<AudioSource>(go);
                Add<music>(go);
                return go;
            });
    }
}
