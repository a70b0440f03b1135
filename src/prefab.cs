/*
 * Places copies of the go_prefabs entries as children at this object's local origin with no
 * rotation, and removes them again. They appear at Start when b_showOnPlay is set, when b_show
 * flips in the editor, or through InitPrefab.
 */
using UnityEngine;

[System.Serializable]
public class prefab : MonoBehaviour {


	public e_prefabID s_prefabID;
	public GameObject[] go_prefabs = new GameObject[1];

	public bool b_show = false;
	public bool b_showOnPlay = true;

	private bool b_sown = false;

	private UnityScript.Lang.Array go_instantiatedPrefabs = new UnityScript.Lang.Array();
	private bool b_shownPrefabs = false;


	public void Start () {
		
		if (b_showOnPlay == true)ShowPrefab ();
	}
	
	
	public void OnDrawGizmos(){
		
		// b_sown remembers the last b_show handled, so each flip acts once rather than on every
		// gizmo pass.
		if (b_show == true && b_sown == false){
			b_sown = true;
			ShowPrefab();
		}
		
		if (b_show == false && b_sown == true){
			b_sown = false;
			HidePrefab();
		}
		
	}

	
	public void	ShowPrefab(){
		
		int ii = 0;
		
		// Guards against duplicating copies on a second call.
		if (b_shownPrefabs == false){
			
			b_shownPrefabs = true;
			
			for (int i = 0; i < go_prefabs.Length; i++){


				go_instantiatedPrefabs.Add(Instantiate(go_prefabs[i]));	
							
				((GameObject)go_instantiatedPrefabs[ii]).transform.parent = transform;
				((GameObject)go_instantiatedPrefabs[ii]).transform.localPosition = new Vector3(0f,0f,0f);
				((GameObject)go_instantiatedPrefabs[ii]).transform.localRotation = Quaternion.identity;
	
				ii++;

			}
			
		}
		
	}
	
	public void	HidePrefab(){
		
		if (b_shownPrefabs == true){

			b_shownPrefabs = false;
										
			foreach (Object o_prefab in go_instantiatedPrefabs){	
				
				DestroyImmediate(o_prefab);
			}

			go_instantiatedPrefabs.Clear();

		}

	}
	
	
	public void InitPrefab(string as_id){
	
		// Shows on an id matching the enum name, or for any id when s_prefabID is A.
		if (as_id == s_prefabID.ToString() || s_prefabID.ToString() == "A")ShowPrefab();
	
	}
	
	
	
}
