// The host's part: builds the scenes the game needs, as Unity loads them from its scene files.
// Art and sound are blank placeholders: plain objects, and clips that carry only a name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Every builder here is static and shares two pieces of state, s_Prefabs and Panels, which
/// BuildLevel resets before it creates anything; BuildSplash uses neither.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Root of every template Prefab makes. BuildLevel creates it inactive, so the templates under
	/// it stay inactive in the hierarchy while fields such as PharaohGhost.m_SpellPrefab, which
	/// that script instantiates, point at them.
	/// </summary>
	static Transform s_Prefabs;
	/// <summary>The NGUI panels, for look.</summary>
	public static readonly List<GameObject> Panels = new List<GameObject>();

	/// <summary>
	/// Must run before the first SceneManager.LoadScene, as Start.Main calls it, so that both scene
	/// names have a builder.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Splash", BuildSplash);
		Engine.RegisterScene("Level_01", BuildLevel);
	}

	/// <summary>
	/// Places the object at (x, 0, z) in its parent's space, or at the root when parent is null.
	/// Height is always 0 here, so the camera and the viewport corners set localPosition again
	/// afterwards. A null tag leaves the default tag, and active false makes the object start
	/// inactive.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float z = 0, string tag = null, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, 0, z);
		if (tag != null)
			go.tag = tag;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Adds T, then runs set on it before returning, so callers fill fields inline; anything that
	/// runs inside AddComponent itself still sees those fields at their defaults.
	/// </summary>
	static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	/// <summary>
	/// A box of size x by y by z, centred at centerZ along local z; the paddle's second box uses
	/// centerZ -0.5 to sit half a unit behind its first.
	/// </summary>
	static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger = false, float centerZ = 0) =>
		Add<BoxCollider>(go, b => { b.size = new Vector3(x, y, z); b.isTrigger = trigger; b.center = new Vector3(0, 0, centerZ); });

	/// <summary>
	/// Templates go under s_Prefabs, which BuildLevel sets first; while it is still null, the
	/// object would land at the scene root instead.
	/// </summary>
	static GameObject Prefab(string name, string tag = null) => Make(name, s_Prefabs, tag: tag);

	/// <summary>
	/// One clip per value of E whose integer is at least from, each named after its value.
	/// Enum.GetValues lists values in ascending order, so for values 0 to 4 and from 2 the array
	/// holds the clips for 2, 3 and 4 at indices 0, 1 and 2.
	/// </summary>
	static AudioClip[] Clips<E>(int from = 0) where E : Enum =>
		Enum.GetValues(typeof(E)).Cast<E>().Where(e => Convert.ToInt32(e) >= from).Select(e => new AudioClip(e.ToString())).ToArray();

	/// <summary>
	/// The set lambda runs inside Add while the loop is still on that i, so plane 1 gets an enabled
	/// renderer and planes 2 and 3 get disabled ones.
	/// </summary>
	static void BuildSplash()
	{
		Add<SplashScreen>(Make("SplashScreen"));
		// SplashScreen turns planes 2 and 3 on in their turn.
		for (int i = 1; i <= 3; i++)
			Add<Renderer>(Make("SplashPlane_0" + i), r => r.enabled = i == 1);
	}

	/// <summary>
	/// The order follows what each step needs: Panels and s_Prefabs are reset before any Panel or
	/// Prefab call, the spell template is built before the temples, the ball before the paddle, and
	/// EnvironManager before BuildUI wires its panels and button calls.
	/// </summary>
	static void BuildLevel()
	{
		// Drops the previous build's panels so look reports only this scene's.
		Panels.Clear();
		s_Prefabs = Make("Prefabs", active: false).transform;
		// 20 is also the depth Temple gives each room, with its door at z 19.5.
		Add<GameParameter>(Make("GameParameter"), g => g.fLevelStepZ = 20);

		GameObject player = Make("PlayerManager");
		Add<PlayerManager>(player);
		GameObject camera = Make("Main Camera", player.transform, tag: "MainCamera");
		// Twenty units up and eight ahead of PlayerManager, which it moves with as a child; the 90
		// degree turn about x points the camera straight down.
		camera.transform.localPosition = new Vector3(0, 20, 8);
		camera.transform.localRotation = Quaternion.Euler(90, 0, 0);
		Add<Camera>(camera);

		// SoundManager gets a clip for every enumSoundType, and the camera's transform as the
		// listener position.
		Add<SoundManager>(Make("SoundManager"), s => { s.SoundClip = Clips<enumSoundType>(); s.v_ListnerPos = camera.transform; });
		// Only music types from MUSIK_MENU upward get clips, so the first clip is MUSIK_MENU's.
		Add<Music>(Make("Music"), m => m.MusicClip = Clips<enumMusikType>((int)enumMusikType.MUSIK_MENU));
		// One effect template per EnumEffectType name, each under the Prefabs root and given a
		// DestroyEffect time of 1.
		Add<EffectManager>(Make("EffectManager"), m => m.EffectPrefab = Enum.GetNames(typeof(EnumEffectType))
			.Select(n => { GameObject fx = Prefab(n); Add<DestroyEffect>(fx, d => d.time = 1f); return fx; }).ToArray());
		// Range(0, BONUS_LAST) stops before BONUS_LAST, so there is one falling template per bonus
		// value below it, at the index equal to that value.
		Add<BonusManager>(Make("BonusManager"), m => m.m_BonusList = Enumerable.Range(0, (int)enum_Bonus.BONUS_LAST)
			.Select(i => Falling<Bonus>(((enum_Bonus)i).ToString(), "Bonus")).ToArray());
		// One spell template, shared by the ghost of every temple.
		GameObject spell = Falling<SpellUnit>("Spell", "Spell");
		GameObject ball = Ball();
		// Eight temple templates with six sub-levels each, as EnvironManager's comments describe the scene.
		GameObject[] temples = Enumerable.Range(1, 8).Select(i => Temple("Temple_0" + i, spell)).ToArray();

		EnvironManager environ = Add<EnvironManager>(Make("EnvironManager"), e =>
		{
			e.m_TemplPrefabList = temples;
			// 48 block templates, eight temples times six sub-levels; the "00" format pads to two
			// digits, giving Blocks_01 to Blocks_48.
			e.m_BlocksPrefabList = Enumerable.Range(1, 48).Select(i => Prefab("Blocks_" + i.ToString("00"))).ToArray();
		});
		environ.m_BatManager = Paddle(ball);
		// BuildUI needs environ to fill its panel fields and to bind the start and result buttons
		// to its methods.
		BuildUI(environ);
		BuildDecor();
	}

	/// <summary>A bonus or a spell: it falls by itself, so its body is kinematic, and the paddle catches it as a trigger.</summary>
	static GameObject Falling<T>(string name, string tag) where T : Component
	{
		// Tagged Bonus or Spell, the tags look searches by.
		GameObject go = Prefab(name, tag);
		Add<T>(go);
		Add<Rigidbody>(go, r => r.isKinematic = true);
		// A trigger box 1 wide, 4 tall and 1 deep.
		Box(go, 1, 4, 1, true);
		return go;
	}

	static GameObject Ball()
	{
		GameObject ball = Prefab("Ball", "Ball");
		Add<BallScript>(ball, b =>
		{
			// Of the three children only ColorLight starts active; DestroyerSFX and ColorDark
			// start off.
			b.m_BallDestroyerSFX = Make("DestroyerSFX", ball.transform, active: false);
			b.m_BallColorLight = Make("ColorLight", ball.transform);
			b.m_BallColorDark = Make("ColorDark", ball.transform, active: false);
		});
		// A non-kinematic body with a box collider and a ConstantForce, unlike the kinematic
		// falling templates.
		Add<Rigidbody>(ball);
		Box(ball, 1, 1, 1);
		Add<ConstantForce>(ball);
		return ball;
	}

	/// <summary>
	/// Fourteen types in two rows of seven: index i goes to column i % 7 and row i / 7, so the
	/// spirit jug and the sarcophagus take columns 5 and 6 of the row at z 12.
	/// </summary>
	static readonly enumColliderType[] s_BlockTypes =
	{
		enumColliderType.COLLIDER_STONE, enumColliderType.COLLIDER_METALL, enumColliderType.COLLIDER_WOOD, enumColliderType.COLLIDER_ENERGY,
		enumColliderType.COLLIDER_JUG, enumColliderType.COLLIDER_SPIRIT_JUG, enumColliderType.COLLIDER_SARCOPFAGUS,
		enumColliderType.COLLIDER_STONE, enumColliderType.COLLIDER_METALL, enumColliderType.COLLIDER_WOOD, enumColliderType.COLLIDER_ENERGY,
		enumColliderType.COLLIDER_JUG, enumColliderType.COLLIDER_STONE, enumColliderType.COLLIDER_WOOD
	};

	/// <summary>A room 20 deep: side walls, a door at the far end, two rows of blocks and a sleeping ghost.</summary>
	static GameObject Temple(string name, GameObject spell)
	{
		GameObject temple = Prefab(name);
		// Walls are 22 long and centred at z 10, so they span z -1 to 21, past the door at 19.5.
		Box(Make("WallLeft", temple.transform, -8.5f, 10), 1, 2, 22);
		Box(Make("WallRight", temple.transform, 8.5f, 10), 1, 2, 22);
		GameObject door = Make("Door", temple.transform, 0, 19.5f);
		// 18 wide, the door spans x -9 to 9, out to the outer faces of both walls.
		Box(door, 18, 2, 1);
		Add<TemplManager>(temple, t => t.m_Door = door);
		// The ghost starts inactive at z 17, beyond the blocks; PharaohGhost.SetGhostActive shows
		// it later.
		GameObject ghost = Make("Ghost", temple.transform, 0, 17, active: false);
		Add<PharaohGhost>(ghost, g => g.m_SpellPrefab = spell);

		for (int i = 0; i < s_BlockTypes.Length; i++)
		{
			// x = -6 + 2 * (i % 7) runs from -6 to 6, and z is 12 or 14; for i = 9 that gives x
			// -2, z 14, name Block_10. The Enemy tag is what look searches by.
			GameObject block = Make("Block_" + (i + 1).ToString("00"), temple.transform, -6 + 2 * (i % 7), 12 + 2 * (i / 7), "Enemy");
			enumColliderType type = s_BlockTypes[i];
			Add<BlockProcessor>(block, b =>
			{
				// 1 + i % 3 stages, so the count cycles 1, 2, 3 along the list: i = 9 gets one
				// stage, i = 10 two. Each stage points back to its block and carries the block's
				// type.
				b.m_Blocks = Enumerable.Range(0, 1 + i % 3).Select(s =>
				{
					GameObject stage = Make("Stage_" + s, block.transform);
					Box(stage, 1.8f, 1, 0.8f);
					Add<BlockCollider>(stage, c => { c.mParentObj = block; c.en_ColliderType = type; c.iChangeLife = 1; });
					return stage;
				}).ToArray();
				// Bonuses cycle through the values below BONUS_LAST by index.
				b.en_CurentBonus = (enum_Bonus)(i % (int)enum_Bonus.BONUS_LAST);
				b.bRandomRotateZ = type == enumColliderType.COLLIDER_STONE;
				// Spirit jugs and sarcophagi, indices 5 and 6, are linked to this temple's ghost.
				if (type == enumColliderType.COLLIDER_SPIRIT_JUG || type == enumColliderType.COLLIDER_SARCOPFAGUS)
					b.mInfluenceObj = ghost;
			});
		}
		return temple;
	}

	static BatManager Paddle(GameObject ball)
	{
		// At the scene root, one unit forward, outside the Prefabs root.
		GameObject paddle = Make("Paddle", null, 0, 1);
		Box(paddle, 3, 2, 0.5f);
		// A second box of the same size, half a unit behind the first; BatManager keeps it as
		// m_AdditCollider.
		BoxCollider addit = Box(paddle, 3, 2, 0.5f, centerZ: -0.5f);
		ParticleSystem Particles(string name) => Add<ParticleSystem>(Make(name, paddle.transform));
		return Add<BatManager>(paddle, b =>
		{
			// Five bat sizes, each with its own child named by index, so Bat_0 has size 1.5 and
			// Bat_4 has size 5.
			b.str_PlayerBat = new[] { 1.5f, 2f, 3f, 4f, 5f }.Select((size, i) => new structPlayerBat { m_Bat = Make("Bat_" + i, paddle.transform), fBatSize = size }).ToArray();
			b.m_AdditCollider = addit;
			b.mBallPrefab = ball;
			b.playerVelocity = 10;
			b.m_DarkCloud = Particles("DarkCloud");
			b.m_GreenFog = Particles("GreenFog");
			b.m_BlueFog = Particles("BlueFog");
		});
	}

	static GameObject Panel(string name, bool active = false)
	{
		// Panels start inactive unless asked, and each is recorded for look.
		GameObject panel = Make(name, active: active);
		Panels.Add(panel);
		return panel;
	}

	static UILabel Label(string name, GameObject parent, string text = "") => Add<UILabel>(Make(name, parent.transform), l => l.text = text);

	/// <summary>A button: NGUI_OpenPanel swaps panels when there are some to swap, and UIButton calls the rest.</summary>
	static GameObject Button(string name, GameObject parent, GameObject open = null, GameObject close = null, params EventDelegate.Callback[] calls)
	{
		GameObject button = Make(name, parent.transform);
		// NGUI_OpenPanel is added only when the button opens or closes a panel; with neither, the
		// button only runs calls.
		if (open != null || close != null)
			Add<NGUI_OpenPanel>(button, p => { p.OpenPanel = open; p.ClosePanel = close; });
		// Each call becomes one onClick entry, run in the order given; with no calls, onClick
		// stays empty.
		Add<UIButton>(button, b => b.onClick.AddRange(calls.Select(c => new EventDelegate(c))));
		return button;
	}

	/// <summary>
	/// script receives the new widget's object, may add its handler component there, and returns
	/// the method that onChange will run.
	/// </summary>
	static T Widget<T>(string name, GameObject parent, Func<GameObject, EventDelegate.Callback> script) where T : Component
	{
		GameObject go = Make(name, parent.transform);
		T widget = Add<T>(go);
		// T must have a public field named onChange that holds a List<EventDelegate>, as UISlider,
		// UIPopupList and UIToggle do; for any other T, GetField returns null and GetValue then
		// fails.
		var onChange = (List<EventDelegate>)typeof(T).GetField("onChange").GetValue(widget);
		onChange.Add(new EventDelegate(script(go)));
		return widget;
	}

	static void BuildUI(EnvironManager environ)
	{
		Add<SetMenuSoundVolume>(Make("UI Root"));
		// Only MainMenu and, below, GameBar start active; every other panel starts hidden.
		GameObject menu = Panel("MainMenu", true), options = Panel("Options"), market = Panel("Market"), levels = Panel("LevelSelect");
		GameObject intro = Panel("Intro"), levelStart = Panel("LevelStart"), hud = Panel("Hud"), help = Panel("Help"), pause = Panel("Pause");
		GameObject results = Panel("Results"), ending = Panel("Ending"), demo = Panel("Demo");
		environ.HudMenuPause = hud;
		environ.HelpMenuPanel = help;
		environ.EndingMenuPause = pause;
		environ.ResultMenuPanel = results;
		environ.EndingMenuPanel = ending;
		environ.Panel_DemoMode = demo;
		Label("PauseLabel", pause, "Pause");
		Label("DemoLabel", demo, "Demo");

		GameObject bar = Panel("GameBar", true);
		// Indexed by enumOpenPanel. Slot 0 has no panel, so GameBarManager.BackPanel at the
		// default value hides nothing, and the loop below starts at 1.
		GameObject[] openPanels = { null, options, market, levels };
		Add<GameBarManager>(bar, g =>
		{
			g.LifeLabel = Label("Lives", bar);
			g.CoinLabel = Label("Coins", bar);
			g.ScoreLabel = Label("Score", bar);
			g.LevelLabel = Label("Level", bar);
			g.TopScoreLabel = Label("TopScore", bar);
			g.m_OpenPanelList = openPanels;
			// The back button sits on the game bar and calls this GameBarManager's BackPanel.
			Button("BackButton", bar, calls: g.BackPanel);
		});

		GameObject pumpkinHelp = Panel("PumpkinHelp");
		// Each play button closes its own parent panel and is handed the level start, intro and
		// pumpkin help panels.
		void TapToPlay(string name, GameObject parent, enumGameMode mode) => Add<NGUI_TapToPlay>(Make(name, parent.transform), t =>
		{
			t.en_GameMode = mode;
			t.OpenMenuPanel_1 = levelStart;
			t.IntroMenuPanel = intro;
			t.HelpMenuPanel = pumpkinHelp;
			t.CloseMenuPanel = parent;
		});
		TapToPlay("PlayButton", menu, enumGameMode.GAME_MODE_NORMAL);
		TapToPlay("PumpkinButton", menu, enumGameMode.GAME_MODE_PUMPKIN);
		// The first pumpkin start shows this help; its button closes it and starts again, now past the help.
		TapToPlay("PumpkinHelpButton", pumpkinHelp, enumGameMode.GAME_MODE_PUMPKIN);
		// One menu button per filled slot, named after its panel: OptionsButton, MarketButton and
		// LevelSelectButton. type equals i, so OpenPanel is openPanels[i].
		for (int i = 1; i < openPanels.Length; i++)
		{
			enumOpenPanel type = (enumOpenPanel)i;
			Add<NGUI_OpenPanel>(Make(openPanels[i].name + "Button", menu.transform), p =>
			{
				p.OpenPanel = openPanels[(int)type];
				p.ClosePanel = menu;
				p.en_OpenPanelType = type;
				p.iMemoryPanel = 1;
			});
		}
		Add<NGUI_OpenUrl>(Make("WebButton", menu.transform), u => u.sUrlAdress = "https://www.example.com/");

		// Each handler component lives on its widget's object and runs from that widget's
		// onChange, so setting value from a command reaches it.
		Widget<UISlider>("MusicSlider", options, go => Add<NGUI_OptionsMusicVol>(go).OnValueChange);
		Widget<UISlider>("SoundSlider", options, go => Add<NGUI_OptionsSoundVol>(go).OnValueChange);
		UILabel resolution = Label("Resolution", options);
		// The popup's handler writes into the Resolution label made just above.
		Widget<UIPopupList>("ResolutionPopup", options, go => Add<NGUI_PopUp_Resolution>(go, p => p.l_CurentResolution = resolution).OnSelectionChange);
		Widget<UIToggle>("FullScreenToggle", options, go => Add<NGUI_TogleFullScreen>(go).OnValueChange);

		// Seven level-set buttons, LevelSet_01 to LevelSet_07, one for each of the seven entries
		// NGUI_ChangeLevel.CheckEnableLevel checks.
		Add<NGUI_ChangeLevel>(levels, c => c.m_LevelButtons = Enumerable.Range(1, 7).Select(i => Make("LevelSet_0" + i, levels.transform)).ToArray());

		// Intro and level start both open the Hud, close their own panel and call SetStartLevel;
		// the help button only closes help, and the ending button returns to MainMenu.
		Button("IntroButton", intro, hud, intro, environ.SetStartLevel);
		Button("StartButton", levelStart, hud, levelStart, environ.SetStartLevel);
		Button("HelpButton", help, close: help);
		Button("EndingButton", ending, menu, ending);

		Add<NGUI_MenuResults>(results, r =>
		{
			r.TopScoreLabel = Label("ResultTopScore", results);
			r.ScoreLabel = Label("ResultScore", results);
			r.DestroyBlockLabel = Label("ResultBlocks", results);
			r.CoinLabel = Label("ResultCoins", results);
			r.GhostLabel = Label("ResultGhosts", results);
			r.NewTopScoreLabel = Label("NewTopScore", results, "New top score!");
			// Each label sits on its button's object, under results, so look still finds it among
			// the panel's children. Play only closes results and calls SetWinLevel; Ok also opens
			// MainMenu and calls SetLoseLevel, then DeleteOldTempl.
			r.LabelPlay = Label("LabelPlay", Button("ResultsPlay", results, null, results, environ.SetWinLevel), "Play");
			r.LabelOk = Label("LabelOk", Button("ResultsOk", results, menu, results, environ.SetLoseLevel, environ.DeleteOldTempl), "Ok");
			r.OpenMenuPanel_1 = hud;
			r.OpenMenuPanel_2 = help;
		});
	}

	static void BuildDecor()
	{
		GameObject torch = Make("Torch");
		Add<MeshFilter>(torch).mesh.vertices = new Vector3[4];
		Add<Renderer>(torch);
		Add<AnimatedMeshUV>(torch);
		GameObject water = Make("Water");
		Add<Renderer>(water);
		Add<AnimatedTextureUV>(water);
		Add<BillBoard>(Make("Flare"));
		GameObject lamp = Make("Lamp");
		// The Light is added inside set, so it is added after LightFlicker and handed to it as
		// m_CurentLight.
		Add<LightFlicker>(lamp, f => f.m_CurentLight = Add<Light>(lamp));
		Add<FirePlace_01>(Make("FirePlace"));
		Add<ParticleFX01.Rotating>(Make("Spinner"), r => r.rotationSpeed = new Vector3(0, 90, 0));
		GameObject sparks = Make("Sparks");
		Add<ScaleEmiter>(sparks, s =>
		{
			// One emitter child with sizes 1 to 2, moving up along local y, with a scale of 0.5.
			s.particleEmitters = new[] { Add<ParticleEmitter>(Make("Emitter", sparks.transform), e => { e.minSize = 1; e.maxSize = 2; e.localVelocity = new Vector3(0, 1, 0); }) };
			s.fScale = 0.5f;
		});
		GameObject view = Make("Viewport");
		Add<Camera>(view);
		Add<UIViewport>(view, v =>
		{
			// Make places at (x, 0, z), so both corners are moved again to their heights: TopLeft
			// at (-4, 22), BottomRight at (4, 18), a rectangle 8 wide and 4 tall.
			v.topLeft = Make("TopLeft", view.transform, -4).transform;
			v.topLeft.localPosition = new Vector3(-4, 22, 0);
			v.bottomRight = Make("BottomRight", view.transform).transform;
			v.bottomRight.localPosition = new Vector3(4, 18, 0);
		});
		Add<ScreenFader>(Make("Fader"));
		GameObject ads = Make("Ads");
		Add<AdMob_Banner>(ads);
		Add<AdMob_Interstitial>(ads);
	}
}
