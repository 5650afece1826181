/*
 * Plays one-shot clips from SoundClip, indexed by enumSoundType, at the listener transform's
 * position, using a volume read from the profile in Awake.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	public static SoundManager instance;
	
	public AudioClip[] SoundClip;
	
	public enumSoundType en_SoundType;

	float fVolume;
	
	public Transform v_ListnerPos;
	
	
	// Use this for initialization
	void Awake () 
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		ChangeSoundVolume((float)ProFile.str_ProFileData.OPTONS_dSoundVol);
		
	}
	
	public void ChangeSoundVolume(float fCurentVolume)
	{	
		// Affects only sounds started after this call.
		fVolume = fCurentVolume;
	}
	
	public void PlaySound(enumSoundType en_CurentSound)
	{
		AudioSource.PlayClipAtPoint(SoundClip[(int)en_CurentSound], v_ListnerPos.position, fVolume);
	}
}
