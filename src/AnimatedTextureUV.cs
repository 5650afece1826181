/*
 * Animates a sprite sheet by scaling the material's main texture down to one grid cell and then
 * moving its offset from cell to cell. Start sets the scale and the last frame index. Update moves
 * to the next frame every fSwichTime seconds.
 */
using UnityEngine;

public class AnimatedTextureUV : MonoBehaviour
{	
	public float fCurentSwichTime;
	public int iStartFrame;
	public int iCurentFrame;
	public int iNumFrame;
	public int iRowIndex;
	public int iColumIndex;
	public int iNumRow = 4;
	public int iNumColum = 4;
	public float fSwichTime = 0.1f;

	public float fRowOffsetStep = 0.1f;
	public float fColumOffsetStep = 0.1f;
	public Vector2 vTextureScale = Vector2.zero;
	public Vector2 vTextureOffset = Vector2.zero;


	void Start ()
	{
		vTextureScale.x = 1f / iNumRow;
		vTextureScale.y = 1f / iNumColum;
		iNumFrame = iNumRow * iNumColum;
		iNumFrame -= 1;
		// No offset is set here, so the texture uses the material's existing offset until the
		// first frame switch.
		GetComponent<Renderer>().material.SetTextureScale("_MainTex", vTextureScale);
	}
	
	void Update ()
	{
		fCurentSwichTime += Time.deltaTime;
		if (fCurentSwichTime > fSwichTime)
		{
			fCurentSwichTime = 0;
			iCurentFrame ++;
			if (iCurentFrame > iNumFrame)
			{
				iCurentFrame = 0;
			}
			
			iRowIndex = iCurentFrame % iNumRow;
			iColumIndex = iCurentFrame / iNumRow;
			
			float fOffsetX = iRowIndex * vTextureScale.x;
			// The Y offset is measured up from the bottom, which keeps frame 0 in the top row. For
			// example, frame 5 of a 4x4 grid gives cell (1,1) and an offset of (0.25, 0.5).
			float fOffsetY = 1.0f - vTextureScale.y - iColumIndex * vTextureScale.y;
			
			vTextureOffset = new Vector2(fOffsetX, fOffsetY);
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex", vTextureOffset);
		}
	}
}
