/*
 * Marks this object's position in the editor with an icon gizmo.
 */
using System;
using UnityEngine;

[Serializable]
public class bonusLocator : MonoBehaviour
{
	public virtual void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "Light Gizmo.tiff");
	}

	public virtual void Main()
	{
	}
}
