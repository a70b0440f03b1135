/*
 * At start, places one tree prefab under each direct child named TreeDummy, resetting its local
 * position, rotation and scale so it sits exactly on the marker.
 */
using UnityEngine;

[System.Serializable]

public class treePlaceing : MonoBehaviour
{

	public GameObject go_treePrefab;

	public void Start ()
	{
		GameObject go_tmp = null;
	
		foreach(Transform child in transform)
		{
			if(child.name == "TreeDummy")
			{
			go_tmp = (GameObject)Instantiate (go_treePrefab);
			go_tmp.transform.parent = child;

			go_tmp.transform.localPosition = new Vector3(0,0,0);
			go_tmp.transform.localRotation = Quaternion.identity;
			go_tmp.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}




	}

}
