/*
 * Runs as a coroutine that asks the gateway for a token and builds the post page address from it.
 * The caller passes a Hashtable of post fields and an optional callback, and every outcome goes to
 * that callback as either a string starting with "ERROR: " or the finished URL. The gateway, post
 * URL and app ID fields must be set before the call, or it stops without sending anything.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Facebook : MonoBehaviour
{
public string s_appID;
public string s_appSecret;

public string s_gatewayURL;
public string s_postURL;

public bool b_autoOpen;

public string s_defaultLocale;

public Facebook (){
	s_defaultLocale = "en_US";
}

public IEnumerator PostToFacebook (Hashtable ah_data){

	System.Action<string> callback = ah_data["callback"] as System.Action<string>;
		if (string.IsNullOrEmpty(s_gatewayURL)){
		if (callback != null) callback("ERROR: Internal error");
		Debug.LogError("Gateway URL for Facebook integration missing!");
		yield break;
	}

	if (string.IsNullOrEmpty(s_postURL)){
		if (callback != null) callback("ERROR: Internal error");
		Debug.LogError("Post URL for Facebook integration missing!");
		yield break;
	}

	if (string.IsNullOrEmpty(s_appID)){
		if (callback != null) callback("ERROR: Internal error");
		Debug.LogError("Application ID missing!");
		yield break;
	}

	WWWForm form = new WWWForm();
	form.AddField("createtoken", "true");
	form.AddField("appID", s_appID);
	form.AddField("appSecret", s_appSecret);
	if (ah_data.Contains("message")) form.AddField("message", (string)ah_data["message"]);
	if (ah_data.Contains("link")) form.AddField("link", (string)ah_data["link"]);
	if (ah_data.Contains("name")) form.AddField("name", (string)ah_data["name"]);
	if (ah_data.Contains("caption")) form.AddField("caption", (string)ah_data["caption"]);
	if (ah_data.Contains("description")) form.AddField("description", (string)ah_data["description"]);
	if (ah_data.Contains("picture")) form.AddField("picture", (string)ah_data["picture"]);
	// Locale is always sent, falling back to the default set in the constructor, for example
	// en_US.
	if (ah_data.Contains("locale")) form.AddField("locale", (string)ah_data["locale"]); else form.AddField ("locale", s_defaultLocale);

	Debug.Log("Sending request");

	WWW www = new WWW(s_gatewayURL, form);
	yield return www;

	Debug.Log("Response arrived");

	if (!string.IsNullOrEmpty(www.error)){
		if (callback != null) callback("ERROR: " + www.error);
		yield break;
	}

	// A good reply starts with "success" and is split on spaces, and its second word is the token,
	// so "success abc" yields "?token=abc".
	if (!www.data.StartsWith("success")){
		if (callback != null) callback("ERROR: " + www.data);
		yield break;
	}

	string[] response = www.data.Split(" "[0]);

	string url = s_postURL;
	url += "?token=" + response[1];

	if (callback != null) callback(url);

	// Opening the browser is optional, because the callback has already received the URL either
	// way.
	if (b_autoOpen) Application.OpenURL(url);
}
public void  Main (){
}
}
