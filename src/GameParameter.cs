/*
 * Holds the run's shared state as a scene singleton: lives, score, coins, counters, ball settings
 * and the global Z shift that scrolls the rooms. Reset rebuilds it from ProFile for a fresh start
 * or reload. ResetNextLevel prepares a level change and leaves lives and score as they are.
 */
using UnityEngine;

public class GameParameter : MonoBehaviour {

    public static GameParameter instace;

    public Resolution[] resolutions;

    public bool pause;
    public bool isPlaying;
	[HideInInspector]
	public int iUpdateHut;
	[HideInInspector]
    public int iUpdateMarket;
	[HideInInspector]
	public int iZeroRezultData;
	public bool bReadyToPlay = true;
	
	public int iLaunchLife = 4;
	public bool bUseBigBall = true;
	public float fBallSpeed = 10;
	public float fBatReturnTime = 0;
    public bool bBatReturn;
	public int iMegaBall = 0;
	public int iScores = 0;
    public int iBallCounter = 0;
    public int iCurentLevel = 0;
    public int iCompliteLevelCounter = 0;
	/// <summary>
	/// Raised by each block's Start and lowered when one is destroyed; EnvironManager ends the
	/// level once it falls below 2.
	/// </summary>
	public int iEnemyCounter = 0;
    public int iNeiNeutralizeBlocks = 0;
	
	public int iCurentBat = 2;
	public float fBallSize = 0.4f;
	public int iLifePoint = 4;
	public int iCoins = 0;
    public int iGhostCounter = 0;
    public int iGameFail = 0;

	public Vector3 vGlobalShift = Vector3.zero;
	public Vector3 vBatGlobalPos = Vector3.zero;
	
	public float fLevelStepZ;
	
	/// <summary>
	/// Target z for the room scroll; EnvironManager moves vGlobalShift.z toward it.
	/// </summary>
	public float fNextShiftPoint = 0;
	
    public enumGameMode en_GameMode;
	
	void Awake()
    {
        instace = this;
		pause = false;
        isPlaying = false;
	    iLifePoint = iLaunchLife;
	    iCurentLevel = 0;
	    iCoins = 0;
        iCompliteLevelCounter = 0;
        iGameFail = 0;
        Reset();

        Localization.language = "EN";
        
        resolutions = Screen.resolutions;
    }

	// Use this for initialization
	void Start () {
		
	}
	
	public void Reset()
	{
		pause = false;
        isPlaying = false;
	    iLifePoint = iLaunchLife;
	    iCurentLevel = ProFile.str_PlayerData.iCurentLevel;
	    // The shift starts at one step per level: level 3 with a 20-unit step gives z 60. The
	    // scroll target starts there too, so nothing moves.
	    vGlobalShift.z = fLevelStepZ * iCurentLevel;
	    fNextShiftPoint = vGlobalShift.z;
	    iCoins = 0;
	    iCompliteLevelCounter = 0;
	    iScores = 0;
        // Saved lives, score and completed count are restored only when the profile's fail flag is
        // 0; otherwise the run starts at iLaunchLife with no score.
        if (ProFile.str_PlayerData.iGameFail == 0)
        {
            iCompliteLevelCounter = ProFile.str_PlayerData.iCompliteLevel;
            iLifePoint = ProFile.str_PlayerData.iCurentLife;
            iScores = ProFile.str_PlayerData.iScoress;
        }
        iNeiNeutralizeBlocks = 0;
        iCurentBat = 2;
        iBallCounter = 0;
		iEnemyCounter = 0;
        iGhostCounter = 0;
        fBatReturnTime = 0.0f;
        bBatReturn = true;
		iUpdateHut = 1;
	}
	
	public void ResetNextLevel()
	{
		pause = false;
        isPlaying = false;
	    iCompliteLevelCounter = ProFile.str_PlayerData.iCompliteLevel;
	    iCurentLevel = ProFile.str_PlayerData.iCurentLevel;
	    // Sets the target one step past the current shift, so EnvironManager scrolls exactly one
	    // room forward.
	    fNextShiftPoint = vGlobalShift.z + fLevelStepZ;
	    iCoins = 0;
        iNeiNeutralizeBlocks = 0;
        iGameFail = 0;
        fBatReturnTime = 0.0f;
        bBatReturn = true;
		iEnemyCounter = 0;
        iGhostCounter = 0;
    }

	// Update is called once per frame
	void Update () {
		
	}
	
	public void Pause(bool isPause)
	{
		pause = isPause;
	}
	
	public void Resume()
	{
		pause = false;
	}
	
	
}
