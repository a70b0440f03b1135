/*
 * A step of the rhythm training's track (rhythm.go_upArrow … go_nullArrow), carried by rhythm toward NowObject.
 * While NowObject is within its length, its own arrow key is graded by how far it has come (Early, Good, Perfect,
 * Good, Late) and another arrow key is Wrong; passed unpressed it is a Miss. The result goes to rhythm (the parent)
 * as KeyResult {result, comboId}. The null arrow (no s_key) is a gap and reports nothing.
 */
using UnityEngine;

[System.Serializable]
public class rhythmArrow : MonoBehaviour
{
	public string s_key;
	private string s_comboId;
	private float f_length = 1;
	private Transform tr_pull;
	private float[] f_percents = new float[]{0.2f,0.4f,0.6f,0.8f,1.0f};
	private string[] s_results = new string[]{"Early","Good","Perfect","Good","Late"};
	private string[] s_keys = new string[]{"up","down","left","right"};

	public void Start () {
		tr_pull = GameObject.Find("NowObject").transform;
	}

	public void Update () {
		if (s_key == null || s_key == string.Empty) return;
		float f_pressPosition = (tr_pull.position.z - transform.position.z) / f_length + 0.5f;
		if (f_pressPosition >= 1) {
			Result("Miss");
			return;
		}
		if (f_pressPosition < 0) return;
		foreach (string s_arrowKey in s_keys) {
			if (Input.GetKeyDown(s_arrowKey)) {
				int i_idx = 0;
				while (f_pressPosition > f_percents[i_idx])
					i_idx++;
				Result(s_arrowKey == s_key ? s_results[i_idx] : "Wrong");
				return;
			}
		}
	}

	public void Result (string as_result) {
		GameObject go_object;
		if (as_result == "Perfect" || as_result == "Good")
			go_object = (GameObject) Instantiate(Resources.Load("ParticleFX/ArrowGoodFX"));
		else
			go_object = (GameObject) Instantiate(Resources.Load("ParticleFX/ArrowBadFX"));
		go_object.transform.position = transform.position;
		Destroy(go_object, 2);
		gameObject.active = false;
		transform.parent.SendMessage("KeyResult", new string[]{as_result, s_comboId});
	}

	public void SetComboId (int ai_comboId) {
		s_comboId = string.Empty + ai_comboId;
	}

	public void SetLength (float af_length) {
		f_length = af_length;
	}

	public void Disable () {
		gameObject.active = false;
	}
}
