using UnityEngine;

/// <summary>
/// The ghost of a sarcophagus. Breaking the sarcophagus raises it if b_WakeUp is set; it then hovers
/// from side to side and casts a random spell every fCastTime seconds. Breaking its spirit jug kills it.
/// </summary>
public class PharaohGhost : MonoBehaviour 
{
	public bool b_WakeUp = true;
	public bool b_IsDie = false;
	
	public GameObject m_SpellPrefab;
	public float fCastTime = 4.0f;
	public float fFlyRange = 4.0f;
	public float fFlySpeed = 1.0f;
	
	public enumPharaohState en_PharaohState = enumPharaohState.PHARAOH_IDLE;
	
	private float fCastCounter;
	private float fFlyTime;
	private Vector3 vStartPos;
	
	void Update () 
	{
		switch(en_PharaohState)
		{
			case enumPharaohState.PHARAOH_FLY:
				fFlyTime += Time.deltaTime * fFlySpeed;
				transform.localPosition = vStartPos + Vector3.right * (fFlyRange * Mathf.Sin(fFlyTime));
				
				fCastCounter += Time.deltaTime;
				if(fCastCounter > fCastTime)
				{
					fCastCounter = 0.0f;
					en_PharaohState = enumPharaohState.PHARAOH_CAST_SPELL;
				}
				break;
				
			case enumPharaohState.PHARAOH_CAST_SPELL:
				// The spell drops from where the ghost hovers.
				GameObject CurentSpell = (GameObject)Instantiate(m_SpellPrefab, transform.position, Quaternion.identity);
				CurentSpell.GetComponent<SpellUnit>().en_SpellType = (EnumSpellType)Random.Range(0, (int)EnumSpellType.SPELL_BAT_SIZE_MIN + 1);
				SoundManager.instance.PlaySound(enumSoundType.SOUND_SPELL_CAST_01);
				en_PharaohState = enumPharaohState.PHARAOH_FLY;
				break;
				
			default:
				break;
		}
	}
	
	/// <summary>
	/// Shows the ghost and starts it flying.
	/// </summary>
	public void SetGhostActive()
	{
		gameObject.SetActive(true);
		vStartPos = transform.localPosition;
		fCastCounter = 0.0f;
		en_PharaohState = enumPharaohState.PHARAOH_FLY;
	}
	
	public void SetGhostDie()
	{
		b_IsDie = true;
		en_PharaohState = enumPharaohState.PHARAOH_DIE;
		SoundManager.instance.PlaySound(enumSoundType.SOUND_SPIRIT_SCREAM);
		Destroy(gameObject);
	}
}
