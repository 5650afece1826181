using UnityEngine;

/// <summary>
/// Applies the saved sound option to NGUI's global UI sound volume when the scene starts.
/// </summary>
public class SetMenuSoundVolume : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		NGUITools.soundVolume = (float)ProFile.str_ProFileData.OPTONS_dSoundVol;
	}
}
