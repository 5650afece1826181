/*
 * Plays the end-of-round results as an animated tally. ResetPanelMenuResults loads the saved score
 * and coins and copies this round's counts of neutralized blocks, coins and ghosts. It then saves
 * the final result through CheckSaveResults and starts the state machine that Update steps
 * through. Every 0.1 s Update advances the current counter and plays a tick. Blocks are worth 1
 * point, coins 10 and ghosts 100, and each stage snaps the score to its exact running total. When
 * the save set a new top score, the tally ends with a label that shrinks and fades in.
 */
using UnityEngine;

public class NGUI_MenuResults : MonoBehaviour 
{
	/// <summary>
	/// Each PREPARE state sets the step and clears the counter, and the matching COUNT state starts
	/// on the next frame.
	/// </summary>
	private enum enumResultsShow : int
	{
		SHOW_DEFAULT,
		SHOW_PREPARE_TOPSCORES,
		SHOW_COUNT_TOPSCORES,
		SHOW_PREPARE_COINS,
		SHOW_COUNT_COINS,
		SHOW_PREPARE_GHOST,
		SHOW_COUNT_GHOST,
		SHOW_PREPARE_NEW_TOPSCORES,
		SHOW_NEW_TOPSCORES,
	};

	public UILabel TopScoreLabel;
	public UILabel ScoreLabel;
 	public UILabel DestroyBlockLabel;
	public UILabel CoinLabel;
	public UILabel GhostLabel;
	
	public UILabel NewTopScoreLabel;
	public UILabel LabelPlay;
	public UILabel LabelOk;
	public GameObject OpenMenuPanel_1;
	public GameObject OpenMenuPanel_2;
	
	private int iSaveData;
	private int iCurentScore;
	
	/// <summary>
	/// Update does nothing until ResetPanelMenuResults sets this to 1.
	/// </summary>
	private int iMenuResultsShow;
	private enumResultsShow en_ResultsShow;
	
	private int iShowCounter;
	private int iShowCountStep = 1;
	/// <summary>
	/// Each stage aims for about this many ticks, with the step set to total / 8.
	/// </summary>
	private int iNumCountStep = 8;
	private float fShowCountStepTime;
	
	private float fNewFontSize;
	
	private int iUseNewTop;
	
	private int iStartScores;
	private int iCurentScores;
	
	private int iNeiNeutralizeBlocks;
	private int iAllCoins;
	private int iNumCoins;
	private int iNumGhost;
	
	private void Start()
	{
		NewTopScoreLabel.alpha = 0f;
	}
	
