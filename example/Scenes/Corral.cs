// The Corral level: the objects its scripts find, with the fields a scene would set.
using UnityEngine;
using static Common;

public static class CorralScene
{
    public static void Build()
    {
        OpeningScene.InGameMenu();
        Add<story>(Obj("Story"), s => { s.skin = Skin; s.t_horizontalBar = T("HorizontalBar"); s.t_horseIcon = T("HorseIcon"); });
        Add<storySign>(Obj("TrainingSign"), t => t.s_type = "SelectTraining");
        HorseSelect();
        FarmScene.TravelMenu();
    }

    public static void RegisterPrefabs()
    {
    }
}

