/*
 * A scene singleton that spawns effect prefabs by type; EffectPrefab must be ordered to match
 * EnumEffectType, since InitEffect indexes it by the enum's integer value.
 */
using UnityEngine;

// Управляет префабами эффектов МАНАГЕР
public class EffectManager : MonoBehaviour {

   public static EffectManager instace;
	
	public GameObject[] EffectPrefab;
	public EnumEffectType en_EffectList;
	
    void Awake()
    {
        instace = this;
    }
	
	
	public void InitEffect(EnumEffectType En_EffectType,Vector3 HitPosVector)
	{
		if(EffectPrefab != null)
		{
			int Index = (int)En_EffectType;
		    Instantiate(EffectPrefab[Index],HitPosVector,Quaternion.identity);
			if(En_EffectType == EnumEffectType.GET_BONUS)
				Debug.Log("GetBonus");
		}
	}

}
