using UnityEngine;

/// <summary>
/// A spell cast by a ghost. Like a bonus it falls toward the paddle and goes once it passes 2 units
/// behind the level shift; caught, BatManager applies en_SpellType.
/// </summary>
public class SpellUnit : MonoBehaviour 
{
	public EnumSpellType en_SpellType;
	public float fFallSpeed = 3.0f;
	
	void Update () 
	{
		Vector3 vPos = transform.position;
		vPos.z -= Time.deltaTime * fFallSpeed;
		transform.position = vPos;
		
		if(transform.position.z < GameParameter.instace.vGlobalShift.z - 2.0f)
		{
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Plays the pickup sound and effect, then removes the spell.
	/// </summary>
	public void ApplySpell()
	{
		SoundManager.instance.PlaySound(enumSoundType.SOUND_GET_SPELL);
		EffectManager.instace.InitEffect(EnumEffectType.GET_MAGIC, transform.position);
		Destroy(gameObject);
	}
}
