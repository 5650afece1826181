using UnityEngine;
    
/// <summary>
/// Copies the main camera's rotation, so the object faces the view plane rather than turning toward
/// the camera position.
/// </summary>
public class BillBoard : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Camera.main must exist, or this throws each frame.
		transform.rotation = Camera.main.transform.rotation;			  
	}
}
