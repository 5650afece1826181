/*
 * When an object tagged "Ball" hits it, this forwards iChangeLife and its collider type to the
 * parent's BlockProcessor. It then plays feedback based on that type.
 */
using UnityEngine;

public class BlockCollider : MonoBehaviour {
	public GameObject mParentObj;
	public enumColliderType en_ColliderType;
	public int iChangeLife;

	void Start () {
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Ball")
		{
			// With no parent, the block's life is left alone, but the sound and effect still play.
			if(mParentObj != null)
			{
				// This needs a BlockProcessor on mParentObj.
				mParentObj.GetComponent<BlockProcessor>().ChangeLife(iChangeLife, en_ColliderType);
			}
			switch (en_ColliderType) {
				case enumColliderType.COLLIDER_STONE:
					
					break;
				case enumColliderType.COLLIDER_METALL:
					SoundManager.instance.PlaySound(enumSoundType.SOUND_METALL_BLOCK_01);
					break;
				case enumColliderType.COLLIDER_WOOD:
					
					break;
				case enumColliderType.COLLIDER_ENERGY:
					// The spark spawns at the ball's position, not at the contact point.
					Vector3 vecPos = collision.transform.position;
					SoundManager.instance.PlaySound(enumSoundType.SOUND_LIGHTING_01);
					EffectManager.instace.GetComponent<EffectManager>().InitEffect(EnumEffectType.ELECTRIC_SPARK, vecPos);
					break;
				case enumColliderType.COLLIDER_JUG:
					
					break;
				case enumColliderType.COLLIDER_SPIRIT_JUG:
					
					break;
			}
		}
	}
}
