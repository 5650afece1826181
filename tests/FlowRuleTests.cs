// The rules that winning, losing, the results, the menu start and the music rest on.
using System.Linq;
using UnityEngine;
using Xunit;

public class FlowRuleTests
{
	/// <summary>
	/// Starts from a game saved at level 35 and empties seven rooms in a row by breaking every
	/// block by hand. After each room it checks that set seven is unlocked. The music lines printed
	/// along the way are then read back in order, and the run must end in the win state with the
	/// ending shown and no ball left.
	/// </summary>
	[Fact]
	public void TheLastSetsRoomsUnlockItAndEndTheGame()
	{
		// LoadAtLevel saves level 35 with a running score of 50 and reloads from that folder, so
		// the menu offers the saved game rather than the intro.
		Game.LoadAtLevel(35);
		Game.Run("click PlayButton", "click StartButton", "wait 0.1");
		for (int room = 1; room <= 7; room++)
		{
			Assert.False(Game.Environ.b_GameWinner);
			foreach (BlockProcessor block in Game.Blocks)
				block.ChangeLife(9, enumColliderType.COLLIDER_STONE);
			// Results appear about two seconds after the last block goes (see the next-room test),
			// so six seconds is well past that.
			Game.Run("wait 6");
			Assert.Equal(1, ProFile.str_PlayerData.iUnlockLevel_07);
			Game.Run("click ResultsPlay", "wait 6");
		}
		// Substring(18) drops the 18 characters of "music MUSIK_THEME_", leaving only the number;
		// for example "music MUSIK_THEME_6" becomes "6".
		string[] themes = Game.Output.Split('\n').Where(l => l.StartsWith("music MUSIK_THEME_")).Select(l => l.Substring(18)).ToArray();
		// Seven rooms give seven theme lines: from 2 up to 6, then around to 1 and 2.
		Assert.Equal(new[] { "2", "3", "4", "5", "6", "1", "2" }, themes);
		Assert.True(Game.Environ.b_GameWinner);
		Assert.Equal(1, ProFile.str_PlayerData.iGameWiner);
		// After the win, the saved current level is back at 0.
		Assert.Equal(0, ProFile.str_PlayerData.iCurentLevel);
		Assert.Equal(enumEnvironState.ENVIRON_WIN, Game.Environ.en_EnvironState);
		Assert.True(Game.Active("Ending"));
		Assert.False(Game.Active("Hud"));
		Assert.Empty(Game.Tagged("Ball"));
		// The level select reached from the ending opens on set seven, not set two.
		Game.Run("click EndingButton", "click LevelSelectButton");
		Assert.True(Game.Active("LevelSet_07"));
		Assert.False(Game.Active("LevelSet_02"));
		Assert.DoesNotContain("Exception", Game.Output);
	}

	/// <summary>
	/// With one life left and the demo flag set, a loss opens the Demo panel instead of Results and
	/// clears the flag. It counts one failure in both the profile and the parameters, and restores
	/// four lives with play stopped and the cursor unlocked.
	/// </summary>
	[Fact]
	public void ADemoLossShowsTheDemoPanelAndTheNextGameStartsAfresh()
	{
		Game.Load();
		Game.Play();
		Game.Param.iLifePoint = 1;
		Game.Environ.b_DemoComplete = true;
		Game.Environ.LoseGame();
		Assert.True(Game.Active("Demo"));
		Assert.False(Game.Active("Results") || Game.Environ.b_DemoComplete);
		Assert.Equal(1, ProFile.str_PlayerData.iGameFail);
		Assert.Equal(1, Game.Param.iGameFail);
		Assert.Equal(4, Game.Param.iLifePoint);
		Assert.False(Game.Param.isPlaying);
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
	}

	/// <summary>
	/// With a top score of 1000 and a running score of 30, clearing the first room raises the
	/// running score to 44 and leaves the top at 1000. The new-top label stays at alpha 0 and its
	/// sound never plays.
	/// </summary>
	[Fact]
	public void AScoreBelowTheTopKeepsTheTopAndTheRunningScore()
	{
		Game.Load();
		ProFile.str_PlayerData.iTopScores = 1000;
		ProFile.str_PlayerData.iScoress = 30;
		Game.Play();
		foreach (BlockProcessor block in Game.Blocks)
			block.ChangeLife(9, enumColliderType.COLLIDER_STONE);
		Game.Run("wait 6");
		Assert.Equal(1000, ProFile.str_PlayerData.iTopScores);
		Assert.Equal(44, ProFile.str_PlayerData.iScoress);
		Assert.Equal("44", Game.Label("ResultScore"));
		Assert.Equal(0f, Game.Find<UILabel>("NewTopScore").alpha);
		Assert.DoesNotContain("SOUND_GET_NEW_TOP", Game.Output);
	}

