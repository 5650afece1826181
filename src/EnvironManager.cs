/*
 * Drives the level flow as a state machine in Update. It builds the room template for the current
 * level, scrolls the shared vGlobalShift from the old room to the new one, and runs play until the
 * enemy count drops. It also handles pause, win and loss. WinGame and LoseGame clear the field,
 * update ProFile's player data and show result panels, whose buttons call SetWinLevel or
 * SetLoseLevel to load again. m_CurentTempl holds the room in play and m_WasteTempl the room being
 * left.
 */
using UnityEngine;

public class EnvironManager : MonoBehaviour {
	
	public static EnvironManager instace;
	
	public GameObject[] m_TemplPrefabList;
	public GameObject[] m_BlocksPrefabList;
	
	public int iNumSubLevels;
	
	public enumEnvironState en_EnvironState;
	
	public GameObject m_CurentTempl;
	public GameObject m_WasteTempl;
	public GameObject HelpMenuPanel;
	public GameObject ResultMenuPanel;
	public GameObject EndingMenuPanel;
	public GameObject EndingMenuPause;
	public GameObject HudMenuPause;
	public GameObject Panel_DemoMode;
	
	public bool b_GameWinner = false;
		
	public BatManager m_BatManager;

    private float fWinTimeCounter = 0;

    public bool b_DemoComplete;

    private bool b_StopMusic = false;
	
	// Use this for initialization
	void Start () {
		instace = this;
		// Block prefabs are split evenly across templates; 12 block prefabs over 3 templates give
		// 4 sub-levels per template.
		iNumSubLevels = m_BlocksPrefabList.Length / m_TemplPrefabList.Length;
        // GameParameter's Awake has run by now, so Reset reloads the saved level and shift before
        // RelodEnviron uses them.
        GameParameter.instace.Reset();
		Init();
        RelodEnviron();
	}

	// Update is called once per frame
	void Update () {
		switch(en_EnvironState)
		{
			case enumEnvironState.ENVIRON_INTRO:
				break;
				
			// A one-frame step back to ENVIRON_INTRO, which waits without acting until
			// SetStartLevel moves the machine on.
			case enumEnvironState.ENVIRON_INTRO_RESET:
				en_EnvironState = enumEnvironState.ENVIRON_INTRO;
				break;
				
			case enumEnvironState.ENVIRON_SHOW_INTRO:

				  if(GameParameter.instace.bReadyToPlay)
				  {
					NGUITools.SetActive(HelpMenuPanel,true);
					en_EnvironState = enumEnvironState.ENVIRON_PLAY;
					m_BatManager.SetNewGlueBall();
				  }					
				break;
				
			case enumEnvironState.ENVIRON_START:
				break;
				
			case enumEnvironState.ENVIRON_START_RESET:
				break;
				
			case enumEnvironState.ENVIRON_MOVE:
				  // The scroll waits until the room being left reports its door open, then moves
				  // 10 units per second; with a 30-unit step the move takes 3 seconds.
				  if(m_WasteTempl.GetComponent<TemplManager>().bDoorOpen == true)
				  {
					 if(GameParameter.instace.vGlobalShift.z < GameParameter.instace.fNextShiftPoint)
					    GameParameter.instace.vGlobalShift.z += 10* Time.deltaTime;
				    
					 // An overshoot is clamped to the target, and the arrival work runs on that
					 // frame.
					 if(GameParameter.instace.vGlobalShift.z > GameParameter.instace.fNextShiftPoint)
					 {
						 GameParameter.instace.vGlobalShift.z = GameParameter.instace.fNextShiftPoint;
					     // Arrival starts play in the new room, locking the cursor and calling
					     // SetNewGlueBall, or, once b_GameWinner is set, shows the ending panel
					     // instead.
					     if(!b_GameWinner)
						 {
						   en_EnvironState = enumEnvironState.ENVIRON_PLAY;
						   Cursor.lockState = CursorLockMode.Locked;						   
						   Cursor.visible = false;						   
						   m_BatManager.SetNewGlueBall();
						   GameParameter.instace.isPlaying = true;
                           GameParameter.instace.iUpdateHut = 1;
						   m_CurentTempl.GetComponent<TemplManager>().EnemyCount();
						   NGUITools.SetActive(HudMenuPause,true);
						 }
					    else
						{
						   en_EnvironState = enumEnvironState.ENVIRON_WIN;
						   NGUITools.SetActive(EndingMenuPanel,true);
					       NGUITools.SetActive(HudMenuPause,false);
						}
					 
					     // The old room is destroyed only after arrival, since the door check
					     // above reads it every frame.
					     if(m_WasteTempl != null)
					       Destroy(m_WasteTempl);
						 m_WasteTempl = null;
					     Music.instance.CheckLevelMusic();
					 }
				  }
				break;
				
			case enumEnvironState.ENVIRON_PLAY:

                  // A level counts as cleared once fewer than two enemies remain; after 2 seconds
                  // in that state the rest are blown up and WinGame runs.
                  if(GameParameter.instace.iEnemyCounter < 2)
				  {
                        if(!b_StopMusic)
                        { 
				            b_StopMusic = true;
                            Music.instance.PlayMusic(enumMusikType.MUSIK_AMBIENT_01,enumMusikType.MUSIK_NULL);
                        }
                      fWinTimeCounter+=Time.deltaTime;
					  if(fWinTimeCounter>2.0f)
					  { 
					     DeleteAllEnemy();
                         b_StopMusic = false;
						 WinGame();
					  }
				   }
				  // Cancel opens the pause menu and freezes time through Time.timeScale; a second
				  // Cancel resumes only while that pause menu is the one shown.
				  if(Input.GetButtonDown("Cancel"))
				  {				
				   if(GameParameter.instace.pause)
				   {	   
					   if(NGUITools.GetActive(EndingMenuPause))
					   {
					     NGUITools.SetActive(EndingMenuPause,false);
						 NGUITools.SetActive(HudMenuPause,true);
						 Cursor.lockState = CursorLockMode.Locked;						   
					     Cursor.visible = false;
						 GameParameter.instace.pause = false;
						 Time.timeScale = 1;
					   }
				   }
				   else
				   {
					   NGUITools.SetActive(EndingMenuPause,true);
					   NGUITools.SetActive(HudMenuPause,false);
					   Cursor.lockState = CursorLockMode.None;						   
					   Cursor.visible = true;
					   GameParameter.instace.pause = true;
					   Time.timeScale = 0;
				   }
			      }
				break;
				
			case enumEnvironState.ENVIRON_LOOSE:
				break;
				
			case enumEnvironState.ENVIRON_WIN:
				break;
		}
	}
	
