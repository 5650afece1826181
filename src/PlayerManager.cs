using UnityEngine;

/// <summary>
/// Pins this object to the global shift every frame, keeping it in line with the shifted paddle.
/// </summary>
public class PlayerManager : MonoBehaviour 
{
	void Start () 
	{
		transform.position = GameParameter.instace.vGlobalShift;
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = GameParameter.instace.vGlobalShift;
	}
}
