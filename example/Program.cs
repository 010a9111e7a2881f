// The start: does the Unity engine's part for the game's scripts. It runs the frames at 1/60 s and
// reads the player's commands, one a line, from standard input: play, quit, drag SHAPE DX DY,
// key escape, wait SECONDS. After each it prints what the screen would show.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Program
{
	public const float frameTime = 1 / 60f;

	public static void Main()
	{
		Scenes.Register();
		SceneManager.LoadScene("titleScene");
		Engine.Frame(frameTime);
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
		{
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) continue;
			if (word[0] == "play" && Scenes.menu != null) Scenes.menu.PlayButton();
			else if (word[0] == "quit" && Scenes.menu != null) Scenes.menu.Quit();
			else if (word[0] == "drag" && Controller._ != null) Drag(Jem(word[1]), float.Parse(word[2]), float.Parse(word[3]));
			else if (word[0] == "key") PressEscape();
			else if (word[0] == "wait") Run(float.Parse(word[1]));
			Console.WriteLine(Screen());
		}
	}

	public static void Run(float seconds)
	{
		for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--) Engine.Frame(frameTime);
	}

	public static void PressEscape()
	{
		Input.keysDown.Add(KeyCode.Escape);
		Engine.Frame(frameTime);
	}

	public static JemSlider Jem(string shape)
	{
		return shape == "hexagon" ? Controller._.hexJem : shape == "circle" ? Controller._.circJem : Controller._.triJem;
	}

	// Grabs the gem where it is, moves the mouse by dx, dy over ten frames, holds it five, releases.
	public static void Drag(JemSlider slider, float dx, float dy)
	{
		Vector3 start = slider.jem.position;
		Input.mousePosition = start;
		slider.OnPointerDown(new PointerEventData());
		for (int i = 1; i <= 10; i++)
		{
			Input.mousePosition = new Vector3(start.x + dx * i / 10, start.y + dy * i / 10, 0);
			Engine.Frame(frameTime);
		}
		Run(5 * frameTime);
		slider.OnPointerUp(new PointerEventData());
	}

	public static string Screen()
	{
		string scene = SceneManager.GetActiveScene().name;
		if (scene == "titleScene")
			return string.Format("titleScene | fade {0:F2} music {1:F2}", Scenes.menu.fadePanel.color.a, Scenes.menu.music.volume);
		Controller c = Controller._;
		if (scene != "main" || c == null) return scene;
		return string.Format("main | {0} | {1} | {2} | fade {3:F2} music {4:F2} | master {5} puzzle {6}",
			Shape("hexagon", c.hex, c.hexTarget, c.hexSolved, c.hexJem),
			Shape("circle", c.circ, c.circTarget, c.circSolved, c.circJem),
			Shape("triangle", c.tri, c.triTarget, c.triSolved, c.triJem),
			c.fadePanel.fadePanel.color.a, c.fadePanel.music.volume,
			c.masterWave.GetComponent<LineRenderer>().numPositions, c.puzzleWave.GetComponent<LineRenderer>().numPositions);
	}

	static string Shape(string name, Vector2 value, Vector2 target, bool solved, JemSlider slider)
	{
		return string.Format("{0} {1} target {2} {3}, glow {4}, sound {5:F2} pitch {6:F2}", name, value, target,
			solved ? "solved" : "open", slider.glowObject.activeSelf ? "on" : "off", slider.sound.volume, slider.sound.pitch);
	}
}
