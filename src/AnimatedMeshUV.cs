/*
 * Plays a sprite-sheet animation on a mesh by rewriting the UVs of its first four vertices so they
 * frame one cell of a grid. Start works out the cell size and the last frame index, then allocates
 * the UV array and shows the first frame. Update steps to the next frame every fSwichTime seconds
 * and writes the UVs again.
 */
using UnityEngine;

public class AnimatedMeshUV : MonoBehaviour
{
	public float fCurentSwichTime;
	public int iCurentFrame;
	public int iNumFrame;
	public int iRowIndex;
	public int iColumIndex;
	public int iNumRow = 4;
	public int iNumColum = 4;
	public float fSwichTime = 0.1f;
	public bool bRandomStartFrame = true;

	public float fRowOffsetStep = 0.1f;
	public float fColumOffsetStep = 0.1f;
	public Vector2 vTextureScale = Vector2.zero;
	public Vector2 vTextureOffset = Vector2.zero;

	private Mesh m_Mesh;
	private Vector2[] uv;

	void Start ()
	{
		vTextureScale.x = 1f / iNumRow;
		vTextureScale.y = 1f / iNumColum;
		iNumFrame = iNumRow * iNumColum;
		// iNumFrame holds the last valid frame index, not the frame count. For example, a 4x4 grid
		// gives 15.
		iNumFrame -= 1;

		if (bRandomStartFrame)
		{
			// The integer Range excludes its maximum, so the start frame is 0..iNumFrame-1.
			iCurentFrame = Random.Range(0, iNumFrame);
		}

		m_Mesh = GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = m_Mesh.vertices;
		uv = new Vector2[vertices.Length];
		Fill_UV();
		m_Mesh.uv = uv;
	}
	
	void Update ()
	{
		fCurentSwichTime += Time.deltaTime;
		if (fCurentSwichTime > fSwichTime)
		{
			// Resetting to zero drops any leftover time, so each Update advances at most one
			// frame.
			fCurentSwichTime = 0;
			iCurentFrame ++;
			if (iCurentFrame > iNumFrame)
			{
				iCurentFrame = 0;
			}

			Fill_UV();
			m_Mesh.uv = uv;
		}
	}

	private void Fill_UV()
	{
		// iRowIndex is the horizontal cell, because vTextureScale.x is 1/iNumRow. iColumIndex is
		// the vertical cell.
		iRowIndex = iCurentFrame % iNumRow;
		iColumIndex = iCurentFrame / iNumRow;
		float fUVHeight = 0;

		uv[0].x = vTextureScale.x * (iRowIndex);
		fUVHeight = vTextureScale.y * (iColumIndex + 1);
		uv[0].y = 1.0f - fUVHeight;


		uv[1].x = vTextureScale.x * (iRowIndex + 1);
		fUVHeight = vTextureScale.y * iColumIndex;
		uv[1].y = 1.0f - fUVHeight;

		uv[2].x = vTextureScale.x * (iRowIndex + 1);
		fUVHeight = vTextureScale.y * (iColumIndex + 1);
		uv[2].y = 1.0f - fUVHeight;

		uv[3].x = vTextureScale.x * (iRowIndex);
		fUVHeight = vTextureScale.y * iColumIndex;
		uv[3].y = 1.0f - fUVHeight;
	}
}
