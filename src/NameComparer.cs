/*
 * Sorts components by their GameObject's name, so each argument must be a Component.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NameComparer : IComparer
{
public NameComparer (){
}

public virtual int Compare (object trA, object trB)
{
	return ((Component)trA).gameObject.name.CompareTo(((Component)trB).gameObject.name);
}

}