	void Update() 
	{
		if(iMenuResultsShow != 1){return;}
		
		switch(en_ResultsShow)
		{
			case enumResultsShow.SHOW_DEFAULT:
				break;
				
			case enumResultsShow.SHOW_PREPARE_TOPSCORES:
			
				if(GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_PUMPKIN)
				{
					iShowCountStep = iNeiNeutralizeBlocks / iNumCountStep;
				}
				else
				{
					iShowCountStep = iNeiNeutralizeBlocks / iNumCountStep;
				}
				
				// With fewer than 8 blocks the division gives 0, so the step is raised to 1.
				if(iShowCountStep < 1){iShowCountStep = 1;}
				fShowCountStepTime = 0;
				iShowCounter = 0;
				en_ResultsShow = enumResultsShow.SHOW_COUNT_TOPSCORES;
				break;
				
			case enumResultsShow.SHOW_COUNT_TOPSCORES:
			
				fShowCountStepTime += Time.deltaTime;
				if(fShowCountStepTime > 0.1f)
				{
					SoundManager.instance.PlaySound(enumSoundType.SOUND_COUNTER);
					
					fShowCountStepTime = 0f;
					iShowCounter += iShowCountStep;
						
					if(GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_PUMPKIN)
					{
						iCurentScores += iShowCountStep;
						// The stage ends only once the counter passes the total. With 50 blocks
						// and step 6 the counter reads 6, 12 … 48 and then 54, so it finishes on
						// the ninth tick.
						if(iShowCounter > iNeiNeutralizeBlocks)
						{
							// Snapping removes the overshoot, so the score is exactly the start
							// value plus one point per block.
							iCurentScores = iStartScores + iNeiNeutralizeBlocks;
							iShowCounter = iNeiNeutralizeBlocks;
							en_ResultsShow = enumResultsShow.SHOW_PREPARE_COINS;
						}
					}
					else
					{
						iCurentScores += iShowCountStep;
						if(iShowCounter > iNeiNeutralizeBlocks)
						{
							iCurentScores = iStartScores + iNeiNeutralizeBlocks;
							iShowCounter = iNeiNeutralizeBlocks;
							en_ResultsShow = enumResultsShow.SHOW_PREPARE_COINS;
						}
					}
					
					ScoreLabel.text = iCurentScores.ToString();
					DestroyBlockLabel.text = iShowCounter.ToString();
				}
				
				break;
				
			case enumResultsShow.SHOW_PREPARE_COINS:
	
				iShowCountStep = iNumCoins / iNumCountStep;
				if(iShowCountStep < 1){iShowCountStep = 1;}
				fShowCountStepTime = 0;
				iShowCounter = 0;
				en_ResultsShow = enumResultsShow.SHOW_COUNT_COINS;
				break;	
				
			case enumResultsShow.SHOW_COUNT_COINS:
			
				int iCurcentCoins = 0;
				fShowCountStepTime += Time.deltaTime;
				if(fShowCountStepTime > 0.1f)
				{
					SoundManager.instance.PlaySound(enumSoundType.SOUND_COUNTER);
					
					fShowCountStepTime = 0f;
					iShowCounter += iShowCountStep;
					
					// Each coin is worth 10 points, matching CheckSaveResults.
					iCurentScores += iShowCountStep * 10;
					
					if(iShowCounter > iNumCoins)
					{
						iShowCounter = iNumCoins;
						iCurentScores = iStartScores + iNeiNeutralizeBlocks + (iNumCoins * 10);
						en_ResultsShow = enumResultsShow.SHOW_PREPARE_GHOST;
					}
					// The coin label shows the profile's earlier coin total plus the coins counted
					// so far.
					iCurcentCoins = iAllCoins + iShowCounter;
					CoinLabel.text = iCurcentCoins.ToString();
					ScoreLabel.text = iCurentScores.ToString();
				}
				break;
				
			case enumResultsShow.SHOW_PREPARE_GHOST:
	
				iShowCountStep = 1;
				fShowCountStepTime = 0;
				iShowCounter = 0;
				en_ResultsShow = enumResultsShow.SHOW_COUNT_GHOST;
				break;		
				
			case enumResultsShow.SHOW_COUNT_GHOST:
			
				fShowCountStepTime += Time.deltaTime;
				if(fShowCountStepTime > 0.1f)
				{
					SoundManager.instance.PlaySound(enumSoundType.SOUND_COUNTER);
					
					// With no ghosts the stage ends on the first tick and counts nothing.
					if(iNumGhost > 0)
					{
						fShowCountStepTime = 0f;
						iShowCounter += iShowCountStep;
						
						iCurentScores += iShowCountStep * 100;
						
						// Equality works here because the step is always 1, so the counter lands
						// exactly on iNumGhost.
						if(iShowCounter == iNumGhost)
						{
							iShowCounter = iNumGhost;
							iCurentScores = iStartScores + iNeiNeutralizeBlocks + (iNumCoins * 10) + (iNumGhost * 100);
							// iUseNewTop comes from CheckSaveResults or CheckPumpkinResults, and
							// it decides whether the new-top animation follows.
							en_ResultsShow = (iUseNewTop == 1) ? enumResultsShow.SHOW_PREPARE_NEW_TOPSCORES : enumResultsShow.SHOW_DEFAULT;
							TopScoreLabel.text = ProFile.str_PlayerData.iTopScores.ToString();
							GameBarManager.instance.UpdateTopScores();
							GameParameter.instace.iUpdateHut = 1;
						}
					}
					else
					{
						en_ResultsShow = (iUseNewTop == 1) ? enumResultsShow.SHOW_PREPARE_NEW_TOPSCORES : enumResultsShow.SHOW_DEFAULT;
						GameBarManager.instance.UpdateTopScores();
						TopScoreLabel.text = ProFile.str_PlayerData.iTopScores.ToString();
						GameParameter.instace.iUpdateHut = 1;
					}
	
					ScoreLabel.text = iCurentScores.ToString();
					GhostLabel.text = iShowCounter.ToString();
				}
				break;
				
			// The count ends here when CheckSaveResults found a new top score.
			case enumResultsShow.SHOW_PREPARE_NEW_TOPSCORES:
			
				// The label starts large at 80 and is still invisible from Start or the reset.
				NewTopScoreLabel.fontSize = 80;
				fNewFontSize = 0f;
				en_ResultsShow = enumResultsShow.SHOW_NEW_TOPSCORES;
				
				SoundManager.instance.PlaySound(enumSoundType.SOUND_GET_NEW_TOP);
	
				if(iUseNewTop == 1)
				{
					if(GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_PUMPKIN)
					{
						TopScoreLabel.text = ProFile.str_PlayerData.iTopScores.ToString();
					}
					else
					{
						TopScoreLabel.text = ProFile.str_PlayerData.iTopScores.ToString();
					}
					GameBarManager.instance.UpdateTopScores();
				}
				
				break;
				
			case enumResultsShow.SHOW_NEW_TOPSCORES:
			
				// Rises from 0 to 1 in about 0.1 s. The font goes from 80 to 44 as alpha goes from
				// 0 to 1; at 0.5 the size is 62.
				fNewFontSize += 10 * Time.deltaTime;
			
				if(fNewFontSize > 1){fNewFontSize = 1;}
				
				NewTopScoreLabel.fontSize = 80 - (int)(fNewFontSize * 36);
				NewTopScoreLabel.alpha = fNewFontSize;
			
				break;
		}
	}
	
