/*
 * Plays the intro story: Start hides the cursor and shows each t_mainTitle texture for four
 * seconds, with captions from the keys "Story01", "Story02" and so on. After the last slide it
 * restores the cursor, turns on a child named "CharacterMenu" and turns itself off. OnGUI draws
 * the current slide under a window frame with its caption. Escape turns off all children and this
 * object and shows the cursor, which skips the character menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class mainTitle : MonoBehaviour {
	
	private Texture t_title;
	
	public Texture t_background;
	public Texture t_window;
	public Texture[] t_mainTitle;
	
	public GUISkin skin;
	
	private string s_story;
		
	public IEnumerator Start()
	{
		var i_count = 1;
		string s_temp;
		mouseCursor.ShowCursor(false);
		
		for (var i = 0; i < t_mainTitle.Length; i++)
		{
			t_title = t_mainTitle[i];
			
			s_temp = "0" + i_count;
			// Zero-pads the count: 3 gives "03", and 10 gives "010", then "10".
			s_temp = s_temp.Substring(s_temp.Length - 2, 2);
			s_story = dictionary.GetWord("Story" + s_temp, profile.language, 3);
			
			i_count++;
			yield return new WaitForSeconds(4);
		}
		mouseCursor.ShowCursor(true);				
		
		foreach (Transform childTransform in transform) 
			if (childTransform.gameObject.name == "CharacterMenu")
			{
			gameObject.active = false; // de-activate all submenus
			childTransform.gameObject.active = true;
			}
		
		gameObject.active = false;
	}
	
	public void OnGUI()
	{
		GUI.skin = skin;
		 
		Graphics.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), t_background);
		
		
		GUI.BeginGroup(new Rect(Screen.width/2 - 440, Screen.height/2 - 350, 880, 740));
		Graphics.DrawTexture(new Rect(50, 140, 780, 522), t_title);
		Graphics.DrawTexture(new Rect(0, 0, 880, 700), t_window);
		GUI.Label(new Rect(70, 630, 740, 100), s_story, "labelSmall");

		GUI.EndGroup();
	}
	
	public void Update()
	{
		if (Input.GetKeyDown("escape"))
		{			
			foreach (Transform childTransform in transform)
				childTransform.gameObject.active = false; // de-activate all submenus
			
			gameObject.active = false;
			mouseCursor.ShowCursor(true);
		}
	}
		
}
