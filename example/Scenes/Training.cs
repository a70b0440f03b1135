// The Training level: the objects its scripts find, with the fields a scene would set.
using UnityEngine;
using static Common;

public static class TrainingScene
{
    /// <summary>
    /// Indexed by the block letter k in RegisterPrefabs: A is Up, B is Down, C is Left, D is Right
    /// and E is Down.
    /// </summary>
    static readonly string[] keys = { "Up", "Down", "Left", "Right", "Down" };
    /// <summary>
    /// Unlike Common.T, this loads GameObjects from the Training/ folder; for example,
    /// P("ButtonResult") loads Training/ButtonResult, the prefab registered at the end of this
    /// class.
    /// </summary>
    static GameObject P(string path) => (GameObject)Resources.Load("Training/" + path, typeof(GameObject));

    // Pull carries NowObject and the horse's place (named after each superhorse) along z; the blocks lie ahead
    // under Training, the rhythm's arrows come toward it under Rhythm (woken by training).
    public static void Build()
    {
        GameObject pull = Obj("Pull"), rhythmGo = Obj("Rhythm");
        Add<pull>(pull);
        Obj("NowObject", pull);
        for (int i = 1; i <= 5; i++) Obj("Superhorse0" + i, pull);
        GameObject trainingGo = Obj("Training");
        Add<training>(trainingGo, t =>
        {
            t.go_rhythm = rhythmGo; t.skin = Skin; t.pf_buttonResult = P("ButtonResult");
            t.t_getReady = T("GetReady"); t.t_finish = T("Finish"); t.t_early = T("Early"); t.t_good = T("Good");
            t.t_perfect = T("Perfect"); t.t_late = T("Late"); t.t_boo = T("Boo"); t.t_windowIcon = T("TrainingIcon"); t.t_horizontalBar = T("HorizontalBar");
            // Chained assignment gives all ten A and B fields a min distance of 2 and a max of 4,
            // and each anim chain below shares one array instance across its ten fields.
            t.i_trainingA01MinDistance = t.i_trainingA02MinDistance = t.i_trainingA03MinDistance = t.i_trainingA04MinDistance = t.i_trainingA05MinDistance =
            t.i_trainingB01MinDistance = t.i_trainingB02MinDistance = t.i_trainingB03MinDistance = t.i_trainingB04MinDistance = t.i_trainingB05MinDistance = 2;
            t.i_trainingA01MaxDistance = t.i_trainingA02MaxDistance = t.i_trainingA03MaxDistance = t.i_trainingA04MaxDistance = t.i_trainingA05MaxDistance =
            t.i_trainingB01MaxDistance = t.i_trainingB02MaxDistance = t.i_trainingB03MaxDistance = t.i_trainingB04MaxDistance = t.i_trainingB05MaxDistance = 4;
            t.s_trainingA01Anim = t.s_trainingA02Anim = t.s_trainingA03Anim = t.s_trainingA04Anim = t.s_trainingA05Anim =
            t.s_trainingB01Anim = t.s_trainingB02Anim = t.s_trainingB03Anim = t.s_trainingB04Anim = t.s_trainingB05Anim = new[] { "Walk1,2,0.3", "Trot1,4,0.3", "Canter1,8,0.3" };
            t.s_trainingC01Anim = t.s_trainingC02Anim = t.s_trainingC03Anim = t.s_trainingC04Anim = t.s_trainingC05Anim =
            t.s_trainingD01Anim = t.s_trainingD02Anim = t.s_trainingD03Anim = t.s_trainingD04Anim = t.s_trainingD05Anim = new[] { "PullUp1,0,0.3", "Pull1,2,0.3" };
        });
        // The object given to training as go_rhythm is switched off here, before its rhythm
        // component is added.
        rhythmGo.active = false;
        Add<rhythm>(rhythmGo, r =>
        {
            r.go_training = trainingGo; r.f_buttonLength = 2;
            r.go_upArrow = P("ArrowUp"); r.go_downArrow = P("ArrowDown"); r.go_leftArrow = P("ArrowLeft"); r.go_rightArrow = P("ArrowRight"); r.go_nullArrow = P("ArrowNull");
            r.i_comboButtonsNumber = new[] { 3, 3, 4, 4, 5 }; r.i_comboNumbers = new[] { 3, 4, 5, 6, 7 };
            r.i_buttonsMinDistance = new[] { 1, 1, 1, 0, 0 }; r.i_buttonsMaxDistance = new[] { 2, 2, 1, 1, 1 }; r.i_comboDistance = new[] { 2, 2, 2, 2, 2 };
            // The best common type of 4f and the int literals is float, so this is a float[]
            // running from 4 to 8.
            r.f_buttonSpeed = new[] { 4f, 5, 6, 7, 8 };
            r.s_baseAnimsC = new[] { "Pull1,2,0.3", "Pull1,2,0.3", "Pull1,3,0.3", "Pull1,3,0.3", "Pull1,4,0.3" };
            r.s_baseAnimsD = new[] { "Trot1,3,0.3", "Trot1,3,0.3", "Trot1,4,0.3", "Trot1,4,0.3", "Trot1,5,0.3" };
            r.s_wrongAnimC = "PullBad1,1,0.3"; r.s_wrongAnimD = "AmbleBad1,1,0.3";
            r.s_comboAnimsC1 = r.s_comboAnimsC2 = r.s_comboAnimsC3 = r.s_comboAnimsC4 = r.s_comboAnimsC5 = new[] { "PullUp1,3,0.3" };
            r.s_comboAnimsD1 = r.s_comboAnimsD2 = r.s_comboAnimsD3 = r.s_comboAnimsD4 = r.s_comboAnimsD5 = new[] { "Gallop1,5,0.3", "Canter1,4,0.3" };
        });
    }