	/// <summary>
	/// Copies the round's counts before CheckSaveResults because that method reads them. The labels
	/// are zeroed only after the save so the tally can count up from 0.
	/// </summary>
	public void ResetPanelMenuResults()
	{
		CoinLabel.text = ProFile.str_PlayerData.iCoins.ToString();
		iAllCoins = ProFile.str_PlayerData.iCoins;
		
		// Starting from the saved running score lets CheckSaveResults add this round's points on
		// top of it.
		GameParameter.instace.iScores = ProFile.str_PlayerData.iScoress;
		iCurentScores = ProFile.str_PlayerData.iScoress;
		
		iStartScores = iCurentScores;
		
		iNeiNeutralizeBlocks = GameParameter.instace.iNeiNeutralizeBlocks;
		iNumCoins = GameParameter.instace.iCoins;
		iNumGhost = GameParameter.instace.iGhostCounter;
		
		ScoreLabel.text = iCurentScores.ToString();
		TopScoreLabel.text = ProFile.str_PlayerData.iTopScores.ToString();
		
		// A round with no fail shows Play and keeps the running score. After a fail it shows OK,
		// and iSaveData 1 makes CheckSaveResults store 0 instead.
		if(GameParameter.instace.iGameFail == 0)
		{
			LabelPlay.enabled = true;
			LabelOk.enabled = false;
			iSaveData = 0;
		}
		else
		{
			LabelPlay.enabled = false;
			LabelOk.enabled = true;
			iSaveData = 1;
		}
		
		CheckSaveResults();
		
		DestroyBlockLabel.text = "0";
		CoinLabel.text = "0";
		GhostLabel.text = "0";
		
		iMenuResultsShow = 1;
		en_ResultsShow = enumResultsShow.SHOW_PREPARE_TOPSCORES;
		NewTopScoreLabel.alpha = 0f;
	}
	
	/// <summary>
	/// Final score is the saved score plus blocks plus 10 per coin plus 100 per ghost. For example
	/// 200 + 30 blocks + 4 coins + 1 ghost gives 200 + 30 + 40 + 100 = 370. The top score is
	/// replaced only when the new score is strictly greater. The method then adds the round's
	/// coins, stores the fail flag and life, and writes both profile records.
	/// </summary>
	public void CheckSaveResults()
	{
		iUseNewTop = 0;
	
		iCurentScore = GameParameter.instace.iScores;
		iCurentScore += iNeiNeutralizeBlocks;
		iCurentScore += iNumCoins * 10;
		iCurentScore += iNumGhost * 100;
		
		if(iCurentScore > ProFile.str_PlayerData.iTopScores)
		{
			ProFile.str_PlayerData.iTopScores = iCurentScore;
			iUseNewTop = 1;
		}
		
		if(iSaveData == 1)
		{
			ProFile.str_PlayerData.iScoress = 0;
		}
		else
		{
			ProFile.str_PlayerData.iScoress = iCurentScore;
		}

		ProFile.str_PlayerData.iCoins += GameParameter.instace.iCoins;
		ProFile.str_PlayerData.iGameFail = GameParameter.instace.iGameFail;
		ProFile.str_PlayerData.iCurentLife = GameParameter.instace.iLifePoint;
		
		ProFile.SaveCurentPlayer();
		ProFile.SaveProFile();
		
		// Always leaves iSaveData at 0, so a later CheckPumpkinResults passes its check.
		iSaveData = 0;
	}
	
	/// <summary>
	/// Either panel reference may be unset, so each one is checked before hiding it.
	/// </summary>
	public void HidePanels()
	{
		if(OpenMenuPanel_1 != null)
		{
			NGUITools.SetActive(OpenMenuPanel_1, false);
		}
		
		if(OpenMenuPanel_2 != null)
		{
			NGUITools.SetActive(OpenMenuPanel_2, false);
		}
	}
	
	/// <summary>
	/// Reuses the iCurentScore computed by CheckSaveResults, so it must run after that method. It
	/// compares this score with the pumpkin top score instead of the main one.
	/// </summary>
	public void CheckPumpkinResults()
	{
		iUseNewTop = 0;
		if(iSaveData == 0)
		{	
			if(iCurentScore > ProFile.str_PlayerData.iTopPumpkin)
			{
				ProFile.str_PlayerData.iTopPumpkin = iCurentScore;
				iUseNewTop = 1;
			}
			
			ProFile.SaveCurentPlayer();
			ProFile.SaveProFile();
			iSaveData = 0;
		}
	}
}
