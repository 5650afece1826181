	/*
	 * Scales a set of legacy particle emitters by fScale, multiplying sizes, velocities and local
	 * scale. The first UpdateScale call stores the original values, and every later call scales
	 * from that copy, so repeated calls with one fScale do not compound.
	 */
	using UnityEngine;

	[System.Serializable]
	public class ScaleEmiter : MonoBehaviour 
	{
	public ParticleEmitter[] particleEmitters;
	
	public float fScale;
		
	private bool bGetData = false;
	
	private float[] fMinSize;
	private float[] fMaxSize;
	private Vector3[] v_Worldvelocity;
	private Vector3[] v_LocalVelocity;
	private Vector3[] v_RandomVelocity;
	private Vector3[] v_LocalScale;
	
	public void UpdateScale()
	{
		//check size array
		int iArraySize = particleEmitters.Length;
		
		// particleEmitters must keep this length after the first call, because the stored arrays
		// are sized only here.
		if(!bGetData)
		{
			fMinSize = new float[iArraySize];
			fMaxSize = new float[iArraySize];
			v_Worldvelocity = new Vector3[iArraySize];
			v_LocalVelocity = new Vector3[iArraySize];
			v_RandomVelocity = new Vector3[iArraySize];
			v_LocalScale = new Vector3[iArraySize];
		}
		
		for(int i =0;i<iArraySize;i++)
		{
			if(!bGetData)
			{
				fMinSize[i] = particleEmitters[i].minSize;
				fMaxSize[i] = particleEmitters[i].maxSize;
				v_Worldvelocity[i] = particleEmitters[i].worldVelocity;
				v_LocalVelocity[i] = particleEmitters[i].localVelocity;
				v_RandomVelocity[i] = particleEmitters[i].rndVelocity;
				v_LocalScale[i] = particleEmitters[i].transform.localScale;
			}
			
			//scale sieze
			particleEmitters[i].minSize = fMinSize[i] * fScale;
			// Original maxSize 0.5 with fScale 2 gives 1.0; a later call with fScale 1 restores
			// 0.5.
			particleEmitters[i].maxSize = fMaxSize[i] * fScale;
			particleEmitters[i].worldVelocity = v_Worldvelocity[i] * fScale;
			particleEmitters[i].localVelocity = v_LocalVelocity[i] * fScale;
			particleEmitters[i].rndVelocity = v_RandomVelocity[i] * fScale;
			particleEmitters[i].transform.localScale = v_LocalScale[i] * fScale;
		}
		
		bGetData = true;
	}
}