	/// <summary>
	/// With level 2 saved, a click skips the splash and PlayButton opens the LevelStart panel
	/// already in the start state. There is no ball until StartButton serves one.
	/// </summary>
	[Fact]
	public void ASavedLevelOpensTheLevelStartPanelWithThemeOne()
	{
		// Played at once after the splash is skipped, before the level's first frame.
		string folder = Game.NewFolder();
		Game.LoadAtLevel(2, folder);
		Game.Load(folder, "Splash");
		Game.Run("click", "click PlayButton");
		Assert.True(Game.Active("LevelStart"));
		Assert.True(Game.Param.isPlaying);
		Assert.Equal(enumEnvironState.ENVIRON_START, Game.Environ.en_EnvironState);
		Game.Run("wait 2");
		Assert.Equal("MUSIK_THEME_1", Game.MusicSource.clip.name);
		Assert.Empty(Game.Tagged("Ball"));
		Game.Run("click StartButton", "wait 0.1");
		// In the next-room test, rooms sit 20 apart in depth and a served ball sits 2 past its
		// room's shift (20 and 22). At level 2 that gives 2 × 20 + 2 = 42.
		Assert.Equal(42, Game.Tagged("Ball").Single().transform.position.z);
	}

	/// <summary>
	/// In a fresh folder, PumpkinButton shows the help with play stopped, and the help button
	/// starts play. Loading again from the same folder skips the help, so the first start is
	/// remembered in the profile folder.
	/// </summary>
	[Fact]
	public void PumpkinModeShowsHelpOnlyOnTheFirstStartAndItsButtonStartsPlay()
	{
		string folder = Game.NewFolder();
		Game.Load(folder);
		Game.Run("click PumpkinButton");
		Assert.True(Game.Active("PumpkinHelp"));
		Assert.False(Game.Param.isPlaying);
		Game.Run("click PumpkinHelpButton", "wait 2");
		Assert.False(Game.Active("PumpkinHelp"));
		Assert.True(Game.Param.isPlaying);
		Assert.Equal("MUSIK_THEME_1", Game.MusicSource.clip.name);
		GameObject ball = Game.Tagged("Ball").Single();
		Game.Run("press Fire1", "wait 0.2");
		// A forward speed above 9 shows that Fire1 launched the ball.
		Assert.True(ball.GetComponent<Rigidbody>().velocity.z > 9);
		Game.Load(folder);
		Game.Run("click PumpkinButton");
		Assert.False(Game.Active("PumpkinHelp"));
		Assert.True(Game.Param.isPlaying);
		// A pumpkin game lost: the results count ends, as in a normal game.
		Game.Param.iLifePoint = 0;
		Game.Run("wait 2", "press Fire1", "wait 0.2", "mouse 1", "wait 5");
		Assert.True(Game.Active("Results"));
		// Clear empties the printed output, so the following second shows whether any counter
		// sound is still playing.
		Game.Clear();
		Game.Run("wait 1");
		Assert.DoesNotContain("SOUND_COUNTER", Game.Output);
	}

	[Fact]
	public void TimedMusicSwapsTracks()
	{
		Game.Load();
		Music.instance.PlayMusic(enumMusikType.MUSIK_NULL);
		Game.Run("wait 2");
		Music.instance.PlayMusic(enumMusikType.MUSIK_THEME_3, enumMusikType.MUSIK_THEME_4);
		Game.Run("wait 183");
		Assert.Equal("MUSIK_THEME_3", Game.MusicSource.clip.name);
		Game.Run("wait 6");
		Assert.Equal("MUSIK_THEME_4", Game.MusicSource.clip.name);
		Game.Run("wait 70");
		Assert.Equal("MUSIK_THEME_3", Game.MusicSource.clip.name);
		// Two tracks asked for while one plays: the crossfade goes to the first, the second follows.
		Music.instance.PlayMusic(enumMusikType.MUSIK_THEME_5, enumMusikType.MUSIK_THEME_6);
		Game.Run("wait 8");
		Assert.Equal("MUSIK_THEME_5", Game.MusicSource.clip.name);
		Game.Run("wait 188");
		Assert.Equal("MUSIK_THEME_6", Game.MusicSource.clip.name);
	}
}
