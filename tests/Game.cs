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