	public void Init()
	{
	}
	
	/// <summary>
	/// The intro panel's and the level-start panel's button: serves the ball and starts play.
	/// </summary>
	public void SetStartLevel()
	{
		en_EnvironState = enumEnvironState.ENVIRON_SHOW_INTRO;
		GameParameter.instace.bReadyToPlay = true;
		GameParameter.instace.isPlaying = true;
	}
	
	public void SetWinLevel()
	{
		RelodEnviron();
	}
	
	public void SetLoseLevel()
	{
		RelodEnviron();
	}
	
	public void WinGame()
	{
		NGUITools.SetActive(HudMenuPause,false);
		SoundManager.instance.PlaySound(enumSoundType.Sound_WIN_GAME);

		Cursor.lockState = CursorLockMode.None;						   
	    Cursor.visible = true;
		GameParameter.instace.isPlaying = false;
		GameParameter.instace.pause = true;
		// ProFile is advanced before GameParameter.ResetNextLevel, which reads the current and
		// completed level back from it.
		ProFile.str_PlayerData.iCompliteLevel = ProFile.str_PlayerData.iCurentLevel;
		ProFile.str_PlayerData.iCurentLevel ++;
		// Each sixth level unlocks the next set, from set 02 at level 6 to set 07 at level 36.
		if(ProFile.str_PlayerData.iCurentLevel == 6)
		{ 
		  ProFile.str_PlayerData.iUnlockLevel_02 = 1;
		}
		if(ProFile.str_PlayerData.iCurentLevel == 12)
		{
		  ProFile.str_PlayerData.iUnlockLevel_03 = 1;
		}
        if(ProFile.str_PlayerData.iCurentLevel == 18)
		{
		  ProFile.str_PlayerData.iUnlockLevel_04 = 1;
		}
        if(ProFile.str_PlayerData.iCurentLevel == 24)
		{
		  ProFile.str_PlayerData.iUnlockLevel_05 = 1;
		}
        if(ProFile.str_PlayerData.iCurentLevel == 30)
		{
		  ProFile.str_PlayerData.iUnlockLevel_06 = 1;
		}
        if(ProFile.str_PlayerData.iCurentLevel == 36)
		{
		  ProFile.str_PlayerData.iUnlockLevel_07 = 1;
		}
        GameParameter.instace.iGameFail = 0;
		// The game counts as won when the next level is the first of the last template, the room the
		// ending scrolls into: with 8 templates of 6 sub-levels, after level 41, the last of set 07.
		if(ProFile.str_PlayerData.iCurentLevel == (m_TemplPrefabList.Length-1) * iNumSubLevels)
		{
			b_GameWinner = true;
			ProFile.str_PlayerData.iGameWiner = 1;
		}
		else  
			b_GameWinner = false;

		CleanCurentLevel();
		en_EnvironState = enumEnvironState.ENVIRON_REZULTS;
		NGUITools.SetActive(ResultMenuPanel,true);		
		ResultMenuPanel.GetComponent<NGUI_MenuResults>().ResetPanelMenuResults();
		GameParameter.instace.ResetNextLevel();
		
		// After the final win, the saved player starts over at level 0 with the launch life; only
		// this branch saves the profile.
		if(b_GameWinner)
		{
			ProFile.str_PlayerData.iCurentLife = GameParameter.instace.iLaunchLife;
			ProFile.str_PlayerData.iCurentLevel = 0;
			ProFile.str_PlayerData.iCompliteLevel = ProFile.str_PlayerData.iCurentLevel;
			ProFile.SaveCurentPlayer();
			ProFile.SaveProFile();
		}
	}
	
