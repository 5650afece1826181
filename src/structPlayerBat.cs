/*
 * Serializable pair of a bat object and its size, so it can appear as a field on other components.
 */
using UnityEngine;

[System.Serializable]

public class structPlayerBat
{
	public GameObject m_Bat;
	public float fBatSize;
}
