/*
 * Fills a popup list with the supported resolutions at least 1024 pixels wide, written as "WxH".
 * On selection it finds the matching entry in Screen.resolutions by comparing the same string
 * form, then applies it with the current full-screen setting.
 */
using UnityEngine;

public class NGUI_PopUp_Resolution : MonoBehaviour
{	
	private UIPopupList _PopupListResolution;
	public	UILabel l_CurentResolution;
	private Resolution[] resolutions;
	public int iListCount;
	public int index;
	
	void Start()
	{
		l_CurentResolution.text = Screen.width.ToString() + "x" + Screen.height.ToString();
	
		resolutions = Screen.resolutions;
		iListCount = resolutions.Length;
		
		_PopupListResolution = gameObject.GetComponent<UIPopupList>();
		
		foreach (Resolution resolution in resolutions)
		{
			if(resolution.width >= 1024)
			{
				_PopupListResolution.items.Add(resolution.width + "x" + resolution.height);
				iListCount++;
			}
		}
	}
	
	public void OnSelectionChange()
	{
		index = -1;
		
		l_CurentResolution.text = _PopupListResolution.value;
		ItemsIndex(_PopupListResolution.value);
		
		if(index != -1)
		{
			// If no entry matched, index stays −1 and the resolution is left unchanged.
			Screen.SetResolution(resolutions[index].width, resolutions[index].height, Screen.fullScreen);
		}
	}
	
	void ItemsIndex(string s_CurentString)
	{
		for(int i = 0; i < iListCount && i < resolutions.Length; i++ )
		{
			string s = resolutions[i].width + "x" + resolutions[i].height;
			if(s == s_CurentString)
			{
				index = i;
				// The first match wins, because setting i to iListCount ends the loop.
				i = iListCount;
			}
		}
	}
}
