/*
 * Flickers a light between fMinFlik and fMaxFlik, either by random jumps every fTime seconds or by
 * easing toward a new random target each frame when bSmooth is set.
 */
using UnityEngine;

public class LightFlicker : MonoBehaviour {
	public bool bSmooth;
	public Light m_CurentLight;
	public float fTime = 0.2f;
	public float fMinFlik = 0.5f;
	public float fMaxFlik = 5.0f;
	public float fSmoothTime = 5.0f;
	// Use this for initialization
	void Start () 
	{
		if(!bSmooth && m_CurentLight)
		{
			InvokeRepeating("SetOnceLight",fTime,fTime);
		}	
	}
	// Update is called once per frame
	void Update () 
	{
		if(bSmooth && m_CurentLight)
		{
			// Moves Time.deltaTime * fSmoothTime of the way per frame, about 0.08 at 60 fps.
			m_CurentLight.intensity = Mathf.Lerp(m_CurentLight.intensity,Random.Range(fMinFlik,fMaxFlik), Time.deltaTime * fSmoothTime);
		}	
	}
	
	void SetOnceLight()
	{
		m_CurentLight.intensity = Random.Range(fMinFlik,fMaxFlik);
	}
}
