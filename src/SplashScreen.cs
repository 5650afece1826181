/*
 * Shows three splash planes in turn and then loads Level_01. Each plane fades from black to white
 * over 2 s, holds for 3 s, and fades back to black over 1 s; then its renderer is hidden and the
 * next plane is found by name and set to black. Holding the primary mouse button skips straight to
 * the load. fFadeTime serves both as the colour blend factor and as the hold timer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour 
{
	private enum_SplashScreenState en_SplashScreenState;  
	
	private float fFadeTime;
	
	private float fCurentFloat;
	
	private GameObject CurentGameObject ;
	
	
	
	//------------------------------------------------
	private enum enum_SplashScreenState
	{	
		SPLASH_STATE_FAZA_01 = 0,
		
		SPLASH_STATE_FAZA_02,
		
		SPLASH_STATE_FAZA_03,
		
		SPLASH_STATE_FAZA_04,
		
		SPLASH_STATE_FAZA_05,
		
		SPLASH_STATE_FAZA_06,
		
		SPLASH_STATE_FAZA_07,
		
		SPLASH_STATE_FAZA_08,
		
		SPLASH_STATE_FAZA_09,
		
		SPLASH_STATE_FAZA_DESTROY
	}

	
	void Start()
	{
		en_SplashScreenState = enum_SplashScreenState.SPLASH_STATE_FAZA_01;  
		
		fFadeTime = 0.0f;
		
		// SplashPlane_01 must exist when the scene starts, since its renderer is used here without
		// a check.
		CurentGameObject	= GameObject.Find ("SplashPlane_01");
		CurentGameObject.GetComponent<Renderer>().material.color = Color.black;
	}
	
	void Update()
	{
		//check touch
		if ((Input.GetMouseButton(0)) )
		{
			// Set before the switch, so the DESTROY case runs in this same frame.
			en_SplashScreenState = (enum_SplashScreenState.SPLASH_STATE_FAZA_DESTROY);
			
			
		}
		
		
		switch(en_SplashScreenState)
		{
		case  enum_SplashScreenState.SPLASH_STATE_FAZA_01:
		{
			
			// Half a unit per second, so the fade to white takes 2 s.
			fCurentFloat = Time.deltaTime * 0.5f;
			fFadeTime += fCurentFloat;
			
			if(fFadeTime > 1.0f)
			{
				fFadeTime = 1.0f;
				en_SplashScreenState = (enum_SplashScreenState.SPLASH_STATE_FAZA_02);
			}
			if(CurentGameObject != null)
			{
				CurentGameObject.GetComponent<Renderer>().material.color = Color.Lerp(Color.black, Color.white, fFadeTime);
			}
			
			
			break;
		}
		case  enum_SplashScreenState.SPLASH_STATE_FAZA_02:
		{
			fFadeTime += Time.deltaTime;
		
			if(fFadeTime > 4.0f)
			{
				// fFadeTime enters the hold at 1, so the hold lasts 3 s; resetting it to 1 starts
				// the fade back fully white.
				fFadeTime = 1.0f;
				en_SplashScreenState = (enum_SplashScreenState.SPLASH_STATE_FAZA_03);
			}
			
			
			break;
		}
		case enum_SplashScreenState.SPLASH_STATE_FAZA_03:
		{
			
			// One unit per second, so the fade to black takes 1 s.
			fFadeTime -= Time.deltaTime;
			
			if(fFadeTime < 0.0f)
			{
				fFadeTime = 0.0f;
			}
			
			if(CurentGameObject != null)
			{
				CurentGameObject.GetComponent<Renderer>().material.color = Color.Lerp(Color.black, Color.white, fFadeTime);
			}
			
			// The exact zero test holds because the clamp above sets 0.0f.
			if(fFadeTime == 0.0f)
			{
				if(CurentGameObject != null)
				{
					CurentGameObject.GetComponent<Renderer>().enabled = false;
				}
				
				// Plane 2 is enabled, set black and faded in next.
				en_SplashScreenState = (enum_SplashScreenState.SPLASH_STATE_FAZA_04);
				
				
				
				// fFadeTime is already 0 here, which is where FAZA_04 starts its fade.
				CurentGameObject	= GameObject.Find ("SplashPlane_02");
				if(CurentGameObject != null)
				{
					CurentGameObject.GetComponent<Renderer>().enabled = true;
					CurentGameObject.GetComponent<Renderer>().material.color = Color.black;
				}
	
			}
			
			break;
		}
		case enum_SplashScreenState.SPLASH_STATE_FAZA_04:
		{
			// Same 2 s fade as FAZA_01, applied to the second plane.
			fCurentFloat = Time.deltaTime * 0.5f;
			fFadeTime += fCurentFloat;
			
			if(fFadeTime > 1.0f)
			{
				fFadeTime = 1.0f;
				en_SplashScreenState = (enum_SplashScreenState.SPLASH_STATE_FAZA_05);
			}
			
			if(CurentGameObject != null)
			{
				CurentGameObject.GetComponent<Renderer>().material.color = Color.Lerp(Color.black, Color.white, fFadeTime);
			}
			
			break;
		}
		case enum_SplashScreenState.SPLASH_STATE_FAZA_05:
		{
			fFadeTime += Time.deltaTime;
		
			if(fFadeTime > 4.0f)
			{
				fFadeTime = 1.0f;
				en_SplashScreenState = (enum_SplashScreenState.SPLASH_STATE_FAZA_06);
			}
			
			
			break;
		}
		case enum_SplashScreenState.SPLASH_STATE_FAZA_06:
		{
			
			fFadeTime -= Time.deltaTime;
			
			if(fFadeTime < 0.0f)
			{
				fFadeTime = 0.0f;
			}
			
			if(CurentGameObject != null)
			{
				CurentGameObject.GetComponent<Renderer>().material.color = Color.Lerp(Color.black, Color.white, fFadeTime);
			}
			
			if(fFadeTime == 0.0f)
			{
				if(CurentGameObject != null)
				{
					CurentGameObject.GetComponent<Renderer>().enabled = false;
				}
				
				en_SplashScreenState = (enum_SplashScreenState.SPLASH_STATE_FAZA_07);
				
				// Same handoff as FAZA_03, now to the third plane.
				CurentGameObject	= GameObject.Find ("SplashPlane_03");
				
				if(CurentGameObject != null)
				{
					CurentGameObject.GetComponent<Renderer>().enabled = true;
					CurentGameObject.GetComponent<Renderer>().material.color = Color.black;
				}
			}
			
			break;
		}
		case enum_SplashScreenState.SPLASH_STATE_FAZA_07:
		{
			fCurentFloat = Time.deltaTime * 0.5f;
			fFadeTime += fCurentFloat;
			
			if(fFadeTime > 1.0f)
			{
				fFadeTime = 1.0f;
				en_SplashScreenState = (enum_SplashScreenState.SPLASH_STATE_FAZA_08);
			}
			
			
			if(CurentGameObject != null)
			{
				CurentGameObject.GetComponent<Renderer>().material.color = Color.Lerp(Color.black, Color.white, fFadeTime);
			}
			
			break;
		}
		case enum_SplashScreenState.SPLASH_STATE_FAZA_08:
		{
			fFadeTime += Time.deltaTime;
		
			if(fFadeTime > 4.0f)
			{
				fFadeTime = 1.0f;
				en_SplashScreenState = (enum_SplashScreenState.SPLASH_STATE_FAZA_09);
			}
			
			
			break;
		}
		case enum_SplashScreenState.SPLASH_STATE_FAZA_09:
		{
			
			fFadeTime -= Time.deltaTime;
			
			if(fFadeTime < 0.0f)
			{
				fFadeTime = 0.0f;
			}
			
			if(CurentGameObject != null)
			{
				CurentGameObject.GetComponent<Renderer>().material.color = Color.Lerp(Color.black, Color.white, fFadeTime);
			}
			
			if(fFadeTime == 0.0f)
			{
				if(CurentGameObject != null)
				{
					CurentGameObject.GetComponent<Renderer>().enabled = false;
				}
				
				// No plane follows the third, so no further lookup is made.
				en_SplashScreenState = (enum_SplashScreenState.SPLASH_STATE_FAZA_DESTROY);
			}
			
			break;
		}
		case enum_SplashScreenState.SPLASH_STATE_FAZA_DESTROY:
			{
				// The default single-mode load replaces this scene, along with this object.
				SceneManager.LoadScene("Level_01");
			break;
			}
			
			
		default:
		{
			
			break;
		}
		}
	}
}
