/*
 * Runs one destructible block made of stacked visual stages, with only the stage at index
 * iNumLife-1 of m_Blocks active. ChangeLife takes each hit. While life remains, it swaps the stage
 * and plays hit feedback. At zero it calls BlocksDestroy, which plays the explosion for the
 * material, may wake or kill a linked PharaohGhost, drops a bonus and destroys the object. The
 * block also keeps GameParameter's enemy and neutralized tallies in step.
 */
using UnityEngine;

public class BlockProcessor : MonoBehaviour {

	public GameObject[] m_Blocks;
    /// <summary>
    /// Start overwrites any Inspector value with m_Blocks.Length, so a three-stage block takes
    /// three hits.
    /// </summary>
    public int iNumLife = 1;
	/// <summary>
	/// Keeps the stage total after Start so SwitchBlocks can hide every stage while iNumLife
	/// shrinks.
	/// </summary>
	public int iNumBlocks = 1;
	public bool bRandomRotateZ = false;
	public bool bRandomRotateXY = false;
	public GameObject mInfluenceObj;
	
	public enum_Bonus en_CurentBonus;

	// Use this for initialization
	void Start () {
        iNumLife = m_Blocks.Length;
		iNumBlocks = iNumLife;
        // Every block counts as one enemy from Start, even with an empty m_Blocks; EnvironManager
        // reads this total to end the level.
        GameParameter.instace.iEnemyCounter++;
		
		float fStartRotateX = 0;
		float fStartRotateY = 0;
		float fStartRotateZ = 0;
		int i;
		int iSetActiveIndex = iNumLife-1;
		
		if(iNumLife > 0)
		{
			if(bRandomRotateZ == true)
			{
				// Integer Random.Range excludes its upper bound, so each angle is 0, 90, 180 or
				// 270. X and Y are only rolled when Z is enabled.
				fStartRotateZ = 90 * Random.Range(0,4);
				
				if(bRandomRotateXY == true)
				{
				   fStartRotateX = 90 * Random.Range(0,4);
				   fStartRotateY = 90 * Random.Range(0,4);
				}				
			}
			
			
			// The single rolled rotation goes to every stage so that swaps keep the same
			// orientation; the angles reach Rotate in the order X, Z, Y as they stand.
			for(i=0;i < iNumLife; i++)
			{
				
				if(bRandomRotateZ == true)
				{	
				  m_Blocks[i].transform.Rotate(fStartRotateX,fStartRotateZ,fStartRotateY,Space.Self);
				}
				
				m_Blocks[i].SetActive(false);
			}
			
			m_Blocks[iSetActiveIndex].SetActive(true);
		}
		
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ChangeLife(int iLifePoints, enumColliderType en_ColliderType)
	{
		// A block already destroyed this frame, by another ball or another of its colliders, is
		// not counted or destroyed again.
		if(iNumLife < 1)
			return;
		// Example: a three-stage block at iNumLife 3 hit for 1 drops to 2 and shows m_Blocks[1]; a
		// hit for 2 then drops it to 0 and destroys it.
		iNumLife -= iLifePoints;
        // With the mega ball on, any hit destroys the block whatever life remains.
        if (GameParameter.instace.iMegaBall == 1)
        {
            iNumLife = 0;
        }
		if(iNumLife < 1)
		{
            GameParameter.instace.iEnemyCounter--;
			BlocksDestroy(en_ColliderType);

		}
		else
		{
			SwitchBlocks();
			
			// Every case spawns an ash cloud 0.51 above the pivot; metal plays no hit sound and
			// sarcophagus reuses the wood sound.
			switch(en_ColliderType)
			{
				case enumColliderType.COLLIDER_STONE:
                    SoundManager.instance.PlaySound(enumSoundType.SOUND_STONE_BLOCK_01);
						Vector3 vPosShow = new Vector3(transform.position.x,transform.position.y + 0.51f,transform.position.z);
                        EffectManager.instace.GetComponent<EffectManager>().InitEffect(EnumEffectType.BIG_ASHES_CLOUD,vPosShow);
					break;
					
				case enumColliderType.COLLIDER_METALL:
                        Vector3 vPosShow1 = new Vector3(transform.position.x,transform.position.y + 0.51f,transform.position.z);
                        EffectManager.instace.GetComponent<EffectManager>().InitEffect(EnumEffectType.BIG_ASHES_CLOUD,vPosShow1);
					break;			
				case enumColliderType.COLLIDER_WOOD:
                    SoundManager.instance.PlaySound(enumSoundType.SOUND_WOOD_BLOCK_01);
                        Vector3 vPosShow2 = new Vector3(transform.position.x,transform.position.y + 0.51f,transform.position.z);
                        EffectManager.instace.GetComponent<EffectManager>().InitEffect(EnumEffectType.BIG_ASHES_CLOUD,vPosShow2);
					break;
				case enumColliderType.COLLIDER_JUG:
                    SoundManager.instance.PlaySound(enumSoundType.SOUND_EXPLODE_JUG_01);
						Vector3 vPosShow3 = new Vector3(transform.position.x,transform.position.y + 0.51f,transform.position.z);
                        EffectManager.instace.GetComponent<EffectManager>().InitEffect(EnumEffectType.BIG_ASHES_CLOUD,vPosShow3);
					break;
				case enumColliderType.COLLIDER_SPIRIT_JUG:
                    SoundManager.instance.PlaySound(enumSoundType.SOUND_CRACK_JUG_01);
						Vector3 vPosShow4 = new Vector3(transform.position.x,transform.position.y + 0.51f,transform.position.z);
                        EffectManager.instace.GetComponent<EffectManager>().InitEffect(EnumEffectType.BIG_ASHES_CLOUD,vPosShow4);
					break;	
				case enumColliderType.COLLIDER_SARCOPFAGUS:
                    SoundManager.instance.PlaySound(enumSoundType.SOUND_WOOD_BLOCK_01);
						Vector3 vPosShow5 = new Vector3(transform.position.x,transform.position.y + 0.51f,transform.position.z);
                        EffectManager.instace.GetComponent<EffectManager>().InitEffect(EnumEffectType.BIG_ASHES_CLOUD,vPosShow5);
					break;	
				default:
					break;
			}
		}
	}
	
	/// <summary>
	/// Needs iNumLife between 1 and iNumBlocks, or the index falls outside m_Blocks.
	/// </summary>
	public void SwitchBlocks()
	{
		int i;
		int iSetActiveIndex = iNumLife-1;
		
		for(i=0;i < iNumBlocks; i++)
		{
			m_Blocks[i].SetActive(false);
		}
		
		m_Blocks[iSetActiveIndex].SetActive(true);
	}
	
	public void BlocksDestroy(enumColliderType en_ColliderType)
	{
		// A smoke burst 0.6 above the pivot marks every destruction, and the material explosion
		// below shares that point.
		Vector3 vPosShow = new Vector3(transform.position.x,transform.position.y + 0.6f,transform.position.z);
        EffectManager.instace.GetComponent<EffectManager>().InitEffect(EnumEffectType.EXPLODE_SMOKE,vPosShow);
		
		switch(en_ColliderType)
			{
				case enumColliderType.COLLIDER_STONE:
                    SoundManager.instance.PlaySound(enumSoundType.SOUND_EXPLODE_STONE_BLOCK_01);
                        EffectManager.instace.GetComponent<EffectManager>().InitEffect(EnumEffectType.BLOCK_EXPLODE,vPosShow);
					break;
					
				case enumColliderType.COLLIDER_METALL:
                    SoundManager.instance.PlaySound(enumSoundType.SOUND_EXPLODE_METALL_BLOCK_01);
                        EffectManager.instace.GetComponent<EffectManager>().InitEffect(EnumEffectType.BLOCK_EXPLODE,vPosShow);
					break;			
				case enumColliderType.COLLIDER_WOOD:
                    SoundManager.instance.PlaySound(enumSoundType.SOUND_EXPLODE_WOOD_BLOCK_01);
                        EffectManager.instace.GetComponent<EffectManager>().InitEffect(EnumEffectType.BLOCK_EXPLODE,vPosShow);
					break;
				case enumColliderType.COLLIDER_JUG:
                    SoundManager.instance.PlaySound(enumSoundType.SOUND_EXPLODE_JUG_01);
                        EffectManager.instace.GetComponent<EffectManager>().InitEffect(EnumEffectType.BLOCK_EXPLODE,vPosShow);
					break;
				case enumColliderType.COLLIDER_SPIRIT_JUG:
                    // Spirit jugs are tallied in iGhostCounter, and a linked ghost that is still
                    // alive is killed.
                    GameParameter.instace.iGhostCounter++;
                    SoundManager.instance.PlaySound(enumSoundType.SOUND_EXPLODE_JUG_01);
                        SoundManager.instance.PlaySound(enumSoundType.SOUND_EXPLODE_SPIRIT_JUG_01);
                        EffectManager.instace.GetComponent<EffectManager>().InitEffect(EnumEffectType.SPIRIT_JUG_DEATH,vPosShow);
						if(mInfluenceObj != null)
						{ 
							if(!mInfluenceObj.GetComponent<PharaohGhost>().b_IsDie)
								mInfluenceObj.GetComponent<PharaohGhost>().SetGhostDie();
						}
					break;	
				case enumColliderType.COLLIDER_SARCOPFAGUS:
                        EffectManager.instace.GetComponent<EffectManager>().InitEffect(EnumEffectType.BLOCK_EXPLODE,vPosShow);
                        SoundManager.instance.PlaySound(enumSoundType.SOUND_EXPLODE_WOOD_BLOCK_01);
						if(mInfluenceObj != null)
						{ 
							// A sarcophagus only raises its ghost when the ghost was woken and has
							// not died.
							if((mInfluenceObj.GetComponent<PharaohGhost>().b_WakeUp)&&(!mInfluenceObj.GetComponent<PharaohGhost>().b_IsDie))
							{
								mInfluenceObj.GetComponent<PharaohGhost>().SetGhostActive();
                                EffectManager.instace.GetComponent<EffectManager>().InitEffect(EnumEffectType.GHOST_ARISE,vPosShow);
								SoundManager.instance.PlaySound(enumSoundType.SOUND_RISE_MUMMY_01);
							}							
						}
					break;	
				default:
					break;
			}
		
		
		
		vPosShow.y += 0.5f;
		if(en_CurentBonus == enum_Bonus.BONUS_RANDOM)
		{
		   // Random.Range(0,3) yields 0, 1 or 2, so only a roll of 1 drops a coin: one chance in
		   // three.
		   int TrueBonus = Random.Range(0,3);
		   if(TrueBonus == 1)
		   {
			  BonusManager.instace.AddBonus(enum_Bonus.BONUS_COIN,vPosShow);   
		   }
		}
		else
		{
			// BonusManager.AddBonus may still swap a life bonus for a random one when life is
			// full.
			BonusManager.instace.AddBonus(en_CurentBonus,vPosShow);
		}
		// Counts the block as neutralized; Reset and ResetNextLevel clear the tally.
		GameParameter.instace.iNeiNeutralizeBlocks ++;
		if(gameObject != null)
			Destroy(gameObject);
	}
}
