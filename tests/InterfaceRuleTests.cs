// The rules that the menus, the room and the looks rest on.
using System.Linq;
using UnityEngine;
using Xunit;

public class InterfaceRuleTests
{
	/// <summary>
	/// Builds a two-level panel state by hand: Options as the second-level root, hidden, with
	/// Market open. The first Back must return to Options with level-one memory. The second Back
	/// must reach the main menu with no memory.
	/// </summary>
	[Fact]
	public void BackReturnsToTheSecondLevelBeforeTheFirst()
	{
		Game.Load();
		GameBarManager bar = GameBarManager.instance;
		GameObject menu = GameObject.Find("MainMenu");
		Game.Run("click OptionsButton");
		GameObject options = GameObject.Find("Options");
		bar.RootPanel_SecondLevel = options;
		NGUITools.SetActive(options, false);
		NGUITools.SetActive(bar.m_OpenPanelList[(int)enumOpenPanel.PANEL_SELECT_MARKET], true);
		// Setting en_OpenPanel by hand makes the bar treat Market as the open panel, as if it had
		// been opened from Options.
		bar.en_OpenPanel = enumOpenPanel.PANEL_SELECT_MARKET;
		Game.Run("click BackButton");
		Assert.True(Game.Active("Options"));
		Assert.False(Game.Active("Market") || Game.Active("MainMenu"));
		Assert.Equal(enumMemoryPanel.PANEL_MEMORY_LEVEL_01, bar.en_MemoryPanel);
		Game.Run("click BackButton");
		Assert.True(menu.activeSelf);
		Assert.False(Game.Active("Options"));
		Assert.Equal(enumMemoryPanel.PANEL_MEMORY_LEVEL_NONE, bar.en_MemoryPanel);
	}

	/// <summary>
	/// Three blocks are broken, the counter is zeroed, and EnemyCount recomputes 11. The count
	/// therefore follows the blocks still in the room: 14 − 3.
	/// </summary>
	[Fact]
	public void EnemyCountCountsTheBlocksLeftInTheRoom()
	{
		Game.Load();
		foreach (BlockProcessor block in Game.Blocks.Take(3))
			block.ChangeLife(9, enumColliderType.COLLIDER_WOOD);
		// This wait lets the broken blocks leave the room before they are counted.
		Game.Run("wait 0.1");
		Game.Param.iEnemyCounter = 0;
		Game.Environ.m_CurentTempl.GetComponent<TemplManager>().EnemyCount();
		Assert.Equal(11, Game.Param.iEnemyCounter);
	}

	[Fact]
	public void SpriteSheetsRunAlongARowThenDownAndWrap()
	{
		Game.Load();
		AnimatedMeshUV torch = Game.Find<AnimatedMeshUV>("Torch");
		torch.iCurentFrame = 5;
		torch.fCurentSwichTime = 0;
		// The cell shown, u 0.5–0.75 and v 0.5–0.75, belongs to frame 6 of a four-by-four sheet,
		// one past the frame set. Its column is 6 mod 4 = 2, in the second row from the top.
		Game.Run("wait 0.11");
		Assert.Equal(new[] { new Vector2(0.5f, 0.5f), new Vector2(0.75f, 0.75f), new Vector2(0.75f, 0.5f), new Vector2(0.5f, 0.75f) },
			Game.Find<MeshFilter>("Torch").mesh.uv);
		torch.iCurentFrame = 15;
		Game.Run("wait 0.11");
		// Frame 15 is the last of sixteen, so the next switch wraps to 0.
		Assert.Equal(0, torch.iCurentFrame);

		AnimatedTextureUV water = Game.Find<AnimatedTextureUV>("Water");
		water.iCurentFrame = 4;
		water.fCurentSwichTime = 0;
		Game.Run("wait 0.11");
		// Set to 4, the water shows frame 5: column 1 gives 0.25 across, and the second row down
		// gives 0.5.
		Assert.Equal(new Vector2(0.25f, 0.5f), Game.Find<Renderer>("Water").material.GetTextureOffset("_MainTex"));
		water.iCurentFrame = 15;
		Game.Run("wait 0.11");
		// Frame 15 wraps to frame 0, the top-left cell, whose offset is (0, 0.75).
		Assert.Equal(new Vector2(0, 0.75f), Game.Find<Renderer>("Water").material.GetTextureOffset("_MainTex"));

		// A sheet four cells across and two down: frame 5 is the second cell of the lower row.
		GameObject wide = new GameObject("Wide");
		// Four vertices give the mesh corners for the sheet's uv to land on.
		wide.AddComponent<MeshFilter>().mesh.vertices = new Vector3[4];
		wide.AddComponent<Renderer>();
		AnimatedMeshUV mesh = wide.AddComponent<AnimatedMeshUV>();
		AnimatedTextureUV sheet = wide.AddComponent<AnimatedTextureUV>();
		mesh.bRandomStartFrame = false;
		mesh.iNumColum = sheet.iNumColum = 2;
		// Set to 4, both components draw frame 5 on the next switch.
		mesh.iCurentFrame = sheet.iCurentFrame = 4;
		Game.Run("wait 0.11");
		Assert.Equal(new[] { new Vector2(0.25f, 0), new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0), new Vector2(0.25f, 0.5f) }, wide.GetComponent<MeshFilter>().mesh.uv);
		Assert.Equal(new Vector2(0.25f, 0), wide.GetComponent<Renderer>().material.GetTextureOffset("_MainTex"));
	}

	[Fact]
	public void ScaleEmiterScalesFromTheFirstValuesEveryTime()
	{
		Game.Load();
		ScaleEmiter sparks = Game.Find<ScaleEmiter>("Sparks");
		ParticleEmitter emitter = sparks.particleEmitters[0];
		sparks.UpdateScale();
		sparks.UpdateScale();
		Assert.Equal(1f, emitter.maxSize);
		Assert.Equal(0.5f, emitter.transform.localScale.x);
		sparks.fScale = 2;
		sparks.UpdateScale();
		Assert.Equal(4f, emitter.maxSize);
		Assert.Equal(2f, emitter.localVelocity.y);
	}

	[Fact]
	public void TheFaderHoldsDarkUntilToldThenFadesOutAndStops()
	{
		Game.Load();
		ScreenFader fader = Game.Find<ScreenFader>("Fader");
		fader.SetFadeIn();
		Game.Run("wait 2.1");
		Assert.Equal(ScreenFader.enumScreenFadeState.SCREEN_FADE_DARK, fader.en_FadeState);
		Game.Run("wait 1");
		Assert.Equal(1f, fader.fFadeBalance);
		fader.SetFadeOut();
		float start = Time.time;
		// Stepping one frame at a time times the fade-out to within a frame.
		while (fader.en_FadeState == ScreenFader.enumScreenFadeState.SCREEN_FADE_OUT)
			Start.Frames(Start.FrameTime);
		Assert.InRange(Time.time - start, 1.95f, 2.05f);
		Assert.Equal(ScreenFader.enumScreenFadeState.SCREEN_FADE_COMPLITE, fader.en_FadeState);
		Start.Frames(Start.FrameTime);
		Assert.Equal(ScreenFader.enumScreenFadeState.SCREEN_FADE_DISABLE, fader.en_FadeState);
		Assert.Equal(0f, fader.fFadeBalance);
	}
}
