/*
 * Removes the object it is attached to two seconds after Start.
 */
using UnityEngine;

public class DestroyMeAfter2Seconds : MonoBehaviour 
{

	void Start () 
	{
		Invoke ("destroyMe", 2.0f);
	}

	void destroyMe()
	{
		Destroy (gameObject);
	}
}
