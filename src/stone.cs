/*
 * Looks up and keeps the Tutorial object when the stone starts.
 */
using System;
using UnityEngine;

[Serializable]
public class stone : MonoBehaviour
{
	GameObject go_tutorial;
	
	public void Start (){
		go_tutorial = GameObject.Find("Tutorial");
	}
}
