/*
 * Binds a slider to the stored sound volume. Start loads it, and each change writes it back and
 * applies it both to NGUI's UI sounds and to the sound manager.
 */
using UnityEngine;

public class NGUI_OptionsSoundVol : MonoBehaviour
{	
	private UISlider _Volumeslider;
	
	void Start()
	{
		_Volumeslider = gameObject.GetComponent<UISlider>();
		_Volumeslider.value = (float)ProFile.str_ProFileData.OPTONS_dSoundVol;
	}
	
	public void OnValueChange()
	{
		ProFile.str_ProFileData.OPTONS_dSoundVol = _Volumeslider.value;
		NGUITools.soundVolume = (float)ProFile.str_ProFileData.OPTONS_dSoundVol;
		SoundManager.instance.ChangeSoundVolume((float)ProFile.str_ProFileData.OPTONS_dSoundVol);
	}
}
