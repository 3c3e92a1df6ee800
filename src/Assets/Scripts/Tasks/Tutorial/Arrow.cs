/*
 * Holds the child transform that the tutorial steps rotate to point in a direction.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
	public Transform arrow;	
}