    /// <summary>
    /// At places a new child along its parent's local z axis; new objects have no rotation or
    /// scale, so the offsets add up along the chain.
    /// </summary>
    static GameObject At(string name, GameObject parent, float z)
    {
        GameObject go = Obj(name, parent);
        go.transform.localPosition = new Vector3(0, 0, z);
        return go;
    }

    // A block: its key (Start, Icon with its arrow, End), a fence that falls when hit, and the tick that sets the gait on.
    static GameObject Block(string name, string key)
    {
        // Within the block's local z, the key group sits at 2, its Start at 2, Icon at 4 and End
        // at 6, and End's AnimTick at 8.
        GameObject go = Obj(name), group = At(key, go, 2), icon = At("Icon", group, 2);
        Add<block>(go, b => b.s_wrongAnim = "AmbleBad1,3,0.3");
        Add<keyTick>(At("Start", group, 0));
        Add<iconTick>(icon);
        Obj("Arrow", icon);
        // Only the End tick has b_last set here.
        Add<keyTick>(At("End", group, 4), k => k.b_last = true);
        Add<blockWakeUp>(Obj("Fence", go));
        // End(go, false) adds the trailing AnimTick with Canter1, not the finishing Idle2 with
        // b_trainingEnd.
        return End(go, false);
    }

    static GameObject End(GameObject go, bool end)
    {
        Add<animTick>(At("AnimTick", go, 8), a =>
        {
            a.b_last = true; a.b_trainingEnd = end;
            a.s_animations = end ? new[] { "Idle2,0,0.5" } : new[] { "Canter1,8,0.3" };
        });
        return go;
    }

    public static void RegisterPrefabs()
    {
        foreach (string ground in new[] { "A", "B" })
            for (int i = 1; i <= 4; i++) { string n = "Training" + ground + "Ground0" + i; EngineHost.RegisterPrefab("Training/" + n, () => Obj(n)); }
        for (int l = 1; l <= 5; l++)
        {
            for (int k = 0; k < 5; k++)
                foreach (string type in new[] { "A", "B" })
                {
                    // For l = 2, k = 1 and type B, this gives TrainingB02B with key Down; 5 levels
                    // × 5 letters × 2 types make fifty block prefabs.
                    string n = "Training" + type + "0" + l + (char)('A' + k), key = keys[k];
                    EngineHost.RegisterPrefab("Training/" + n, () => Block(n, key));
                }
            // One sled prefab per level, TrainingCSled1 to TrainingCSled5, each with Sand and Snow
            // emitters.
            string sled = "TrainingCSled" + l;
            EngineHost.RegisterPrefab("Training/" + sled, () =>
            {
                GameObject go = Obj(sled);
                Add<sledParticle>(go);
                Add<ParticleEmitter>(Obj("Sand", go));
                Add<ParticleEmitter>(Obj("Snow", go));
                return go;
            });
        }
        // The four end prefabs call End with true, so their tick sets b_trainingEnd and plays
        // Idle2.
        foreach (string type in new[] { "A", "B", "C", "D" }) EngineHost.RegisterPrefab("Training/TrainingEnd" + type, () => End(Obj("TrainingEnd" + type), true));
        foreach (string key in new[] { "Up", "Down", "Left", "Right", "Null" })
            EngineHost.RegisterPrefab("Training/Arrow" + key, () => { GameObject go = Obj("Arrow" + key); Add<rhythmArrow>(go, a => a.s_key = key == "Null" ? null : key.ToLowerInvariant()); return go; });
        EngineHost.RegisterPrefab("Training/ButtonResult", () =>
        {
            GameObject go = Obj("ButtonResult");
            Add<buttonResult>(go, b => b.skin = Skin);
            return go;
        });
    }
}
