using UnityEngine;

/// <summary>
/// The game bar: lives, coins, score, level and top score, and the back button that returns to the
/// panel NGUI_OpenPanel remembered. Other scripts set GameParameter.iUpdateHut to 1 to ask for a refresh.
/// </summary>
public class GameBarManager : MonoBehaviour 
{
	public static GameBarManager instance;
	
	public UILabel LifeLabel;
	public UILabel CoinLabel;
	public UILabel ScoreLabel;
	public UILabel LevelLabel;
	public UILabel TopScoreLabel;
	
	// Indexed by enumOpenPanel, so the back button can close the panel that is open.
	public GameObject[] m_OpenPanelList;
	
	[HideInInspector]
	public enumOpenPanel en_OpenPanel;
	[HideInInspector]
	public enumMemoryPanel en_MemoryPanel;
	[HideInInspector]
	public GameObject RootPanel_FerstLevel;
	[HideInInspector]
	public GameObject RootPanel_SecondLevel;
	
	void Awake()
	{
		instance = this;
	}
	
	void Update()
	{
		if(GameParameter.instace.iUpdateHut == 1)
		{
			UpdateGameBar();
		}
	}
	
	/// <summary>
	/// Fills what comes from the profile for the chosen mode: the saved level and the top score.
	/// </summary>
	public void SetGameBarData()
	{
		LevelLabel.text = (ProFile.str_PlayerData.iCurentLevel + 1).ToString();
		UpdateTopScores();
	}
	
	/// <summary>
	/// Writes the running values; the coins shown are the saved ones plus this round's.
	/// </summary>
	public void UpdateGameBar()
	{
		LifeLabel.text = GameParameter.instace.iLifePoint.ToString();
		CoinLabel.text = (ProFile.str_PlayerData.iCoins + GameParameter.instace.iCoins).ToString();
		ScoreLabel.text = GameParameter.instace.iScores.ToString();
		LevelLabel.text = (GameParameter.instace.iCurentLevel + 1).ToString();
		GameParameter.instace.iUpdateHut = 0;
	}
	
	public void UpdateTopScores()
	{
		if(GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_PUMPKIN)
		{
			TopScoreLabel.text = ProFile.str_PlayerData.iTopPumpkin.ToString();
		}
		else
		{
			TopScoreLabel.text = ProFile.str_PlayerData.iTopScores.ToString();
		}
	}
	
	/// <summary>
	/// The back button: closes the open panel and reopens the remembered one, second level before first.
	/// </summary>
	public void BackPanel()
	{
		NGUITools.SetActive(m_OpenPanelList[(int)en_OpenPanel], false);
		
		if(RootPanel_SecondLevel != null)
		{
			NGUITools.SetActive(RootPanel_SecondLevel, true);
			// The second-level panel is the open one now, so the next back closes it.
			en_OpenPanel = (enumOpenPanel)Mathf.Max(0, System.Array.IndexOf(m_OpenPanelList, RootPanel_SecondLevel));
			RootPanel_SecondLevel = null;
			en_MemoryPanel = enumMemoryPanel.PANEL_MEMORY_LEVEL_01;
		}
		else if(RootPanel_FerstLevel != null)
		{
			NGUITools.SetActive(RootPanel_FerstLevel, true);
			RootPanel_FerstLevel = null;
			en_MemoryPanel = enumMemoryPanel.PANEL_MEMORY_LEVEL_NONE;
			en_OpenPanel = enumOpenPanel.PANEL_SELECT_DEFAULT;
		}
	}
}
