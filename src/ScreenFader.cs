/*
 * Draws a full-screen black overlay whose alpha is driven by a small state machine. SetFadeIn
 * raises alpha from 0 to 1 and then holds it in SCREEN_FADE_DARK; SetFadeOut lowers it from 1 to
 * 0, spends one frame in SCREEN_FADE_COMPLITE, then turns drawing off. fFadeSpeed is alpha per
 * second, so each ramp lasts fFadeTime seconds.
 */
using UnityEngine;

public class ScreenFader : MonoBehaviour 
{
	public static ScreenFader instance;
	
	Color fadeColor = Color.black;
	Texture  colorTexture;
	
	[HideInInspector]
	public float fFadeBalance;
	
	public enumScreenFadeState en_FadeState;
	
	public float fFadeSpeed;
	
	public float fFadeTime;
	
		//-------------------------------------------
	public enum enumScreenFadeState
	{
		SCREEN_FADE_DISABLE = 0,
		SCREEN_FADE_IN,
		SCREEN_FADE_DARK,
		SCREEN_FADE_OUT,
		SCREEN_FADE_COMPLITE
	}
	
	//-------------------------------------------
	
	// Use this for initialization
	void Awake () 
	{
		instance = this;
		// A 1x1 black texture that OnGUI stretches over the screen, tinted by fadeColor's alpha.
		Texture2D tex = new Texture2D(1, 1);
		tex.SetPixel(0, 0, Color.black);
		tex.Apply();
		colorTexture = tex;
		
		fFadeBalance = 0.0f;
		
		fFadeTime = 2.0f;
		// Overwrites any inspector values: fFadeTime 2 gives fFadeSpeed 0.5 alpha per second.
		fFadeSpeed = 1.0f / fFadeTime;
		
		en_FadeState = enumScreenFadeState.SCREEN_FADE_DISABLE;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(en_FadeState)
		{
			case enumScreenFadeState.SCREEN_FADE_DISABLE:
				{
					//do nothing
				break;
				}
			case enumScreenFadeState.SCREEN_FADE_OUT:
				{
				fFadeBalance -= Time.deltaTime * fFadeSpeed;
				
				if(fFadeBalance < 0.0f)
				{
					fFadeBalance = 0.0f;
					en_FadeState =	enumScreenFadeState.SCREEN_FADE_COMPLITE;
				}
				
				fadeColor.a = fFadeBalance;	
				
				break;
				}
			case enumScreenFadeState.SCREEN_FADE_IN:
				{
				fFadeBalance += Time.deltaTime * fFadeSpeed;
				
				if(fFadeBalance > 1)
				{
					
					fFadeBalance = 1;
					en_FadeState =	enumScreenFadeState.SCREEN_FADE_DARK;
				}
				
				fadeColor.a = fFadeBalance;	
				
				break;
				}
			// Stays dark until SetFadeOut is called.
			case enumScreenFadeState.SCREEN_FADE_DARK:
				{
				break;
				}
			case enumScreenFadeState.SCREEN_FADE_COMPLITE:
				{
				en_FadeState =	enumScreenFadeState.SCREEN_FADE_DISABLE;
				break;
				}
		}		
		
		
	}
	
	void OnGUI () 
	{
   		if(en_FadeState != enumScreenFadeState.SCREEN_FADE_DISABLE)
		{
    		// A lower depth draws the overlay above GUI elements with higher depth.
    		GUI.depth = -2;
    		GUI.color = fadeColor;
   			GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height),
   			                                  colorTexture,ScaleMode.StretchToFill, true );
		}
		
 	} 
	
	public void SetFadeIn()
	{
		//fade imiduetly after start
		fFadeBalance = 0.0f;
		fadeColor.a = fFadeBalance;	
			
		en_FadeState =	enumScreenFadeState.SCREEN_FADE_IN;
	}
	
	public void SetFadeOut()
	{
		//fade imiduetly after start
		fFadeBalance = 1.0f;
		fadeColor.a = fFadeBalance;	
		en_FadeState =	enumScreenFadeState.SCREEN_FADE_OUT;
	}
}
