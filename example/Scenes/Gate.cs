// The Gate level: the objects its scripts find, with the fields a scene would set.
using UnityEngine;
using static Common;

public static class GateScene
{
    public static void Build()
    {
        // InGameMenu comes first because this level builds no camera of its own, and InGameMenu
        // creates Main Camera when none is found.
        OpeningScene.InGameMenu();
        GameObject sound = Obj("DerbySound");
        Add<sound>(sound, s => s.ac_clips = new[] { (AudioClip)Resources.Load("Sound/Derby", typeof(AudioClip)) });
        // The derby sound object starts inactive, and story receives it through go_derbySound.
        sound.active = false;
        Add<story>(Obj("Story"), s =>
        {
            s.skin = Skin; s.go_derbySound = sound;
            s.t_horizontalBar = T("HorizontalBar"); s.t_horseIcon = T("HorseIcon");
            // Ten place icons, Place1 through Place10, each in its own field.
            s.t_place1Icon = T("Place1"); s.t_place2Icon = T("Place2"); s.t_place3Icon = T("Place3"); s.t_place4Icon = T("Place4");
            s.t_place5Icon = T("Place5"); s.t_place6Icon = T("Place6"); s.t_place7Icon = T("Place7"); s.t_place8Icon = T("Place8");
            s.t_place9Icon = T("Place9"); s.t_place10Icon = T("Place10");
        });
        // Both signs are plain objects that differ only in their s_type strings.
        Add<storySign>(Obj("Derby"), d => d.s_type = "SelectDerby");
        Add<storySign>(Obj("Quest"), q => q.s_type = "SelectQuest");
        HorseSelect();
        FarmScene.TravelMenu();
    }

    public static void RegisterPrefabs()
    {
    }
}

