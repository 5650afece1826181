/*
 * Keeps a toggle in step with full-screen mode. Start runs the toggle's own Start and then sets it
 * to the current mode. Each change reapplies the current width and height with the toggle value as
 * the full-screen flag.
 */
using UnityEngine;

public class NGUI_TogleFullScreen : MonoBehaviour
{
	private UIToggle _TogleFullScreen;
	
	void Start()
	{
		_TogleFullScreen = gameObject.GetComponent<UIToggle>();
		
		if(Screen.fullScreen)
		{
			_TogleFullScreen.Start();
			_TogleFullScreen.Set(true, true);
		}
		else
		{
			_TogleFullScreen.Start();
			_TogleFullScreen.Set(false, true);
		}
	}
	
	public void OnValueChange()
	{
		if(_TogleFullScreen.value)
		{
			Screen.SetResolution(Screen.width, Screen.height, _TogleFullScreen.value);
		}
		else
		{
			Screen.SetResolution(Screen.width, Screen.height, _TogleFullScreen.value);
		}
	}
}
