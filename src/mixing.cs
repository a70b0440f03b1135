/*
 * Runs an arrow-timing minigame. StartArrows spawns a set number of direction arrows under this
 * object, and each arrow reports its hit quality back through Result, which counts it and shows a
 * popup. When spawning ends, the coroutine raises b_showResult so OnGUI draws the summary window.
 * It then raises b_countResult so Update drains the counters one at a time into f_result and picks
 * a letter seal. Pressing OK in the window sends b_successMixing to go_manufacturer through
 * ArrowsEnd.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Type = System.Type;
using Array = System.Array;
using Math = System.Math;
using Mathf = UnityEngine.Mathf;


[System.Serializable]
public class mixing : MonoBehaviour
{

	public GameObject go_leftArrow;	
	public GameObject go_rightArrow;	
	public GameObject go_upArrow;
	public GameObject go_downArrow;	

	public GameObject go_arrowStartLocator;	
	public GameObject go_arrowFireStartLocator;	
	public GameObject go_arrowFireEndLocator;
	
	/// <summary>
	/// Indexed by combination level minus one, so level 1 reads element 0; f_arrowSpeed uses the
	/// same indexing, and both need an entry for every level passed to StartArrows.
	/// </summary>
	public int[] i_arrowNumber;
	public float[] f_arrowSpeed;
	
	public GameObject go_manufacturer;
	public GameObject pf_buttonResult;
	public float f_arrowScale;
	
	public Texture t_early;
	public Texture t_good;
	public Texture t_perfect;
	public Texture t_late;	
	public Texture t_boo;
	
	public Texture t_windowIcon;
	public Texture t_horizontalBar;
	public Texture t_getRady;

	public GUISkin skin;

	private float f_speed;
	
	private int i_early = 0;
	private int i_good = 0;
	private int i_perfect = 0;
	private int i_late = 0;
	private int i_wrong = 0;
	private int i_boo = 0;
	
	private bool b_showResult = false;
	
	private string s_windowLabel;
	private Texture t_character;
	private Texture t_seal;
	
	private string s_getready;
	private string s_boo;
	private string s_early;
	private string s_late;
	private string s_good;
	private string s_perfect;
	
	/// <summary>
	/// Score fraction built in Update: each Good adds 0.8/N and each Perfect adds 1/N, where N is
	/// the level's arrow count, so all Perfect gives about 1.0.
	/// </summary>
	private float f_result = 0;
	
	private int i_combinationLevel;
	
	private float f_interval;
	
	private bool b_countResult = false;
	
	/// <summary>
	/// While true, Update resets the interval after each step, so counters drop once per 0.2 s; OK
	/// clears it, after which any counts left drain one per frame.
	/// </summary>
	private bool b_counterWait = true;
	
	private bool b_successMixing = false;
	
    public void  Start (){
        // Labels are fetched once here; OnGUI and ShowMessage only read these cached strings.
        s_windowLabel = dictionary.GetWord("M_MixingResult",profile.language,2);
        s_getready = dictionary.GetWord("M_GetReady",profile.language,2);
        s_boo = dictionary.GetWord("M_Boo",profile.language,2);
        s_early = dictionary.GetWord("M_Early",profile.language,2);
        s_late = dictionary.GetWord("M_Late",profile.language,2);
        s_good = dictionary.GetWord("M_Good",profile.language,2);
        s_perfect = dictionary.GetWord("M_Perfect",profile.language,2);
		// The character portrait is loaded only in hi-res mode, matching OnGUI, which draws the
		// window only when profile.b_hiRes is set.
		if(profile.b_hiRes)
		{
			if(profile.s_character == "Girl") 
				t_character = (Texture) Resources.Load("GUI/Kamilla-window");
			else
				t_character = (Texture) Resources.Load("GUI/Milan-window");	
		}
	}
	
	public IEnumerator  StartArrows ( int ai_combinationLevel  ){
		
		// Resets per-round result state; the Boo, Early, Late, Good and Perfect counters are not
		// reset here because Update counts each of them down to zero before the seal is set.
		f_result = 0;
		b_successMixing = false; b_counterWait = true; t_seal = null;
		int i_rnd = 0;
		int i_lastRnd = 0;
		i_combinationLevel = ai_combinationLevel;
		f_speed = f_arrowSpeed[ai_combinationLevel-1];
		int i = 1;
		GameObject go_arrow = null;
		GameObject go_arrowPrefab = null;
		GameObject go_getReady = (GameObject) Instantiate(pf_buttonResult,new Vector3(0,0,0),Quaternion.identity);
		go_getReady.SendMessage("SetRect",new Rect((Screen.width - 512) / 2,(Screen.height - 256) / 2,512,256));
		go_getReady.SendMessage("SetText",s_getready);
		yield return new WaitForSeconds(2);
		
		// i_rnd and i_lastRnd both start at 0, so the inner loop below draws at least once for the
		// first arrow.
		while(i <= i_arrowNumber[ai_combinationLevel-1])
		{
			// Integer Random.Range excludes the upper bound, giving 1 to 4; redrawing until the
			// value differs from the last one means two consecutive arrows never point the same
			// way.
			while(i_rnd == i_lastRnd)
				i_rnd = Random.Range(1,5);
			
			i_lastRnd = i_rnd;
			if(i_rnd == 1)
				go_arrowPrefab = go_leftArrow;
			else if(i_rnd == 2)
				go_arrowPrefab = go_rightArrow;
			else if(i_rnd == 3)
				go_arrowPrefab = go_upArrow;
			else if(i_rnd == 4)
				go_arrowPrefab = go_downArrow;
			
			go_arrow = (GameObject) Instantiate(go_arrowPrefab);
			go_arrow.transform.parent = transform;
			go_arrow.transform.position = go_arrowStartLocator.transform.position;
			go_arrow.transform.rotation = go_arrowStartLocator.transform.rotation;
			go_arrow.transform.localScale = new Vector3(f_arrowScale,f_arrowScale,f_arrowScale);
			// SetStartActivator has to arrive before SetEndActivator, because the arrow computes
			// its active span from the start locator when the end one is set; StartArrow then sets
			// it moving.
			go_arrow.SendMessage("SetStartActivator",go_arrowFireStartLocator);
			go_arrow.SendMessage("SetEndActivator",go_arrowFireEndLocator);
			go_arrow.SendMessage("StartArrow",f_speed);
			
			// Spawn gap of 2/f_speed seconds; with the arrow moving f_speed units per second this
			// spaces arrows 2 units apart, e.g. speed 4 gives 0.5 s between spawns.
			yield return new WaitForSeconds(( 1 / f_speed ) * 2 );
		
			i++;			
		}
		// The two pauses let the last arrow finish, then show the window with full counts before
		// Update starts counting them down.
		yield return new WaitForSeconds(2);
		b_showResult = true;
		yield return new WaitForSeconds(2);
		b_countResult = true;
	}
	
	/// <summary>
	/// Called by each arrow through SendMessage; a string outside the six known results still
	/// spawns a popup but changes no counter.
	/// </summary>
	public void  Result ( string as_result  ){
		ShowMessage(as_result);
		if(as_result == "Early")
			i_early ++;
		else if(as_result == "Good")
			i_good ++;
		else if(as_result == "Perfect") 
			i_perfect ++;	
		else if(as_result == "Late")
			i_late ++;	
		else if(as_result == "Wrong")
			i_wrong ++;
		else if(as_result == "Miss") 
			i_boo ++;	
	}
	
	public void  ShowMessage ( string as_text  ){
		GameObject go_msg = null;
		Texture t_sprite = null;
		string s_txt = null;
		if(as_text=="Early"){
			t_sprite = t_early;
			s_txt = s_early;
		}else if(as_text=="Good"){
			t_sprite = t_good;
			s_txt = s_good;
		}else if(as_text=="Perfect"){
			t_sprite = t_perfect;
			s_txt = s_perfect;
		}else if(as_text=="Late"){
			t_sprite = t_late;
			s_txt = s_late;
		}else if(as_text=="Wrong"){
			t_sprite = t_boo;
			s_txt = s_boo;
		}else if(as_text=="Miss"){
			t_sprite = t_boo;
			s_txt = s_boo;
		}

		// Every result popup uses the same fixed rect, unlike the centred get-ready popup.
		go_msg = (GameObject) Instantiate(pf_buttonResult,new Vector3(0,0,0),Quaternion.identity);
		go_msg.SendMessage("SetRect",new Rect(100,100,512,256));
		go_msg.SendMessage("SetText",s_txt);
	}
	
	public void  OnGUI (){
		GUI.skin = skin;
		if(b_showResult && profile.b_hiRes)
		{
			GUI.BeginGroup(new Rect( ( Screen.width / 2 ) - 320 , 60 , 640, 610));
				GUI.Box(new Rect(0,180,640,430),string.Empty,"boxGreenNoAlpha");
				GUI.Label(new Rect(255,155,340,70),s_windowLabel,"labelUpgrade40YellowCenterFrame");
				Graphics.DrawTexture(new Rect(360,215,256,256), t_windowIcon);
				if(t_seal != null)
					Graphics.DrawTexture(new Rect(450,365,128,128), t_seal);
				
				Graphics.DrawTexture(new Rect(0,0,256,256), t_character);
				// The label column and the count column list Boo, Early, Late, Good and Perfect in
				// the same order, so each count lines up with its label; the Wrong count is not
				// shown.
				GUI.Label(new Rect(77,246,400,250),s_boo + "\n" + s_early + "\n" + s_late + "\n" + s_good + "\n" + s_perfect,"labelUpgrade40Yellow");
				GUI.Label(new Rect(235,246,100,250),string.Empty + i_boo + "\n" + i_early + "\n" + i_late + "\n" + i_good + "\n" + i_perfect,"labelUpgrade40RedRight");
				
				Graphics.DrawTexture(new Rect(45,505,550,2), t_horizontalBar);
				// The int cast truncates, so 0.999 shows as 99 %.
				GUI.Label(new Rect(95,471,200,150),string.Empty + (int)( f_result * 100 ) + " %",
					"labelUpgrade60YellowCenter");
				// b_successMixing stays false until Update's final step picks a seal of C or
				// better, so pressing OK earlier reports false.
				if(GUI.Button( new Rect( 515 , 520 , 64 , 64 ) , string.Empty , "buttonOK" ) )
				{
					profile.PlayAudioClip("Button",transform.position,profile.f_soundVolume);
					b_showResult = false;
					b_counterWait = false;
					go_manufacturer.SendMessage("ArrowsEnd", b_successMixing, SendMessageOptions.DontRequireReceiver );
				}
			GUI.EndGroup();
		}
	}
	
	public void  Update (){
		
		f_interval += Time.deltaTime;
		
		// One counter unit is consumed per pass, in the order Boo, Early, Late, Good, Perfect;
		// only Good and Perfect raise f_result, so the percentage climbs only after the other
		// counts are drained.
		if(b_countResult && f_interval >= 0.2f)
		{
			if(b_counterWait)
				f_interval = 0;
			
			if(i_boo > 0)
				i_boo --;
			else if(i_early > 0)
				i_early --;
			else if(i_late > 0)
				i_late --;
			else if(i_good > 0)
			{
				i_good --;
				f_result += (0.8f / i_arrowNumber[i_combinationLevel-1]);
			}
			else if(i_perfect > 0)
			{
				i_perfect --;
				f_result += (1f / i_arrowNumber[i_combinationLevel-1]);
			}
			else
			{
				// Grades by how many 0.0833 steps fit in half of f_result: e.g. f_result 0.6 gives
				// f_min 0.3, three steps fit, i is 3 and the seal is C; results from about 0.5 up
				// give i of 3 or more and set b_successMixing.
				int i = 0;
				float f_min = f_result / 2;
				while(f_min >= 0.0833f)
				{
					i++;
					f_min -= 0.0833f;
				}
				switch(i)
				{
					case 0:
						t_seal = (Texture) Resources.Load("GUI/F");
						break;
					case 1:
						t_seal= (Texture) Resources.Load("GUI/E");
						break;
					case 2:
						t_seal = (Texture) Resources.Load("GUI/D");
						break;
					case 3:
						b_successMixing = true;
						t_seal = (Texture) Resources.Load("GUI/C");
						break;
					case 4:
						b_successMixing = true;
						t_seal = (Texture) Resources.Load("GUI/B");
						break;
					case 5:
						b_successMixing = true;
						t_seal = (Texture) Resources.Load("GUI/A");
						break;
					case 6:
						b_successMixing = true;
						t_seal = (Texture) Resources.Load("GUI/A");
						break;	
				}
				// Clearing b_countResult stops the counting, so the seal is chosen once per round.
				b_countResult = false;
			}
		}
	}
}
