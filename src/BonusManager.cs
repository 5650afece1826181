using UnityEngine;

public class BonusManager : MonoBehaviour {
	
	public static BonusManager instace;
	
	public enum_Bonus en_BonusList;
	
	public GameObject[] m_BonusList;
	
    void Awake()
    {
        instace = this;
    }
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The enum value is also used as the prefab index, so m_BonusList must follow the same order
	/// as enum_Bonus.
	/// </summary>
	public void AddBonus(enum_Bonus en_CurentBonus,Vector3 HitPosVector)
	{
		if(m_BonusList != null)
		{
			int iCurent;			
			if(en_CurentBonus == enum_Bonus.BONUS_RANDOM)
			{
				iCurent = (int)GetRandomBonus();
			}
			else
			{
				iCurent = (int)en_CurentBonus;
				// Extra life is swapped for a random bonus when lives are already at the starting
				// maximum.
				if((en_CurentBonus == enum_Bonus.BONUS_LIFE)&&(GameParameter.instace.iLifePoint == GameParameter.instace.iLaunchLife))
				{
					iCurent = (int)GetRandomBonus();
				}
			}
			GameObject CurentBonus = (GameObject)Instantiate(m_BonusList[iCurent],HitPosVector,m_BonusList[iCurent].transform.rotation);
			CurentBonus.GetComponent<Bonus>().SetBonus((enum_Bonus)iCurent,HitPosVector);
		}
	}
	
	/// <summary>
	/// There is a 50% chance of BONUS_COIN. Otherwise the result is BONUS_MIN_SIZE to BONUS_BALL_DOUBLE,
	/// since Random.Range with ints excludes BONUS_LIFE.
	/// </summary>
	public enum_Bonus GetRandomBonus()
	{
		int iCurent;
		int iBonusType = Random.Range(0,2);
		if(iBonusType == 1)
		{
			iCurent = (int)enum_Bonus.BONUS_COIN;
		}
		else
		{
			int iMinIndex = (int)enum_Bonus.BONUS_MIN_SIZE;
			int iMaxIndex = (int)enum_Bonus.BONUS_LIFE;
		    iCurent = Random.Range(iMinIndex,iMaxIndex);
		}
		
		return (enum_Bonus)iCurent;
	}
}
