using UnityEngine;

/// <summary>
/// An empty component. It adds no behaviour.
/// </summary>
public class FirePlace_01 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
