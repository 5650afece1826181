// Runs the game as the start does: the scenes example/ builds, the stand-in's frames and the
// start's own commands, with what the game prints kept for the tests to read.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	static StringWriter s_Out = new StringWriter();

	/// <summary>What the game printed since the last Load or Clear.</summary>
	public static string Output => s_Out.ToString();
	public static void Clear() => s_Out.GetStringBuilder().Clear();

	public static string NewFolder() => Directory.CreateTempSubdirectory("program-test").FullName;

	/// <summary>A new world with the profile in folder (a new one when null), at the Level_01 menu.</summary>
	public static void Load(string folder = null, string scene = "Level_01")
	{
		Engine.Reset();
		UnityEngine.Random.InitState(7);
		Application.persistentDataPath = folder ?? NewFolder();
		ProFile.LoadProFile();
		s_Out = new StringWriter();
		Console.SetOut(s_Out);
		Scenes.Register();
		SceneManager.LoadScene(scene);
		Start.Frames(0.1f);
	}

	/// <summary>A start with a saved profile at the level given.</summary>
	public static void LoadAtLevel(int level, string folder = null)
	{
		Load(folder ??= NewFolder());
		ProFile.str_PlayerData.iCurentLevel = level;
		ProFile.str_PlayerData.iScoress = 50;
		ProFile.SaveCurentPlayer();
		Load(folder);
	}

	public static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Start.Run(command);
	}

	/// <summary>From the menu at level 0: play, then the intro's button, which serves a ball.</summary>
	public static void Play() => Run("click PlayButton", "click IntroButton", "wait 0.1");

	public static GameParameter Param => GameParameter.instace;
	public static EnvironManager Environ => EnvironManager.instace;
	public static BatManager Bat => Environ.m_BatManager;
	public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
	public static bool Active(string name) => GameObject.Find(name) != null;
	public static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
	public static string Label(string name) => Find<UILabel>(name).text;
	public static AudioSource MusicSource => Music.instance.MusicSource;

	/// <summary>Sends a new ball from a point with a velocity, and plays 0.2 s.</summary>
	public static GameObject Shoot(Vector3 from, Vector3 velocity)
	{
		var ball = (GameObject)UnityEngine.Object.Instantiate(Bat.mBallPrefab, from, Quaternion.identity);
		ball.GetComponent<Rigidbody>().velocity = velocity;
		Run("wait 0.2");
		return ball;
	}

	/// <summary>Sends a ball at a block from 1.5 in front of it.</summary>
	public static GameObject Shoot(BlockProcessor block) => Shoot(block.transform.position - new Vector3(0, 0, 1.5f), new Vector3(0, 0, 10));

	/// <summary>Drops a bonus straight above the paddle, as a broken block does, and waits for the paddle to catch it.</summary>
	public static void Catch(enum_Bonus bonus)
	{
		BonusManager.instace.AddBonus(bonus, Param.vBatGlobalPos + new Vector3(0, 1.1f, 3));
		Run("wait 1.2");
	}
	public static BlockProcessor[] Blocks => GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<BlockProcessor>()).ToArray();
	public static BlockProcessor Block(enumColliderType type) => Blocks.First(b => b.m_Blocks[0].GetComponent<BlockCollider>().en_ColliderType == type);

	/// <summary>Plays for the seconds given, holding the paddle under the lowest ball, a little to one side or the other to aim.</summary>
	public static void Follow(float seconds, Func<bool> until = null)
	{
		for (int i = 0; i < seconds * 60 && (until == null || !until()); i++)
		{
			GameObject ball = GameObject.FindGameObjectsWithTag("Ball").OrderBy(b => b.transform.position.z).FirstOrDefault();
			float gap = ball == null ? 0 : ball.transform.position.x - Param.vBatGlobalPos.x - (float)Math.Sin(i / 50.0);
			Input.SetAxis("Mouse X", Math.Clamp(gap * 6, -1, 1));
			Start.Frames(Start.FrameTime);
		}
		Input.SetAxis("Mouse X", 0);
	}
}
