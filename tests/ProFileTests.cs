/*
 * Checks a save-and-reload round trip: values saved with SaveCurentPlayer and SaveProFile must
 * come back from LoadProFile after the in-memory copies are cleared.
 */
using Xunit;

public class ProFileTests
{
	[Fact]
	public void SavedDataComesBackAndANewProfileStartsAtLevelZero()
	{
		Game.Load();
		Assert.Equal(0, ProFile.str_PlayerData.iCurentLevel);
		Assert.Equal(4, ProFile.str_PlayerData.iCurentLife);
		Assert.Equal(1.0, ProFile.str_ProFileData.OPTONS_dMusicVol);
		Assert.Equal(1.0, ProFile.str_ProFileData.OPTONS_dSoundVol);

		// Level 3 and music volume 0.25 differ from the defaults asserted above, so a reload that
		// only yields defaults fails.
		ProFile.str_PlayerData.iCurentLevel = 3;
		ProFile.str_PlayerData.iTopScores = 250;
		ProFile.str_PlayerData.iUnlockLevel_02 = 1;
		ProFile.str_ProFileData.OPTONS_dMusicVol = 0.25;
		ProFile.SaveCurentPlayer();
		ProFile.SaveProFile();
		// Clearing the in-memory data here means the asserts below pass only if LoadProFile
		// restores the saved values.
		ProFile.str_PlayerData = new ProFile.structPlayerData();
		ProFile.str_ProFileData.OPTONS_dMusicVol = 1;

		ProFile.LoadProFile();
		Assert.Equal(3, ProFile.str_PlayerData.iCurentLevel);
		Assert.Equal(250, ProFile.str_PlayerData.iTopScores);
		Assert.Equal(1, ProFile.str_PlayerData.iUnlockLevel_02);
		Assert.Equal(0.25, ProFile.str_ProFileData.OPTONS_dMusicVol);
	}
}
