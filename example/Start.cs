// The start: registers the scenes, loads Splash and runs the game on commands read from stdin,
// a line each (# starts a comment). README lists the commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Time moves only when a command runs frames: wait runs many, each command that acts runs one, and
/// the rest run none.
/// </summary>
public static class Start
{
	public const float FrameTime = 1f / 60f;

	/// <summary>The optional first argument is the folder for saved data.</summary>
	public static void Main(string[] args)
	{
		// Invariant culture on this thread and on any new one, so Number parses 0.5 with a point
		// and look prints numbers the same way on any machine.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Must come before anything touches ProFile: its static constructor loads both files from
		// this folder on first use.
		if (args.Length > 0)
			Application.persistentDataPath = args[0];
		Scenes.Register();
		SceneManager.LoadScene("Splash");
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Frames(float seconds)
	{
		// Rounds to whole frames: wait 0.5 gives 30 frames, wait 0.01 gives 1, and wait 0.005 or
		// any negative time gives none.
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
			Engine.Frame(FrameTime);
	}

	/// <summary>Runs one command. Every command that acts as the player does runs one frame after it.</summary>
	public static void Run(string line)
	{
		// Drops everything from the first # on, then splits on whitespace (a null separator array
		// means whitespace), so "slider MusicSlider 0.5 # half" becomes three words.
		string[] w = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		string arg = w.Length > 1 ? w[1] : null;
		// A missing word or a malformed number throws here, and neither Run nor Main catches it.
		float Number(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		// click NAME, slider, popup and toggle act on the active object that they name.
		bool named = w[0] == "slider" || w[0] == "popup" || w[0] == "toggle" || (w[0] == "click" && arg != null);
		// GameObject.Find sees only active objects, so a widget on a hidden panel is reported as
		// missing.
		GameObject target = named ? GameObject.Find(arg) : null;
		T Widget<T>() => target.GetComponent<T>();
		if (named && target == null)
		{
			Console.WriteLine("no active object " + arg);
			return;
		}
		// A widget acts within a frame, after the Starts of a scene that has just loaded.
		if (named)
			Engine.StartPending();
		// wait, mouse, touch, look and unknown words return before the closing frame; the other
		// commands fall through to it.
		switch (w[0])
		{
			case "wait": Frames(Number(1)); return;
			case "mouse": Input.SetAxis("Mouse X", Number(1)); return;
			case "touch": Input.SetTouch(Number(1)); return;
			case "look": Look(); return;
			case "press": Input.PressButton(arg); break;
			case "click":
				if (arg == null)
					Input.PressMouse();
				else
					target.SendMessage("OnClick");
				break;
			// UISlider clamps to 0..1 and runs onChange only when the value changes, so "slider
			// MusicSlider 2" sets 1, and repeating a value runs no handler.
			case "slider": Widget<UISlider>().value = Number(2); break;
			case "popup":
				// A player picks only among the list's items.
				UIPopupList popup = Widget<UIPopupList>();
				if (!popup.items.Contains(w[2]))
				{
					Console.WriteLine("no item " + w[2]);
					return;
				}
				popup.value = w[2];
				break;
			// Only the word 1 turns the toggle on; any other word, true included, turns it off.
			case "toggle": Widget<UIToggle>().value = w[2] == "1"; break;
			default: Console.WriteLine("unknown command: " + w[0]); return;
		}
		Engine.Frame(FrameTime);
	}

	/// <summary>
	/// When GameParameter.instace is null, it stops after the plane lines; everything after that
	/// expects the level's Paddle, EnvironManager and Music to exist.
	/// </summary>
	public static void Look()
	{
		Console.WriteLine("time {0:0.00} state {1}", Time.time, EnvironManager.instace != null ? EnvironManager.instace.en_EnvironState.ToString() : "-");
		for (int i = 1; i <= 3; i++)
		{
			GameObject plane = GameObject.Find("SplashPlane_0" + i);
			if (plane == null)
				continue;
			Renderer look = plane.GetComponent<Renderer>();
			// Prints the red channel of the plane's material colour, to at most two decimals.
			Console.WriteLine("plane {0} {1} {2:0.##}", plane.name, look.enabled ? "on" : "off", look.material.color.r);
		}
		GameParameter g = GameParameter.instace;
		if (g == null)
			return;
		Console.WriteLine("game lives {0} coins {1} score {2} level {3} balls {4} enemies {5} bat {6} speed {7} size {8} pause {9} playing {10}",
			g.iLifePoint, g.iCoins, g.iScores, g.iCurentLevel, g.iBallCounter, g.iEnemyCounter, g.iCurentBat, g.fBallSpeed, g.fBallSize, g.pause, g.isPlaying);
		// Tags set in Scenes pick the objects: Ball, Enemy, Bonus and Spell.
		foreach (GameObject ball in GameObject.FindGameObjectsWithTag("Ball"))
			Console.WriteLine("ball {0} velocity {1}", ball.transform.position, ball.GetComponent<Rigidbody>().velocity);
		GameObject paddle = GameObject.Find("Paddle");
		Console.WriteLine("paddle x {0:0.##} angle {1:0.#}", paddle.transform.position.x, paddle.transform.rotation.yAngle);
		foreach (BlockProcessor block in GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<BlockProcessor>()))
			Console.WriteLine("block {0} {1} life {2}", block.name, block.transform.position, block.iNumLife);
		foreach (Bonus bonus in GameObject.FindGameObjectsWithTag("Bonus").Select(b => b.GetComponent<Bonus>()))
			Console.WriteLine("bonus {0} {1}", bonus.en_BonusType, bonus.transform.position);
		foreach (SpellUnit spell in GameObject.FindGameObjectsWithTag("Spell").Select(s => s.GetComponent<SpellUnit>()))
			Console.WriteLine("spell {0} {1}", spell.en_SpellType, spell.transform.position);
		// The room exists only once EnvironManager has started.
		GameObject room = GameObject.Find("EnvironManager").GetComponent<EnvironManager>().m_CurentTempl;
		if (room != null)
			foreach (PharaohGhost ghost in room.GetComponentsInChildren<PharaohGhost>())
				Console.WriteLine("ghost {0} {1}", ghost.en_PharaohState, ghost.transform.position);
		// Active panels in creation order; destroyed entries are skipped.
		Console.WriteLine("panels " + string.Join(" ", Scenes.Panels.Where(p => p != null && p.activeInHierarchy).Select(p => p.name)));
		// GetComponentsInChildren skips inactive objects, so only labels on showing objects print,
		// and of those only enabled ones with alpha above 0.
		foreach (UILabel label in Scenes.Panels.Where(p => p != null).SelectMany(p => p.GetComponentsInChildren<UILabel>()).Where(l => l.enabled && l.alpha > 0))
			Console.WriteLine("label {0}: {1}", label.name, label.text);
		AudioSource music = Music.instance.MusicSource;
		// A source with no clip prints an empty name, and " stopped" is appended when the source
		// is not playing.
		Console.WriteLine("music {0} {1:0.##}{2}", music.clip?.name, music.volume, music.isPlaying ? "" : " stopped");
		Console.WriteLine("profile " + Fields(ProFile.str_PlayerData) + " " + Fields(ProFile.str_ProFileData));
	}

	/// <summary>
	/// Boxes the struct once so every field read sees the same copy, and prints each public field
	/// as name=value.
	/// </summary>
	static string Fields(object data) => string.Join(" ", data.GetType().GetFields().Select(f => f.Name + "=" + f.GetValue(data)));
}
