/*
 * Button handler that passes the configured address to Application.OpenURL.
 */
using UnityEngine;

public class NGUI_OpenUrl : MonoBehaviour 
{
	public string sUrlAdress;
	
	void OnClick() 
	{
		Application.OpenURL(sUrlAdress);
	}
}
