/*
 * On any collision, switches on gravity and pushes the body along +z.
 */
using System;
using UnityEngine;

[Serializable]
public class blockWakeUp : MonoBehaviour
{
	public virtual void OnCollisionEnter(Collision other)
	{
		rigidbody.useGravity = true;
		rigidbody.AddForce(0, 0, 150);
	}

	public virtual void Main()
	{
	}
}
