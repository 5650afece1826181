using System.IO;
using UnityEngine;

/// <summary>
/// The saved player: progress in str_PlayerData, options in str_ProFileData. Each is kept in its own
/// file under Application.persistentDataPath and read back by LoadProFile.
/// </summary>
public static class ProFile
{
	[System.Serializable]
	public struct structPlayerData
	{
		public int iCurentLevel;
		public int iCompliteLevel;
		public int iCurentLife;
		public int iScoress;
		public int iTopScores;
		public int iTopPumpkin;
		public int iCoins;
		public int iGameFail;
		public int iGameWiner;
		public int i_FerstPumpkinStart;
		public int iUnlockLevel_02;
		public int iUnlockLevel_03;
		public int iUnlockLevel_04;
		public int iUnlockLevel_05;
		public int iUnlockLevel_06;
		public int iUnlockLevel_07;
	}
	
	[System.Serializable]
	public struct structProFileData
	{
		public double OPTONS_dMusicVol;
		public double OPTONS_dSoundVol;
	}
	
	public static structPlayerData str_PlayerData;
	public static structProFileData str_ProFileData;
	
	static string s_PlayerFile { get { return Path.Combine(Application.persistentDataPath, "PlayerData.json"); } }
	static string s_ProFileFile { get { return Path.Combine(Application.persistentDataPath, "ProFileData.json"); } }
	
	static ProFile()
	{
		LoadProFile();
	}
	
	/// <summary>
	/// With no saved files a new profile starts at level 0 with 4 lives, GameParameter.iLaunchLife's
	/// default, and both volumes at 1.
	/// </summary>
	public static void LoadProFile()
	{
		str_PlayerData = new structPlayerData();
		str_PlayerData.iCurentLife = 4;
		str_ProFileData.OPTONS_dMusicVol = 1.0;
		str_ProFileData.OPTONS_dSoundVol = 1.0;
		
		if(File.Exists(s_PlayerFile))
			str_PlayerData = JsonUtility.FromJson<structPlayerData>(File.ReadAllText(s_PlayerFile));
		if(File.Exists(s_ProFileFile))
			str_ProFileData = JsonUtility.FromJson<structProFileData>(File.ReadAllText(s_ProFileFile));
	}
	
	public static void SaveCurentPlayer()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(s_PlayerFile, JsonUtility.ToJson(str_PlayerData));
	}
	
	public static void SaveProFile()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(s_ProFileFile, JsonUtility.ToJson(str_ProFileData));
	}
	
	/// <summary>
	/// Runs at the end of every QuickStart. The first pumpkin start is recorded and saved, so the help
	/// panel shows only that first time.
	/// </summary>
	public static void ResetProFile()
	{
		if((GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_PUMPKIN)&&(str_PlayerData.i_FerstPumpkinStart == 0))
		{
			str_PlayerData.i_FerstPumpkinStart = 1;
			SaveCurentPlayer();
		}
	}
}
