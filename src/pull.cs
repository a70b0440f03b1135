/*
 * The training's pull: the object that carries NowObject along z. training and rhythm set the
 * speed of the horse's current animation into f_speed; the ticks fire as NowObject passes them,
 * and the sled's particles run while it is above zero.
 */
using UnityEngine;

[System.Serializable]
public class pull : MonoBehaviour
{
	public static float f_speed = 0;

	public void Update()
	{
		Vector3 position = transform.position;
		position.z += f_speed * Time.deltaTime;
		transform.position = position;
	}
}