	public void LoseGame()
	{
        Cursor.lockState = CursorLockMode.None;						   
	    Cursor.visible = true;
		SoundManager.instance.PlaySound(enumSoundType.SOUND_LOOSE_GAME_01);
        SoundManager.instance.PlaySound(enumSoundType.SOUND_LOOSE_GAME_02);
		GameParameter.instace.isPlaying = false;
		GameParameter.instace.pause = true;
		// Losing sends the saved player back to level 0, and iGameFail makes the next RelodEnviron
		// skip the scroll and reset to the intro.
		ProFile.str_PlayerData.iCurentLevel = 0;
        GameParameter.instace.iGameFail = 1;

        CleanCurentLevel();
		en_EnvironState = enumEnvironState.ENVIRON_LOOSE;
        // A pending demo flag shows the demo panel instead of the results and is cleared so it
        // shows once.
        if (b_DemoComplete)
        {
            NGUITools.SetActive(Panel_DemoMode, true);
            b_DemoComplete = false;
        }
        else
        {
            NGUITools.SetActive(ResultMenuPanel, true);
        }
		ResultMenuPanel.GetComponent<NGUI_MenuResults>().HidePanels();
		ResultMenuPanel.GetComponent<NGUI_MenuResults>().ResetPanelMenuResults();
		GameParameter.instace.Reset();
	}
	
	public void RelodEnviron()
	{
		// Picks the template from the level: level 7 with 6 sub-levels uses template 1.
		int iLevelType = GameParameter.instace.iCurentLevel / iNumSubLevels;

        GameParameter.instace.iEnemyCounter = 0;
		
		fWinTimeCounter = 0;
        if (m_WasteTempl == null)
        {
            m_WasteTempl = m_CurentTempl;
        }

		// The new room is placed at fNextShiftPoint, one level step ahead after ResetNextLevel.
		m_CurentTempl = (GameObject)Instantiate(m_TemplPrefabList[iLevelType],new Vector3(0,0,GameParameter.instace.fNextShiftPoint),Quaternion.identity);
		// Normal progress scrolls from the old room. A first load or a loss has no scroll and
		// resets to the intro at level 0, or to the start state otherwise.
		if((m_WasteTempl != null)&&(GameParameter.instace.iGameFail == 0))
		{
			en_EnvironState = enumEnvironState.ENVIRON_MOVE;
			m_WasteTempl.GetComponent<TemplManager>().OpenDoor();		
		}
		else
        {
			if(GameParameter.instace.iCurentLevel == 0)
				en_EnvironState = enumEnvironState.ENVIRON_INTRO_RESET;
			else
			    en_EnvironState = enumEnvironState.ENVIRON_START_RESET;
			GameParameter.instace.iGameFail = 0;
        }
		
	}
	
	public void DeleteOldTempl()
	{
		if(m_WasteTempl != null)
			Destroy(m_WasteTempl);
		m_WasteTempl = null;
	}
	
	public void DeleteAllTempl()
	{
		if(m_WasteTempl != null)
			Destroy(m_WasteTempl);
		m_WasteTempl = null;
		
		if(m_CurentTempl!= null)
			Destroy(m_CurentTempl);
		m_CurentTempl = null;		
	}
	
	public void CleanCurentLevel()
	{
		// Balls are removed only when the counter shows some in play; bonuses, spells and the bat
		// are reset every time.
		if(GameParameter.instace.iBallCounter != 0)
		{
		    m_BatManager.DeleteAllBall();
		}
		GameParameter.instace.bBatReturn = true;
	    m_BatManager.DeleteAllBonus();
		m_BatManager.DeleteAllSpell();
		m_BatManager.ResetBat();
	}

    public void DeleteAllEnemy()
    {
        // Only active objects tagged Enemy are found, and they are removed without touching
        // iEnemyCounter.
        GameObject[] Blocks = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (GameObject Enemy in Blocks)
        {
            if (Enemy != null)
            {
                Vector3 vPosInst = new Vector3(Enemy.transform.position.x, Enemy.transform.position.y + 0.51f, Enemy.transform.position.z);
                EffectManager.instace.GetComponent<EffectManager>().InitEffect(EnumEffectType.BLOCK_EXPLODE, vPosInst);
                Destroy(Enemy);
            }
        }
    }
}
