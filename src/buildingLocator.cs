/*
 * Marks this object's position in the scene view with an icon.
 */
using UnityEngine;

[System.Serializable]
public class buildingLocator : MonoBehaviour
{
	
	public void OnDrawGizmos()
	{
		Gizmos.DrawIcon(this.transform.position,"Light Gizmo.tiff");
	}
}
