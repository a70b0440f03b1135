/*
 * Collects post fields, either from an on-screen form or from the caller, and hands them as a
 * Hashtable to a PostToFacebook handler on the same GameObject through SendMessage. PostCallback
 * is attached to the table so the result comes back to this component. That result is stored and
 * shown under the form while b_gui is on. Start records the owning GameObject in a static field
 * shared by all instances.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FacebookClient : MonoBehaviour
{
/// <summary>
/// Set in Start, so it holds whichever instance started last.
/// </summary>
public static GameObject go_facebook;

public string s_link;
public string s_name;
public string s_caption;
public string s_description;
public string s_picture;
public string s_message;
public bool b_gui;

/// <summary>
/// Text shown below the form, set only by PostCallback.
/// </summary>
private string s_resultMessage;

public FacebookClient (){
	s_link = string.Empty;
	s_name = string.Empty;
	s_caption = string.Empty;
	s_description = string.Empty;
	s_picture = string.Empty;
	s_message = string.Empty;
	s_resultMessage = string.Empty;
}

public void Start (){
         go_facebook = this.gameObject;
}

public void OnGUI (){
	if (b_gui){
		// Labels sit in a 100-pixel column ending at Screen.width / 2 - 100, where the 300-pixel
		// field column begins, so each label lines up beside its field.
		GUILayout.BeginArea(new Rect(Screen.width / 2 - 200, Screen.height / 2 - 100, 100, 400));

		GUILayout.BeginVertical();
		GUILayout.Label("Name");
		GUILayout.Label("Caption");
		GUILayout.Label("Link");
		GUILayout.Label("Description");
		GUILayout.Label("Picture");
		GUILayout.Label("Message");
		GUILayout.EndVertical();

		GUILayout.EndArea();

		GUILayout.BeginArea(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 100, 300, 400));

		GUILayout.BeginVertical();

		s_name = GUILayout.TextField(s_name);
		s_caption = GUILayout.TextField(s_caption);
		s_link = GUILayout.TextField(s_link);
		s_description = GUILayout.TextField(s_description);
		s_picture = GUILayout.TextField(s_picture);
		s_message = GUILayout.TextArea(s_message);
		if (GUILayout.Button("Create post")){
			Hashtable hash;
			hash = new Hashtable();
			// Only fields that aren't empty go into the table, so blank inputs are left out of the
			// request entirely.
			if (string.Compare(s_link, string.Empty) != 0) hash["link"] = s_link;
			if (string.Compare(s_name, string.Empty) != 0) hash["name"] = s_name;
			if (string.Compare(s_caption, string.Empty) != 0) hash["caption"] = s_caption;
			if (string.Compare(s_description, string.Empty) != 0) hash["description"] = s_description;
			if (string.Compare(s_picture, string.Empty) != 0) hash["picture"] = s_picture;
			if (string.Compare(s_message, string.Empty) != 0) hash["message"] = s_message;
			hash["callback"] = new System.Action<string>(PostCallback);
			SendMessage("PostToFacebook", hash);
		}

		GUILayout.EndVertical();

		GUILayout.EndArea();

		GUI.Label(new Rect(10, 160, 400, 20), s_resultMessage);
	}
}

public void PostCallback (string as_result){
	// Any result not starting with ERROR is the post URL, so a generic success text replaces it on
	// screen.
	if (as_result.StartsWith("ERROR")) s_resultMessage = as_result; else s_resultMessage = "Request sent successfully (browser should open)";
	Debug.Log("Facebook plugin: " + as_result);
}

public void PostMessage (Hashtable ah_data){

	Hashtable hash;
	hash = new Hashtable();
	if (string.Compare(s_link, string.Empty) != 0) hash["link"] = s_link;
	if (string.Compare(s_name, string.Empty) != 0) hash["name"] = s_name;
	if (string.Compare(s_picture, string.Empty) != 0) hash["picture"] = s_picture;
	// Caption, description and message are copied from ah_data where it holds them, while link,
	// name and picture come from this component's own fields.
	if (ah_data["caption"] != null) hash["caption"] = ah_data["caption"];
	if (ah_data["description"] != null) hash["description"] = ah_data["description"];
	if (ah_data["message"] != null) hash["message"] = ah_data["message"];
	hash["callback"] = new System.Action<string>(PostCallback);
	SendMessage("PostToFacebook", hash);
}

public void  Main (){
}
}
