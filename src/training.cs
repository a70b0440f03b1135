/*
 * Runs one training session for the horse chosen in the shared profile. Start builds the scene:
 * eighteen random ground tiles, the horse parented under its position object, and a sled on a
 * hinge for C trainings. StartTraining then launches the builder coroutine for the training family
 * and fades a get-ready label. The public Inc* and BonusCount methods collect key grades.
 * EndTraining folds them into five counters, and Update counts these down into a percentage and a
 * seal grade. EndTraining2 scales the training's stat fields by the final score, writes the horse
 * record back and loads Corral; escape pauses with time scale 0 until SetAnswer resumes or
 * abandons.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class training : MonoBehaviour {
	/// <summary>
	/// Enabled only by BuildTrainingC and BuildTrainingD, after their animation sequence has been
	/// scheduled.
	/// </summary>
	public GameObject	go_rhythm;
	
	/// <summary>
	/// Each Min/Max pair bounds the random z gap between consecutive blocks of the matching A or B
	/// training; Random.Range on ints excludes the max, so 20 and 30 give gaps of 20 to 29.
	/// </summary>
	public int			i_trainingA01MinDistance;
	public int			i_trainingA01MaxDistance;
	public int			i_trainingA02MinDistance;
	public int			i_trainingA02MaxDistance;
	public int			i_trainingA03MinDistance;
	public int			i_trainingA03MaxDistance;
	public int			i_trainingA04MinDistance;
	public int			i_trainingA04MaxDistance;
	public int			i_trainingA05MinDistance;
	public int			i_trainingA05MaxDistance;
	public int			i_trainingB01MinDistance;
	public int			i_trainingB01MaxDistance;
	public int			i_trainingB02MinDistance;
	public int			i_trainingB02MaxDistance;
	public int			i_trainingB03MinDistance;
	public int			i_trainingB03MaxDistance;
	public int			i_trainingB04MinDistance;
	public int			i_trainingB04MaxDistance;
	public int			i_trainingB05MinDistance;
	public int			i_trainingB05MaxDistance;

	/// <summary>
	/// Each entry is "clip,speed,fadeTime": the horse animation clip name, the value written to
	/// pull.f_speed, and the cross-fade time that also shortens the wait before the next clip.
	/// </summary>
	public string[]		s_trainingA01Anim;
	public string[]		s_trainingA02Anim;
	public string[]		s_trainingA03Anim;
	public string[]		s_trainingA04Anim;
	public string[]		s_trainingA05Anim;
	public string[]		s_trainingB01Anim;
	public string[]		s_trainingB02Anim;
	public string[]		s_trainingB03Anim;
	public string[]		s_trainingB04Anim;
	public string[]		s_trainingB05Anim;
	public string[]		s_trainingC01Anim;
	public string[]		s_trainingC02Anim;
	public string[]		s_trainingC03Anim;
	public string[]		s_trainingC04Anim;
	public string[]		s_trainingC05Anim;
	public string[]		s_trainingD01Anim;
	public string[]		s_trainingD02Anim;
	public string[]		s_trainingD03Anim;
	public string[]		s_trainingD04Anim;
	public string[]		s_trainingD05Anim;

	/// <summary>
	/// Seven grade slots filled by IncSuccessKey; EndTraining reads slot 0 as early, 1 and 4 as
	/// good, 2 and 3 as perfect, 5 as late and 6 as boo.
	/// </summary>
	int[]				i_keyPressed;
	int					i_successCombos;
	/// <summary>
	/// Totals that Update divides by when turning good, perfect and combo counts into a score.
	/// </summary>
	int					i_comboNumber;
	int					i_keyNumber;
	bool				b_showTrainingResult;

	public Texture		t_getReady;
	public Texture		t_finish;
	public Texture		t_early;
	public Texture		t_good;
	public Texture		t_perfect;
	public Texture		t_late;
	public Texture		t_boo;

	public GUISkin		skin;
	public GameObject	pf_buttonResult;
	GameObject			prof;
	profile				properties;

	GameObject			go_horsePosition;

	/// <summary>
	/// Queue of animation entries consumed from the front by PlayNextAnim and refilled by
	/// ApplyAnimation.
	/// </summary>
	Array				s_anims = new Array();

	string[]			s_training;
	/// <summary>
	/// Shared by the get-ready and finish labels: OnGUI fades f_bonusAlpha toward 1 while the
	/// direction is 1 and toward 0 while it is -1.
	/// </summary>
	float				f_bonusAlpha;
	int					i_bonusFadeDirection;
	float[]				f_alphaSave;
	string				s_blockName;
	int					i_level;
	string[]			s_grounds;
	GameObject			go_levelLoader;
	string				s_lastResult;
	/// <summary>
	/// Length of the current run of consecutive Perfect results, kept by BonusCount.
	/// </summary>
	int					i_bonusCounter;
	/// <summary>
	/// Loaded by EndTraining and decremented one unit per tick by Update while results are counted.
	/// </summary>
	int					i_boo;
	int					i_late;
	int					i_early;
	int					i_good;
	int					i_perfect;
	float				f_interval;
	/// <summary>
	/// Key score: 0.8/i_keyNumber per good and 1/i_keyNumber per perfect, so all perfect gives 1.0;
	/// OnGUI shows it times 100 as the percentage.
	/// </summary>
	float				f_result;
	bool				b_countResult		= false;
	bool				b_getReady			= true;
	bool				b_finish			= false;
	bool				b_escapeEnabled		= false;
	GameObject			go_tutorial;
	string				s_windowLabel;
	Texture				t_character;
	public Texture		t_windowIcon;
	public Texture		t_horizontalBar;
	Texture				t_seal;
	string				s_boo;
	string				s_early;
	string				s_late;
	string				s_good;
	string				s_perfect;
	/// <summary>
	/// While true, counting ticks every 0.2 s and EndTraining2 waits up to 4 s before leaving; the
	/// OK button clears it, so counting runs once per frame and the level changes at once.
	/// </summary>
	bool				b_counterWait		= true;
	/// <summary>
	/// 0.1 added to the final score when the horse's type field equals the weather's
	/// superHorseType, otherwise 0.
	/// </summary>
	float				f_weatherMultiplier;
	string				s_finish;
	string				s_getReady;


	public IEnumerator Start () {
		string[]	s_horseProperties;
		string		s_material;
		string[]	s_items;
		GameObject	go_spineRoot;
		Rigidbody	rb_spineRoot;
		GameObject	go_sled;
		GameObject	go_chestEffector;
		GameObject	go_hamBone;
		Rigidbody	rb_chestEffector;
		Vector3		v_sledPosition;
		GameObject	go_ground;
		int			i_groundIdx;
		int			i_lastGround;
		string		s_horseType;
		mouseCursor.ShowCursor(false);
		yield return new WaitForSeconds(1);
		// Families C and D reuse the A ground prefabs.
		if (profile.currentTraining.StartsWith("TrainingA")) s_grounds = new string[] { "TrainingAGround01", "TrainingAGround02", "TrainingAGround03", "TrainingAGround04" };
		if (profile.currentTraining.StartsWith("TrainingB")) s_grounds = new string[] { "TrainingBGround01", "TrainingBGround02", "TrainingBGround03", "TrainingBGround04" };
		if (profile.currentTraining.StartsWith("TrainingC")) s_grounds = new string[] { "TrainingAGround01", "TrainingAGround02", "TrainingAGround03", "TrainingAGround04" };
		if (profile.currentTraining.StartsWith("TrainingD")) s_grounds = new string[] { "TrainingAGround01", "TrainingAGround02", "TrainingAGround03", "TrainingAGround04" };
		go_tutorial			= GameObject.Find("Tutorial");
		go_levelLoader		= GameObject.Find("LevelLoader");
		prof				= GameObject.Find("profile");
		properties			= (profile) prof.GetComponent(typeof(profile));
		profile.b_ready		= true;
		// Sized for the seven grade slots IncSuccessKey writes to.
		i_keyPressed		= new int[7];
		i_successCombos		= 0;
		if (profile.currentTraining != string.Empty) {
			// Both start at -1 so the first draw is accepted; later the loop redraws until the
			// tile differs from the previous one, so no two neighbouring tiles repeat.
			i_groundIdx = i_lastGround = -1;
			for (int i_ground = 0; i_ground < 18; i_ground++) {
				while (i_groundIdx == i_lastGround) i_groundIdx = Random.Range(0, 4);
				go_ground					= (GameObject) Instantiate(Resources.Load("Training/" + s_grounds[i_groundIdx]));
				Vector3 v_groundPosition	= go_ground.transform.position;
				// Tiles are 24 units apart: tile 0 at z = -12, tile 1 at 12, tile 17 at 396.
				v_groundPosition.z			= i_ground * 24 - 12;
				go_ground.transform.position = v_groundPosition;
				i_lastGround				= i_groundIdx;
			}
			// The horse record is comma separated: field 1 is both the name of the scene object
			// the horse is parented to and the type compared with the weather, and field 7 holds
			// ';'-separated items whose first entry is the material.
			s_horseProperties		= profile.horsesProperties[properties.boxIdx].Split(","[0]);
			properties.g_horse		= (GameObject) Instantiate(Resources.Load("Horses/Superhorse"), new Vector3(0, 0, -18), Quaternion.identity);
			properties.g_horse.SendMessage("SetIdle", false);
			s_horseType				= properties.GetItemProperty(profile.s_weather, "superHorseType");
			f_weatherMultiplier		= (s_horseType == s_horseProperties[1]) ? 0.1f : 0f;
			s_items					= s_horseProperties[7].Split(";"[0]);
			s_material				= s_items[0];
			properties.g_horse.SendMessage("SetHorseMaterial", "Horse," + s_material);
			go_horsePosition		= GameObject.Find(s_horseProperties[1]);
			properties.g_horse.transform.parent			= go_horsePosition.transform;
			properties.g_horse.transform.localPosition	= new Vector3(0, 0, 0);
			properties.g_horse.transform.localRotation	= Quaternion.identity;
			s_training				= properties.GetItemProperties(profile.currentTraining);
			// Field 11 of the training record is its level; BuildTrainingBlocks indexes a
			// five-entry array with level - 1, and the C sled prefab name has the level appended.
			i_level					= int.Parse(s_training[11]);
			if (profile.currentTraining.StartsWith("TrainingA") || profile.currentTraining.StartsWith("TrainingB")) {
				go_spineRoot				= GameObject.Find("SpineRoot");
				rb_spineRoot				= (Rigidbody) go_spineRoot.AddComponent("Rigidbody");
				rb_spineRoot.useGravity		= false;
				rb_spineRoot.isKinematic	= true;
			}
			if (profile.currentTraining.StartsWith("TrainingC")) {
				v_sledPosition				= new Vector3(0, 0.96f, 0.42f);
				go_sled						= (GameObject) Instantiate(Resources.Load("Training/TrainingCSled" + s_training[11]), v_sledPosition, Quaternion.identity);
				go_sled.transform.parent	= go_horsePosition.transform;
				// The sled was placed in world space before parenting, so the holder's z is added
				// by hand to move it along with the horse.
				float f_sledZ				= go_sled.transform.position.z + go_horsePosition.transform.position.z;
				Vector3 v_sled				= go_sled.transform.position;
				v_sled.z					= f_sledZ;
				go_sled.transform.position	= v_sled;
				go_hamBone					= GameObject.Find("Ham_bone");
				go_chestEffector			= GameObject.Find("ChestEffector");
				rb_chestEffector			= (Rigidbody) go_chestEffector.AddComponent("Rigidbody");
				rb_chestEffector.useGravity	= false;
				rb_chestEffector.isKinematic = true;
				// ChestEffector gets a kinematic body and a limited hinge, and Ham_bone's hinge,
				// which must already exist, is connected to that body.
				go_chestEffector.AddComponent("HingeJoint");
				go_chestEffector.hingeJoint.axis		= new Vector3(0, 0, 0);
				go_chestEffector.hingeJoint.useLimits	= true;
				go_hamBone.hingeJoint.connectedBody		= rb_chestEffector;
			}
		}
		if (profile.b_hiRes) {
			if (profile.s_character == "Girl")	t_character = (Texture) Resources.Load("GUI/Kamilla-window");
			else								t_character = (Texture) Resources.Load("GUI/Milan-window");
		}
		s_windowLabel	= dictionary.GetWord("M_TrainingResult", profile.language, 2);
		s_boo			= dictionary.GetWord("M_Boo", profile.language, 2);
		s_early			= dictionary.GetWord("M_Early", profile.language, 2);
		s_late			= dictionary.GetWord("M_Late", profile.language, 2);
		s_good			= dictionary.GetWord("M_Good", profile.language, 2);
		s_perfect		= dictionary.GetWord("M_Perfect", profile.language, 2);
		s_finish		= dictionary.GetWord("M_Finish", profile.language, 2);
		s_getReady		= dictionary.GetWord("M_GetReady", profile.language, 2);
		// In tutorial mode no session is started here and the cursor stays visible; StartTraining
		// then has to be started separately.
		if (!profile.b_tutorial)	StartCoroutine(StartTraining());
		else						mouseCursor.ShowCursor(true);
	}

	public IEnumerator StartTraining () {
		mouseCursor.ShowCursor(false);
		// The builders wait 5 s themselves, so the horse animation starts just as the get-ready
		// sequence below (2 + 1.5 + 1.5 s) ends.
		if (profile.currentTraining.StartsWith("TrainingA") || profile.currentTraining.StartsWith("TrainingB")) 	StartCoroutine(BuildTrainingBlocks(profile.currentTraining));
		if (profile.currentTraining.StartsWith("TrainingC")) 													StartCoroutine(BuildTrainingC(profile.currentTraining));
		if (profile.currentTraining.StartsWith("TrainingD")) 													StartCoroutine(BuildTrainingD(profile.currentTraining));
		yield return new WaitForSeconds(2);
		// Alpha is reset before the direction is set so the label fades in from transparent.
		f_bonusAlpha = 0;
		i_bonusFadeDirection = 1;
		b_getReady = true;
		yield return new WaitForSeconds(1.5f);
		i_bonusFadeDirection = -1;
		yield return new WaitForSeconds(1.5f);		
		b_getReady = false;
		// Escape is accepted only after the countdown; EndTraining clears it again.
		b_escapeEnabled = true;
	}
	
	
	public void Update () {
		if(Input.GetKeyDown("escape") && b_escapeEnabled == true) {
			b_escapeEnabled = false;
			profile.b_ready = false;
			// Time scale 0 stops Time.deltaTime, WaitForSeconds and Invoke timers, so the run and
			// its scheduled animations pause until SetAnswer sets it back to 1.
			Time.timeScale = 0;
			go_tutorial.SendMessage("InitYesNo", dictionary.GetWord("M_QuitTraining", profile.language, 3));
			go_tutorial.SendMessage("RegisterCaller",gameObject);
			mouseCursor.ShowCursor(true);
		}
		f_interval += Time.deltaTime;
		// One counter unit moves per tick, draining boo, early, late, good and perfect in that
		// order; only good and perfect add to f_result. Example: 20 keys, 10 good and 10 perfect
		// give 10·0.04 + 10·0.05 = 0.9.
		if (b_countResult == true && f_interval >= 0.2f) {
			// Resetting only while waiting keeps ticks 0.2 s apart; once OK clears b_counterWait
			// the timer stays above 0.2 and a tick runs every frame.
			if (b_counterWait) f_interval = 0;
			if (i_boo > 0) 			{	
										i_boo--;
										}
			else if (i_early > 0)	{	
										i_early--;
										}
			else if (i_late > 0) 	{	
										i_late--;
										}
			else if (i_good > 0) 	{	
										i_good--;
										f_result += 0.8f / i_keyNumber;
										}
			else if (i_perfect > 0) {	
										i_perfect--;
										f_result += 1f / i_keyNumber;
										}
			else {
				// The combo part is 0.5 × successCombos / comboNumber, at most 0.5, and each full
				// 0.0833 of it is one seal step: 7 of 10 combos gives 0.35, four steps, seal B;
				// all 10 gives 0.5, six steps, seal A.
				float f_successKeys		= 50f / i_comboNumber / 100;
				float f_allKeys 		= f_successKeys * i_successCombos;
				int   i_seal			= 0;
				while (f_allKeys >= 0.0833f) {
					i_seal++;
					f_allKeys 		-= 0.0833f;
				}	
				switch (i_seal){
					case 0:
						t_seal			= (Texture)Resources.Load("GUI/F");
						break;
					case 1:
						t_seal			= (Texture)Resources.Load("GUI/E");
						break;
					case 2:
						t_seal			= (Texture)Resources.Load("GUI/D");
						break;
					case 3:
						t_seal			= (Texture)Resources.Load("GUI/C");
						break;
					case 4:
						t_seal			= (Texture)Resources.Load("GUI/B");
						break;
					case 5:
						t_seal			= (Texture)Resources.Load("GUI/A");
						break;
					case 6:	
						t_seal			= (Texture)Resources.Load("GUI/A");
						break;
				}
				// Clearing the flag first makes this branch run once, so EndTraining2 starts a
				// single time with keys + combos + weather, e.g. 0.9 + 0.35 + 0.1 = 1.35.
				b_countResult 			= false;
				StartCoroutine(EndTraining2(f_result + f_successKeys * i_successCombos + f_weatherMultiplier));
			}
		}
	}
	public void OnGUI () {
		GUI.skin = skin;
		float width;
		if (b_getReady == true) {
			// The global GUI alpha is saved, replaced by the fade value and restored after the
			// label, so other GUI drawing keeps its own alpha.
			f_alphaSave = guiGlobal.AlphaSave();
			guiGlobal.SetAlpha(f_bonusAlpha);
			if (i_bonusFadeDirection ==  1) f_bonusAlpha = guiGlobal.Fade(i_bonusFadeDirection, 1, f_bonusAlpha, 1.5f);
			if (i_bonusFadeDirection == -1) f_bonusAlpha = guiGlobal.Fade(i_bonusFadeDirection, 0, f_bonusAlpha, 1.5f);
			// Width is measured with five spaces of padding on each side, and the label is centred
			// horizontally 200 px above screen centre.
			width = GUI.skin.GetStyle("label40YellowTraining").CalcSize(new GUIContent("     " + s_getReady + "     ")).x;
			GUI.Label(new Rect(Screen.width / 2 - width / 2, Screen.height / 2 - 200, width, 75), s_getReady, "label40YellowTraining");
			guiGlobal.AlphaRestore(f_alphaSave);
		}
		// The result window is drawn only in hi-res mode; without it Update still counts and
		// EndTraining2 leaves after its 4 s wait.
		if (b_showTrainingResult == true && profile.b_hiRes == true) {
			GUI.BeginGroup(new Rect(Screen.width / 2 - 320, 60, 640, 610));
			GUI.Box(new Rect(0, 180, 640, 430), string.Empty, "boxGreenNoAlpha");

			GUI.Label(new Rect(255, 155, 340, 70), s_windowLabel, "labelUpgrade40YellowCenterFrame");

			Graphics.DrawTexture(new Rect(360, 215, 256, 256), t_windowIcon);
			if (t_seal != null) Graphics.DrawTexture(new Rect(450, 365, 128, 128), t_seal);

			Graphics.DrawTexture(new Rect(0, 0, 256, 256), t_character);

			// Names and counts sit in two aligned labels; the counts shrink as Update drains them
			// while the percentage below grows.
			GUI.Label(new Rect(77, 246, 400, 250), s_boo + "\n" + s_early + "\n" + s_late + "\n" + s_good + "\n" + s_perfect, "labelUpgrade40Yellow");
			GUI.Label(new Rect(235, 246, 100, 250), string.Empty + i_boo + "\n" + i_early + "\n" + i_late + "\n" + i_good + "\n" + i_perfect, "labelUpgrade40RedRight");

			Graphics.DrawTexture(new Rect(45, 505, 550, 2), t_horizontalBar);
			
			GUI.Label(new Rect(95, 471, 200, 150), string.Empty + UnityBuiltins.parseInt(f_result * 100) + " %", "labelUpgrade60YellowCenter");
			
			if (GUI.Button(new Rect(515, 520, 64, 64), string.Empty, "buttonOK")) {
				profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
				b_showTrainingResult = false;
				b_counterWait = false;
     		}
			GUI.EndGroup();
		}
		if (b_finish == true) {
			f_alphaSave = guiGlobal.AlphaSave();
			guiGlobal.SetAlpha(f_bonusAlpha);
			if (i_bonusFadeDirection ==  1) f_bonusAlpha = guiGlobal.Fade(i_bonusFadeDirection, 1, f_bonusAlpha, 1);
			if (i_bonusFadeDirection == -1) f_bonusAlpha = guiGlobal.Fade(i_bonusFadeDirection, 0, f_bonusAlpha, 1);
			width = GUI.skin.GetStyle("label40YellowTraining").CalcSize(new GUIContent("     " + s_finish + "     ")).x;
			GUI.Label(new Rect(Screen.width / 2 - width / 2, Screen.height / 2 - 200, width, 75), s_finish, "label40YellowTraining");
			guiGlobal.AlphaRestore(f_alphaSave);
		}
	}
	
	public void ShowKeyResult(string as_text) {
		GameObject	go_temp;
		Texture		t_image		= null;
		string		s_word		= null;
		// Wrong and Miss both show the boo word; any other text leaves s_word null and the popup
		// is still spawned.
		switch (as_text) {
			case "Early": t_image = t_early;	s_word = s_early;	break;
			case "Good" : t_image = t_good;		s_word = s_good;	break;
			case "Perfect": t_image = t_perfect;s_word = s_perfect; break;
			case "Late" : t_image = t_late;		s_word = s_late;	break;
			case "Wrong": t_image = t_boo;		s_word = s_boo;		break;
			case "Miss" : t_image = t_boo;		s_word = s_boo;		break;
		}
		// Each call spawns a new pf_buttonResult instance and sets it up through the SetRect and
		// SetText messages.
		go_temp	= (GameObject) Instantiate(pf_buttonResult, new Vector3(0,0,0),Quaternion.identity);
		go_temp.SendMessage("SetRect", new Rect(250, 100, 512, 75));
		go_temp.SendMessage("SetText", s_word);
	}
	

	public IEnumerator BuildTrainingBlocks(string as_type) {
		// Ten blocks at every level, indexed by i_level - 1, so the level must be 1 to 5.
		int[] 		i_blockNumber 	= { 10, 10, 10, 10, 10 };
		string[] 	s_keyName;
		s_keyName 					= new string[] { "A", "B", "C", "D", "E" };
		GameObject	go_block;
		animTick	o_animTick;
		int			i_block;
		int			i_idx;
		int			i_count;
		int			i_minDistance	= 0;
		int			i_maxDistance	= 0;
		int			i_keyIdx		= -1;
		float		f_position		= 0;
		int[]		i_pattern;
		i_count 					= 3;
		// Every block starts as the current level's variant; the loop below drops three distinct
		// random blocks to the level below (level 1 stays 1), so level 3 gives seven level-3 and
		// three level-2 blocks.
		i_pattern 					= new int[i_blockNumber[i_level - 1]];
		// Drops the two-digit suffix: TrainingA03 becomes TrainingA, and prefab names are that +
		// "0" + variant level + key letter, e.g. TrainingA02C.
		string 		s_profileTraining = profile.currentTraining.Substring(0,profile.currentTraining.Length - 2);
		for (int i_bl = 0; i_bl < i_pattern.Length; i_bl++) i_pattern[i_bl] = i_level;

		while (i_count > 0) {
			i_block 							= Random.Range(0, i_blockNumber[i_level - 1]);
			if (i_pattern[i_block] == i_level) {
				i_count--;
				i_pattern[i_block]				= (i_level != 1)? i_level - 1 : 1;
			}
		}
		switch (as_type){
			case "TrainingA01":
				i_minDistance 	= i_trainingA01MinDistance;
				i_maxDistance 	= i_trainingA01MaxDistance;
				break;
			case "TrainingA02":
				i_minDistance 	= i_trainingA02MinDistance;
				i_maxDistance 	= i_trainingA02MaxDistance;
				break;
			case "TrainingA03":
				i_minDistance 	= i_trainingA03MinDistance;
				i_maxDistance 	= i_trainingA03MaxDistance;
				break;
			case "TrainingA04":
				i_minDistance 	= i_trainingA04MinDistance;
				i_maxDistance 	= i_trainingA04MaxDistance;
				break;
			case "TrainingA05":
				i_minDistance 	= i_trainingA05MinDistance;
				i_maxDistance 	= i_trainingA05MaxDistance;
				break;
			case "TrainingB01":
				i_minDistance 	= i_trainingB01MinDistance;
				i_maxDistance 	= i_trainingB01MaxDistance;
				break;
			case "TrainingB02":
				i_minDistance 	= i_trainingB02MinDistance;
				i_maxDistance 	= i_trainingB02MaxDistance;
				break;
			case "TrainingB03":
				i_minDistance 	= i_trainingB03MinDistance;
				i_maxDistance 	= i_trainingB03MaxDistance;
				break;
			case "TrainingB04":
				i_minDistance 	= i_trainingB04MinDistance;
				i_maxDistance 	= i_trainingB04MaxDistance;
				break;
			case "TrainingB05":
				i_minDistance 	= i_trainingB05MinDistance;
				i_maxDistance 	= i_trainingB05MaxDistance;
				break;
		}
		// Both start at -1 so the first key letter is drawn freely; later blocks redraw until the
		// letter differs from the previous block's.
		i_keyIdx = i_idx	=	-1;
		while (i_keyIdx == i_idx) i_keyIdx = Random.Range(0, 5);
		i_idx				=  i_keyIdx;
		// The first block sits one random gap beyond z = 0.
		int i_distance 			= Random.Range(i_minDistance, i_maxDistance);
		int i_z					= (int) (f_position + i_distance);
			go_block = (GameObject) Instantiate(Resources.Load("Training/" + s_profileTraining + "0" + i_pattern[0] + s_keyName[i_keyIdx]), new Vector3(0, 0,i_z), Quaternion.identity);
			// f_position moves to the z of the AnimTick child flagged b_last, so the next block is
			// spaced from this block's last tick, not its origin.
			foreach (Transform tr_animTick in go_block.transform)
			if (tr_animTick.name == "AnimTick") {
				o_animTick = (animTick) tr_animTick.GetComponent(typeof(animTick));
				if (o_animTick.b_last == true) { f_position = tr_animTick.position.z; }
			}
		go_block.transform.parent = transform;
		// Blocks 1 to 9 use the same placement as the first block.
		for (i_block = 1; i_block < i_blockNumber[i_level - 1]; i_block++) {
			while (i_keyIdx == i_idx) i_keyIdx = Random.Range(0, 5);
			i_idx				=  i_keyIdx;
			i_distance 			= Random.Range(i_minDistance, i_maxDistance);
			i_z					= (int)(f_position + i_distance);
			go_block = (GameObject) Instantiate(Resources.Load("Training/" + s_profileTraining + "0" + i_pattern[i_block] + s_keyName[i_keyIdx]), new Vector3(0, 0, i_z), Quaternion.identity);
			foreach (Transform tr_animTick in go_block.transform)
			if (tr_animTick.name == "AnimTick") {
				o_animTick				= (animTick) tr_animTick.GetComponent(typeof(animTick));
				if (o_animTick.b_last == true) { f_position = tr_animTick.position.z; }
			}
				go_block.transform.parent = transform;
		}
		// Counts iconTick components under the blocks parented here so far; it is added, so keys
		// already reported through IncKeyNumber are kept.
		i_keyNumber += gameObject.GetComponentsInChildren(typeof(iconTick)).Length;
		i_block = Random.Range(0, 2);
		i_distance 				= Random.Range(i_minDistance, i_maxDistance);
		i_z						= (int)(f_position + i_distance);
		// The end marker is TrainingEndA or TrainingEndB, set in local space after parenting, one
		// more random gap beyond the last tick.
		go_block				= (GameObject) Instantiate(Resources.Load("Training/TrainingEnd" + s_keyName[i_block]));
		go_block.transform.parent 		= transform;
		go_block.transform.localPosition 		= new Vector3(0, 0, i_z);
		go_block.transform.localRotation 		= Quaternion.identity;
		// Assigned, not added, so it replaces any earlier IncComboNumber count; each block counts
		// as one combo.
		i_comboNumber					= i_blockNumber[i_level - 1];
		yield return new WaitForSeconds(5);
		switch(as_type){
			case "TrainingA01": ApplyAnimation(s_trainingA01Anim); break;
			case "TrainingA02": ApplyAnimation(s_trainingA02Anim); break;
			case "TrainingA03": ApplyAnimation(s_trainingA03Anim); break;
			case "TrainingA04": ApplyAnimation(s_trainingA04Anim); break;
			case "TrainingA05": ApplyAnimation(s_trainingA05Anim); break;
			case "TrainingB01": ApplyAnimation(s_trainingB01Anim); break;
			case "TrainingB02": ApplyAnimation(s_trainingB02Anim); break;
			case "TrainingB03": ApplyAnimation(s_trainingB03Anim); break;
			case "TrainingB04": ApplyAnimation(s_trainingB04Anim); break;
			case "TrainingB05": ApplyAnimation(s_trainingB05Anim); break;
		}
	}
	
	/// <summary>
	/// C and D build no blocks, so i_keyNumber and i_comboNumber grow only through IncKeyNumber and
	/// IncComboNumber.
	/// </summary>
	public IEnumerator BuildTrainingC(string as_type){
		yield return new WaitForSeconds(5);
		switch(as_type){
			case "TrainingC01": ApplyAnimation(s_trainingC01Anim); break;
			case "TrainingC02": ApplyAnimation(s_trainingC02Anim); break;
			case "TrainingC03": ApplyAnimation(s_trainingC03Anim); break;
			case "TrainingC04": ApplyAnimation(s_trainingC04Anim); break;
			case "TrainingC05": ApplyAnimation(s_trainingC05Anim); break;
		}
		go_rhythm.active = true;
	}
	
	public IEnumerator BuildTrainingD(string as_type){
		yield return new WaitForSeconds(5);
		switch(as_type){
			case "TrainingD01": ApplyAnimation(s_trainingD01Anim); break;
			case "TrainingD02": ApplyAnimation(s_trainingD02Anim); break;
			case "TrainingD03": ApplyAnimation(s_trainingD03Anim); break;
			case "TrainingD04": ApplyAnimation(s_trainingD04Anim); break;
			case "TrainingD05": ApplyAnimation(s_trainingD05Anim); break;
		}
		go_rhythm.active = true;
	}

	public void ApplyAnimation(string[] as_anims) {
		string[] s_element;
		float f_time = 0;
		s_anims = as_anims;
		// Cancels every pending Invoke on this component, including PlayNextAnim calls from an
		// earlier sequence, before scheduling new ones.
		CancelInvoke();
		for ( int i_anim = 0; i_anim < as_anims.Length; i_anim ++) {
			// Each clip is scheduled at the previous clip's end minus that clip's fade: clips of 2
			// s and 3 s, then a third, each with a 0.5 s fade, start at 0, 1.5 and 4.0 s.
			Invoke("PlayNextAnim", f_time);
			s_element		= as_anims[i_anim].Split(","[0]);
			f_time			+= properties.g_horse.animation[s_element[0]].length - ConvertFloat(s_element[2]);
		}
	}
	
	public void PlayNextAnim() {
		// Each call consumes exactly one entry, so the queue order matches the Invoke schedule.
		string s_current 		= (string) s_anims.Shift();
		string[] s_element		= s_current.Split(","[0]);
		// The last entry loops so the horse keeps moving after the sequence; earlier entries play
		// once.
		if (s_anims.length == 0) properties.g_horse.animation[s_element[0]].wrapMode	= WrapMode.Loop;
		if (s_anims.length >  0) properties.g_horse.animation[s_element[0]].wrapMode	= WrapMode.Once;
		properties.g_horse.animation[s_element[0]].layer								= 1;
		properties.g_horse.animation.CrossFade(s_element[0], ConvertFloat(s_element[2]));
		// The entry's second field sets the shared static pull.f_speed.
		pull.f_speed	= ConvertFloat(s_element[1]);
	}

	public float ConvertFloat(string as_string) {
		string[] s_values		= new string[2] {"",""}; 
		int		i_power			= 0;
		float	f_temp;
		// Integer and fractional parts are parsed separately and recombined: "1.25" gives 1 +
		// 25/10^2 = 1.25, and "3" gives 3.
		s_values				= as_string.Split("."[0]);
		if (s_values.Length == 1) f_temp = UnityBuiltins.parseFloat(s_values[0]);
		else {
			f_temp				= UnityBuiltins.parseFloat(s_values[0]);
			i_power				= s_values[1].Length;
			f_temp				+= UnityBuiltins.parseFloat(s_values[1]) / Mathf.Pow(10,i_power);
		}
		return f_temp;
	}


	public IEnumerator EndTraining() {
		b_escapeEnabled	= false;
		f_bonusAlpha = 0;
		i_bonusFadeDirection = 1;
		b_finish = true;
		yield return new WaitForSeconds(1.5f);
		i_bonusFadeDirection = -1;
		yield return new WaitForSeconds(1.5f);
		b_finish = false;
		// Seven slots fold into five counters; the good and perfect sums are what Update turns
		// into f_result.
		i_boo	= i_keyPressed[6];
		i_early	= i_keyPressed[0];
		i_late	= i_keyPressed[5];
		i_good	= i_keyPressed[1] + i_keyPressed[4];
		i_perfect = i_keyPressed[2] + i_keyPressed[3];
		b_showTrainingResult = true;
		yield return new WaitForSeconds(1.5f);
		// Counting starts 1.5 s after the window appears.
		b_countResult = true;
		mouseCursor.ShowCursor(true);
	}
	
	public IEnumerator EndTraining2(float af_result) {
		float f_productionMultiplier;
		Array s_trainingResult = new Array();
		float f_counter = 0;

		// Fields 15 to 19 of the training record are scaled by the final score and truncated to
		// ints: 40 at score 1.35 becomes 54.
		f_productionMultiplier 	= UnityBuiltins.parseFloat(s_training[15]) * af_result;
		s_training[15] 			= string.Empty + UnityBuiltins.parseInt(f_productionMultiplier);
		f_productionMultiplier 	= UnityBuiltins.parseFloat(s_training[16]) * af_result;
		s_training[16]			= string.Empty + UnityBuiltins.parseInt(f_productionMultiplier);
		f_productionMultiplier 	= UnityBuiltins.parseFloat(s_training[17]) * af_result;
		s_training[17]			= string.Empty + UnityBuiltins.parseInt(f_productionMultiplier);
		f_productionMultiplier 	= UnityBuiltins.parseFloat(s_training[18]) * af_result;
		s_training[18]			= string.Empty + UnityBuiltins.parseInt(f_productionMultiplier);
		f_productionMultiplier 	= UnityBuiltins.parseFloat(s_training[19]) * af_result;
		s_training[19]			= string.Empty + UnityBuiltins.parseInt(f_productionMultiplier);
		
		// b_ready is false while the horse record is rebuilt and written back, then set true
		// again.
		profile.b_ready				= false;
		s_trainingResult = properties.ApplyHorseProperties(properties.boxIdx, s_training);
		// TempItem entries are removed from field 7 and field 4 is set to Stable before the fields
		// are joined with commas into the box's record.
		s_trainingResult[7] = properties.RemoveTempItems((string) s_trainingResult[7], "TempItem");
		s_trainingResult[4] = "Stable";
		profile.horsesProperties[properties.boxIdx] = s_trainingResult.join(",");

		profile.b_ready 			= true;

		// Waits in 0.1 s steps for OK, at most 40 steps (about 4 s), before loading Corral.
		while (b_counterWait && f_counter < 4) {
			yield return new WaitForSeconds(0.1f);
			f_counter += 0.1f;
		}
		go_levelLoader.SendMessage("LoadLevelName", "Corral");
		mouseCursor.ShowCursor(true);
	}
	
	public void WriteBlockName(object as_blockName){
		s_blockName = (string) as_blockName;
	}
	
	public void IncSuccessCombo() {
		i_successCombos++;
	}

	public void IncSuccessKey(int ai_idx) {
		// ai_idx must be 0 to 6; see i_keyPressed for the slot meanings.
		i_keyPressed[ai_idx]++;
	}
	
	public void IncKeyNumber() {
		i_keyNumber++;
	}
	
	public void IncComboNumber() {
		i_comboNumber++;
	}
	
	public void BonusCount(string as_keyResult) {
		ShowKeyResult(as_keyResult);
		// Only consecutive Perfects extend the run: Perfect, Perfect, Perfect gives 1, 2, 3, and
		// any other result, or a first Perfect after another result, resets it to 1.
		if (s_lastResult == as_keyResult && as_keyResult == "Perfect") i_bonusCounter++;
		else {
			i_bonusCounter = 1;
			s_lastResult = as_keyResult;
		}
	}
	
	public void SetAnswer(bool ab_answer){
		Array s_horseProperties = new Array();
		// True abandons the session: the horse goes back to Stable without any training result
		// applied, and Corral is loaded.
		if (ab_answer == true) {
			s_horseProperties				= profile.horsesProperties[properties.boxIdx].Split(","[0]);
			s_horseProperties[4]			= "Stable";
			profile.horsesProperties[properties.boxIdx] = s_horseProperties.join(",");
			profile.b_ready					= true;
			go_levelLoader.SendMessage("LoadLevelName", "Corral");
			// Pending invokes are cancelled and a single Idle2 entry is played; as the only entry
			// it loops, with speed 0 and a 0.5 s fade.
			CancelInvoke();
			s_anims.Clear();
			s_anims.Add("Idle2,0,0.5");
			PlayNextAnim();
			Time.timeScale					= 1;
		}
		else {
			// False resumes: escape is re-armed, time runs again and the cursor is hidden.
			b_escapeEnabled					= true;
			profile.b_ready					= true;
			Time.timeScale					= 1;
			mouseCursor.ShowCursor(false);
		}
	}
}
