/*
 * A dropped bonus pickup that slides along negative Z at 3 units per second, optionally spinning
 * about Z at 90 degrees per second. It destroys itself once it falls more than 2 units behind
 * vGlobalShift's z. BonusManager places it with SetBonus, and GetBonus plays the pickup sound and
 * effect before removing it.
 */
using UnityEngine;

public class Bonus : MonoBehaviour {

	public enum_Bonus en_BonusType;
	public Vector3 v_CurentPos = new Vector3();
    public bool b_BonusRotate = false;
    public float fRotationSpeed = 10.0f;
	public Vector3 v_RotationSpeed = Vector3.zero;
    // Use this for initialization
	void Start () {
        fRotationSpeed = 90.0f;
        v_RotationSpeed.z = fRotationSpeed;
	}
	
	// Update is called once per frame
	void Update () {
        if (b_BonusRotate == true)
		{
		   transform.Rotate(v_RotationSpeed * Time.deltaTime);
		}
        // Motion is driven from v_CurentPos rather than the transform, so SetBonus must seed it
        // before the first Update or the bonus jumps to near the origin.
        v_CurentPos.z -= Time.deltaTime * 3.0f;
		transform.position = v_CurentPos;
        float fHeightTemp = GameParameter.instace.vGlobalShift.z - 2.0f;

        if (transform.position.z < fHeightTemp)
        {           
             Destroy(gameObject);
        }
	}
	
	public void SetBonus(enum_Bonus en_CurentBonusType, Vector3 v_CurentVector)
	{
		en_BonusType = en_CurentBonusType;
		transform.position = v_CurentVector;
		v_CurentPos = v_CurentVector;
	}
	
	public void GetBonus()
	{
		if (en_BonusType != enum_Bonus.BONUS_COIN)
		{
			SoundManager.instance.PlaySound (enumSoundType.SOUND_GET_BONUS);			
		}
		else
		{
			SoundManager.instance.PlaySound (enumSoundType.SOUND_GET_COINS);
		}
		EffectManager.instace.GetComponent<EffectManager> ().InitEffect (EnumEffectType.GET_BONUS, transform.position);

		if (gameObject != null)
			Destroy (gameObject);
	}
}
