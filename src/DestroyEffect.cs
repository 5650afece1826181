using UnityEngine;

/// <summary>
/// Destroys its own GameObject a fixed delay after it starts; the delay is read once, in Start.
/// </summary>
public class DestroyEffect : MonoBehaviour
{
	public float time;
	
	// Use this for initialization
	void Start () 
	{
		// The delay is taken in seconds; with zero the object goes at the end of this frame.
		Destroy(gameObject, time);
	}
}
