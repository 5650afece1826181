// One test a job of shared/JOBS.md, through the scenes example/ builds and the start's commands.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
	/// <summary>
	/// The splash shows its three planes one at a time: the first at 1 s, the second at 7 s, the
	/// third at 13 s. Level_01 loads between 17.9 and 18.2 s. On a second load, a single click
	/// loads the level at once.
	/// </summary>
	[Fact]
	public void SplashShowsThreePlanesThenLoadsTheLevelOrSkipsOnAClick()
	{
		Game.Load(scene: "Splash");
		// Reports the planes whose renderers are on as three digits; for example, "010" means only
		// the second is shown.
		string Planes() => string.Concat(new[] { 1, 2, 3 }.Select(i => Game.Find<Renderer>("SplashPlane_0" + i).enabled ? "1" : "0"));
		Game.Run("wait 1");
		Assert.Equal("100", Planes());
		Game.Run("wait 6");
		Assert.Equal("010", Planes());
		// By 7 s the second plane's colour has risen above black.
		Assert.True(Game.Find<Renderer>("SplashPlane_02").material.color.r > 0);
		Game.Run("wait 6");
		Assert.Equal("001", Planes());
		Game.Run("wait 4.9");
		Assert.DoesNotContain("scene Level_01", Game.Output);
		Game.Run("wait 0.3");
		// Together with the 4.9 s wait, this pins the load between 17.9 and 18.2 s after the
		// splash began.
		Assert.Contains("scene Level_01", Game.Output);

		Game.Load(scene: "Splash");
		Game.Run("click");
		Assert.Contains("scene Level_01", Game.Output);
	}

	[Fact]
	public void MenuStartAtLevelZeroOpensTheIntroAndFadesTheMusic()
	{
		Game.Load();
		Game.Run("click PlayButton");
		Assert.False(Game.Active("MainMenu"));
		Assert.True(Game.Active("Intro"));
		// The profile starts at level 0 but the intro shows "1", so the label counts from one.
		Assert.Equal("1", Game.Label("Level"));
		Assert.Equal("4", Game.Label("Lives"));
		Game.Run("wait 2.1");
		Assert.False(Game.MusicSource.isPlaying);
	}

	[Fact]
	public void ServeLaunchAndLoseABall()
	{
		Game.Load();
		Game.Play();
		Assert.True(Game.Active("Help"));
		Assert.Equal(enumEnvironState.ENVIRON_PLAY, Game.Environ.en_EnvironState);
		GameObject ball = Game.Tagged("Ball").Single();
		// "touch -1" releases the touch held since "touch 1200".
		Game.Run("wait 2", "touch 1200", "wait 2", "touch -1");
		Assert.Equal(6.5f, Game.Param.vBatGlobalPos.x);
		Assert.Equal(6.5f, ball.transform.position.x);
		Game.Run("mouse 0", "press Fire1", "wait 0.2", "mouse -1");
		Assert.True(ball.GetComponent<Rigidbody>().velocity.z > 9);
		// Five seconds gives the launched ball time to be lost and removed.
		Game.Run("wait 5");
		Assert.True(ball == null);
		Assert.Equal(3, Game.Param.iLifePoint);
		Assert.Equal("3", Game.Label("Lives"));
		Assert.Single(Game.Tagged("Ball"));
	}

	[Fact]
	public void ABallBreaksBlocksStageByStage()
	{
		Game.Load();
		Game.Play();
		Game.Run("wait 2", "press Fire1");
		Game.Follow(30, () => Game.Param.iNeiNeutralizeBlocks > 0 && Game.Blocks.Any(b => b.iNumLife < b.m_Blocks.Length));
		BlockProcessor hit = Game.Blocks.First(b => b.iNumLife < b.m_Blocks.Length);
		Assert.True(hit.m_Blocks[hit.iNumLife - 1].activeSelf);
		Assert.False(hit.m_Blocks[hit.iNumLife].activeSelf);
		Assert.Equal(14 - Game.Param.iNeiNeutralizeBlocks, Game.Param.iEnemyCounter);
		Assert.Contains("sound SOUND_EXPLODE_", Game.Output);
	}

	[Fact]
	public void ACaughtBonusAppliesAndAMissedOneGoes()
	{
		Game.Load();
		Game.Play();
		Game.Catch(enum_Bonus.BONUS_MAX_SIZE);
		Assert.Equal(3, Game.Param.iCurentBat);
		Assert.Contains("sound SOUND_GET_BONUS", Game.Output);
		BonusManager.instace.AddBonus(enum_Bonus.BONUS_MIN_SIZE, new Vector3(7, 1.1f, 4));
		Game.Run("wait 2.5");
		Assert.Empty(Game.Tagged("Bonus"));
		Assert.Equal(3, Game.Param.iCurentBat);
	}

	[Fact]
	public void ASarcophagusRaisesAGhostWhoseSpellsFallAndItsJugKillsIt()
	{
		Game.Load();
		Game.Play();
		Game.Block(enumColliderType.COLLIDER_SARCOPFAGUS).ChangeLife(9, enumColliderType.COLLIDER_SARCOPFAGUS);
		Assert.Contains("sound SOUND_RISE_MUMMY_01", Game.Output);
		PharaohGhost ghost = Game.Environ.m_CurentTempl.GetComponentsInChildren<PharaohGhost>().Single();
		Game.Run("wait 4.1");
		SpellUnit spell = Game.Tagged("Spell").Single().GetComponent<SpellUnit>();
		EnumSpellType type = spell.en_SpellType;
		// Placing the spell just in front of the paddle makes it land on the paddle within the
		// next second.
		spell.transform.position = Game.Param.vBatGlobalPos + new Vector3(0, 0, 2);
		Game.Run("wait 1");
		Assert.True(spell == null);
		Assert.Contains("sound SOUND_GET_SPELL", Game.Output);
		Game.Block(enumColliderType.COLLIDER_SPIRIT_JUG).ChangeLife(9, enumColliderType.COLLIDER_SPIRIT_JUG);
		Game.Run("wait 0.1");
		Assert.True(ghost == null);
		Assert.Equal(1, Game.Param.iGhostCounter);
	}

	[Fact]
	public void ClearingALevelShowsResultsThenPlayScrollsToTheNextRoom()
	{
		Game.Load();
		Game.Play();
		foreach (BlockProcessor block in Game.Blocks.Skip(1))
			block.ChangeLife(9, enumColliderType.COLLIDER_STONE);
		Game.Run("wait 1.9");
		Assert.False(Game.Active("Results"));
		Game.Run("wait 0.2");
		Assert.True(Game.Active("Results"));
		Assert.Contains("music MUSIK_AMBIENT_01", Game.Output);
		Assert.Empty(Game.Blocks);
		Assert.Equal(1, ProFile.str_PlayerData.iCurentLevel);
		Game.Run("wait 3", "click ResultsPlay", "wait 1");
		Assert.Equal(enumEnvironState.ENVIRON_MOVE, Game.Environ.en_EnvironState);
		Game.Run("wait 4");
		Assert.Equal(20, Game.Param.vGlobalShift.z);
		Assert.Equal(22, Game.Tagged("Ball").Single().transform.position.z);
		Assert.True(Game.Active("Hud"));
		Assert.Equal(14, Game.Param.iEnemyCounter);
		Game.Run("wait 1.6");
		Assert.Contains("music MUSIK_THEME_2", Game.Output);
	}

	[Fact]
	public void LosingTheLastBallEndsTheGameAndOkGoesBackToTheMenu()
	{
		Game.LoadAtLevel(1);
		Game.Run("click PlayButton", "click StartButton");
		Game.Param.iLifePoint = 0;
		// Two seconds before launch, then four after, leave time for the ball to be lost.
		Game.Run("wait 2", "press Fire1", "wait 0.2", "mouse 1", "wait 4");
		Assert.Equal(enumEnvironState.ENVIRON_LOOSE, Game.Environ.en_EnvironState);
		Assert.Contains("sound SOUND_LOOSE_GAME_02", Game.Output);
		Assert.True(Game.Active("Results") && Game.Active("ResultsOk"));
		Assert.False(Game.Find<UILabel>("LabelPlay").enabled);
		Assert.Equal(0, ProFile.str_PlayerData.iCurentLevel);
		Assert.Equal(0, ProFile.str_PlayerData.iScoress);
		Game.Run("click ResultsOk", "wait 0.1");
		Assert.Equal(enumEnvironState.ENVIRON_INTRO, Game.Environ.en_EnvironState);
		Assert.Equal(0, Game.Environ.m_CurentTempl.transform.position.z);
		Assert.True(Game.Active("MainMenu"));
	}

	[Fact]
	public void ResultsCountBlocksCoinsAndGhostsIntoTheScoreAndSaveAtOnce()
	{
		string folder = Game.NewFolder();
		Game.Load(folder);
		Game.Play();
		Game.Param.iCoins = 2;
		Game.Param.iGhostCounter = 1;
		foreach (BlockProcessor block in Game.Blocks)
			block.ChangeLife(9, enumColliderType.COLLIDER_STONE);
		Game.Run("wait 2.1");
		Assert.Equal(134, ProFile.str_PlayerData.iTopScores);
		Assert.Equal(2, ProFile.str_PlayerData.iCoins);
		Assert.Contains("134", File.ReadAllText(Path.Combine(folder, "PlayerData.json")));
		Game.Run("wait 0.15");
		Assert.InRange(int.Parse(Game.Label("ResultBlocks")), 1, 13);
		Game.Run("wait 3");
		Assert.Equal("134", Game.Label("ResultScore"));
		Assert.Equal("1", Game.Label("ResultGhosts"));
		Assert.Equal(1f, Game.Find<UILabel>("NewTopScore").alpha);
		// Splitting on the sound name gives one more piece than there are matches, so more than 10
		// pieces means at least 10 counter sounds.
		Assert.True(Game.Output.Split("SOUND_COUNTER").Length > 10);
	}

	[Fact]
	public void CancelPausesAndResumes()
	{
		Game.Load();
		Game.Play();
		Game.Run("wait 2", "press Fire1", "press Cancel");
		Vector3 where = Game.Tagged("Ball").Single().transform.position;
		Game.Run("wait 1");
		Assert.Equal(where, Game.Tagged("Ball").Single().transform.position);
		Assert.True(Game.Active("Pause") && Cursor.visible && Game.Param.pause);
		Game.Run("press Cancel", "wait 0.1");
		Assert.False(Game.Active("Pause") || Game.Param.pause);
		Assert.NotEqual(where, Game.Tagged("Ball").Single().transform.position);
	}

	[Fact]
	public void OptionsAndProgressComeBackAtTheNextStart()
	{
		string folder = Game.NewFolder();
		Game.Load(folder);
		Game.Run("click OptionsButton", "slider MusicSlider 0.5", "click BackButton");
		Game.Play();
		foreach (BlockProcessor block in Game.Blocks)
			block.ChangeLife(9, enumColliderType.COLLIDER_STONE);
		Game.Run("wait 2.1");
		Game.Load(folder);
		Assert.Equal(1, ProFile.str_PlayerData.iCurentLevel);
		Assert.Equal(0.5, ProFile.str_ProFileData.OPTONS_dMusicVol);
		// The parameters also pick up the saved level on load, not only the profile.
		Assert.Equal(1, Game.Param.iCurentLevel);
	}

	[Fact]
	public void MenuMusicPlaysAtStartAndCrossfadesToATheme()
	{
		Game.Load();
		Assert.Contains("music MUSIK_MENU", Game.Output);
		Music.instance.PlayMusic(enumMusikType.MUSIK_THEME_1);
		Game.Run("wait 0.75");
		Assert.InRange(Game.MusicSource.volume, 0.4f, 0.6f);
		Game.Run("wait 0.8");
		Assert.Equal("MUSIK_THEME_1", Game.MusicSource.clip.name);
		Game.Run("wait 2.1");
		Assert.Equal(1f, Game.MusicSource.volume);
	}

	[Fact]
	public void SoundsPlayAtTheChosenVolume()
	{
		Game.Load();
		Game.Run("click OptionsButton", "slider SoundSlider 0.3", "click BackButton");
		Game.Play();
		Game.Catch(enum_Bonus.BONUS_COIN);
		Assert.Contains("sound SOUND_GET_COINS 0.3", Game.Output);
	}

	[Fact]
	public void OptionsSetVolumesResolutionAndFullScreen()
	{
		string folder = Game.NewFolder();
		Game.Load(folder);
		ProFile.str_ProFileData.OPTONS_dSoundVol = 0.4;
		ProFile.SaveProFile();
		Game.Load(folder);
		Assert.Equal(0.4f, NGUITools.soundVolume);
		Game.Run("click OptionsButton", "slider MusicSlider 0.2", "slider SoundSlider 0.7", "popup ResolutionPopup 1600x900", "toggle FullScreenToggle 1");
		Assert.Equal(0.2f, Game.MusicSource.volume);
		Assert.Equal(0.7f, NGUITools.soundVolume);
		Assert.Equal(new[] { "1024x768", "1280x720", "1600x900", "1920x1080" }, Game.Find<UIPopupList>("ResolutionPopup").items);
		// Matching across the newline requires the windowed line and then the full-screen line,
		// one right after the other.
		Assert.Contains("screen 1600x900 window\nscreen 1600x900 fullscreen", Game.Output);
		Assert.Equal("1600x900", Game.Label("Resolution"));
	}

	[Fact]
	public void PanelButtonsSwapPanelsAndTheBackButtonReturns()
	{
		Game.Load();
		ProFile.str_PlayerData.iUnlockLevel_02 = 1;
		Game.Run("click LevelSelectButton");
		Assert.True(Game.Active("LevelSelect") && Game.Active("LevelSet_02"));
		Assert.False(Game.Active("MainMenu") || Game.Active("LevelSet_03"));
		Game.Run("click BackButton");
		Assert.True(Game.Active("MainMenu"));
		Assert.False(Game.Active("LevelSelect"));
		Game.Run("click MarketButton");
		Assert.Equal(1, Game.Param.iUpdateMarket);
	}

	[Fact]
	public void TheWebButtonOpensItsAddress()
	{
		Game.Load();
		Game.Run("click WebButton");
		Assert.Contains("url https://www.example.com/", Game.Output);
	}

	[Fact]
	public void TheGameBarRefreshesWhenFlagged()
	{
		Game.Load();
		ProFile.str_PlayerData.iTopScores = 77;
		Game.Play();
		Assert.Equal("77", Game.Label("TopScore"));
		Game.Catch(enum_Bonus.BONUS_COIN);
		Assert.Equal("1", Game.Label("Coins"));
		Game.Param.iScores = 12;
		Game.Run("wait 0.1");
		Assert.Equal("1", Game.Label("Coins"));
		Assert.Equal("0", Game.Label("Score"));
		Game.Param.iUpdateHut = 1;
		Game.Run("wait 0.1");
		Assert.Equal("12", Game.Label("Score"));
	}

	[Fact]
	public void DecorationsAnimate()
	{
		Game.Load();
		Vector2[] uv = Game.Find<MeshFilter>("Torch").mesh.uv.ToArray();
		Material water = Game.Find<Renderer>("Water").material;
		Vector2 offset = water.GetTextureOffset("_MainTex");
		float intensity = Game.Find<Light>("Lamp").intensity;
		Game.Find<ScreenFader>("Fader").SetFadeIn();
		Game.Run("wait 0.5");
		Assert.NotEqual(uv, Game.Find<MeshFilter>("Torch").mesh.uv);
		Assert.NotEqual(offset, water.GetTextureOffset("_MainTex"));
		Assert.Equal(new Vector2(0.25f, 0.25f), water.GetTextureScale("_MainTex"));
		Assert.NotEqual(intensity, Game.Find<Light>("Lamp").intensity);
		Assert.InRange(Game.Find<Light>("Lamp").intensity, 0.5f, 5f);
		Assert.Equal(Camera.main.transform.rotation, GameObject.Find("Flare").transform.rotation);
		// The last argument of 0 compares to zero decimal places, so the yaw must match 90 ×
		// Time.time to the nearest whole degree.
		Assert.Equal(90 * Time.time, GameObject.Find("Spinner").transform.rotation.yAngle, 0);
		Assert.InRange(Game.Find<ScreenFader>("Fader").fFadeBalance, 0.2f, 0.3f);
		Assert.Equal(new Rect(0.275f, 0.3f, 0.45f, 0.4f), Game.Find<Camera>("Viewport").rect);
		EffectManager.instace.InitEffect(EnumEffectType.FLASH, Vector3.zero);
		Game.Run("wait 0.5");
		// The FLASH effect is still up at 0.5 s and gone by 1.1 s.
		Assert.True(Game.Active("FLASH"));
		Game.Run("wait 0.6");
		Assert.False(Game.Active("FLASH"));
	}
}
