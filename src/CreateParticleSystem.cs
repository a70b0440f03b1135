/*
 * Each left click raycasts from the camera through the cursor and spawns the prefab where it hits,
 * its up axis along the surface normal.
 */
using UnityEngine;

[System.Serializable]
public class CreateParticleSystem : MonoBehaviour
{
public GameObject particleSystem;

public void  Update (){
	if (Input.GetMouseButtonDown(0)){
		Ray ray = camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit)){
			Quaternion currentrotation =  Quaternion.FromToRotation(Vector3.up, hit.normal);
			Instantiate(particleSystem, hit.point, currentrotation);
		}
	}
}

public void  Main (){
}

}
