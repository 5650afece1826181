/*
 * Binds a slider to the stored music volume. Start loads it into the slider, and each change
 * writes it back and applies it to the music player.
 */
using UnityEngine;

public class NGUI_OptionsMusicVol : MonoBehaviour
{
	private UISlider _Volumeslider;
	
	void Start()
	{
		_Volumeslider = gameObject.GetComponent<UISlider>();
		_Volumeslider.value = (float)ProFile.str_ProFileData.OPTONS_dMusicVol;
	}
	
	public void OnValueChange()
	{
		ProFile.str_ProFileData.OPTONS_dMusicVol = _Volumeslider.value;
		Music.instance.ChangeMusikVolume((float)ProFile.str_ProFileData.OPTONS_dMusicVol);
	}
}
