using UnityEngine;

/// <summary>
/// The level-select panel: the first level set's button always shows, each later one only once the
/// profile has unlocked it.
/// </summary>
public class NGUI_ChangeLevel : MonoBehaviour 
{
	// One button per level set, 01 to 07.
	public GameObject[] m_LevelButtons;
	
	public void CheckEnableLevel()
	{
		int[] iUnlockLevel = 
		{
			1,
			ProFile.str_PlayerData.iUnlockLevel_02,
			ProFile.str_PlayerData.iUnlockLevel_03,
			ProFile.str_PlayerData.iUnlockLevel_04,
			ProFile.str_PlayerData.iUnlockLevel_05,
			ProFile.str_PlayerData.iUnlockLevel_06,
			ProFile.str_PlayerData.iUnlockLevel_07
		};
		
		for(int i = 0; i < m_LevelButtons.Length; i++)
		{
			NGUITools.SetActive(m_LevelButtons[i], iUnlockLevel[i] == 1);
		}
	}
}
