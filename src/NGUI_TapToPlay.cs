/*
 * Starts a round in the mode set on the button: it records the mode, resets parameters for pumpkin
 * mode, refreshes the game bar and closes the menu. In normal mode, level 0 shows the intro panel
 * with silent music; later levels open the game panels, start the environment and play the theme.
 * In pumpkin mode, the first start shows help and later starts play right away. Both paths then
 * unpause and reset the profile state.
 */
using UnityEngine;

public class NGUI_TapToPlay : MonoBehaviour 
{
	public GameObject OpenMenuPanel_1;
	public GameObject OpenMenuPanel_2;
	public GameObject IntroMenuPanel;
	public GameObject HelpMenuPanel;
	public GameObject CloseMenuPanel;
	
	public AdMob_Banner m_AdMob_Banner;
	
	public enumGameMode en_GameMode;
	
	void OnClick() 
	{
		QuickStart();
	}
	
	public void QuickStart()
	{
		GameParameter.instace.en_GameMode = en_GameMode;
		
		switch(en_GameMode)
		{
		case enumGameMode.GAME_MODE_NORMAL:
			break;
		case enumGameMode.GAME_MODE_PUMPKIN:
			GameParameter.instace.Reset();
			break;
		}
		
		GameBarManager.instance.SetGameBarData();
		GameBarManager.instance.UpdateGameBar();

		if(CloseMenuPanel != null)
		{
			NGUITools.SetActive(CloseMenuPanel, false);
		}
		
		if(GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_NORMAL)
		{
			// Only normal mode clears this flag; pumpkin mode leaves it as it was.
			GameParameter.instace.bReadyToPlay = false;
			
			if(GameParameter.instace.iCurentLevel == 0)
			{
				if(IntroMenuPanel != null)
				{
					NGUITools.SetActive(IntroMenuPanel, true);
				}
				Music.instance.PlayMusic(enumMusikType.MUSIK_NULL);
			}
			else
			{
				if(OpenMenuPanel_1 != null)
				{
					NGUITools.SetActive(OpenMenuPanel_1, true);
				}
				if(OpenMenuPanel_2 != null)
				{
					NGUITools.SetActive(OpenMenuPanel_2, true);
				}
				EnvironManager.instace.en_EnvironState = enumEnvironState.ENVIRON_START;
				GameParameter.instace.isPlaying = true;
				Music.instance.PlayMusic(enumMusikType.MUSIK_THEME_1);
			}
		}
		else
		{
			// A value of 0 marks a player who has not started pumpkin mode before, so help is
			// shown first.
			if(ProFile.str_PlayerData.i_FerstPumpkinStart == 0)
			{
				if(HelpMenuPanel != null)
				{
					NGUITools.SetActive(HelpMenuPanel, true);
				}
				Music.instance.PlayMusic(enumMusikType.MUSIK_NULL);
			}
			else
			{
				GameParameter.instace.isPlaying = true;
				Music.instance.PlayMusic(enumMusikType.MUSIK_THEME_1);
			}
		}
		
		GameParameter.instace.pause = false;
		ProFile.ResetProFile();
	}
}
