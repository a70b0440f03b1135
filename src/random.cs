/*
 * An empty Unity component whose Main method does nothing.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class random : MonoBehaviour
{
	public random() {}

	public virtual void Main()
	{
	}
}
