using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static, so the tests share one class and run one at a time.
public partial class GameTests
{
	static void Load(string scene)
	{
		// Calling it again only overwrites the same two dictionary entries.
		Scenes.Register();
		SceneManager.LoadScene(scene);
		Engine.Frame(Program.frameTime);
		// Without this second frame the new scene's behaviours would not yet have run Awake or
		// Start.
		Engine.Frame(Program.frameTime);
	}

	static void Near(Vector2 expected, Vector2 actual)
	{
		// Three decimal places, so small float rounding in the game's maths does not fail a test.
		Assert.Equal(expected.x, actual.x, 3);
		Assert.Equal(expected.y, actual.y, 3);
	}

	static Vector3[] Points(WaveDisplay wave)
	{
		LineRenderer line = wave.GetComponent<LineRenderer>();
		Vector3[] points = new Vector3[line.numPositions];
		for (int i = 0; i < points.Length; i++) points[i] = line.GetPosition(i);
		return points;
	}

	// Drags each gem from where it is onto its shape's target.
	static void SolveLevel()
	{
		Controller c = Controller._;
		// A gem already on its target has a zero move and is skipped below. The scale comes from
		// the drag test, where 100 pixels give 0.4, so the first circle target (0.5, -1) from (0,
		// 0) is a drag of 125 by -250.
		Vector2[] moves = { c.hexTarget - c.hex, c.circTarget - c.circ, c.triTarget - c.tri };
		string[] shapes = { "hexagon", "circle", "triangle" };
		for (int i = 0; i < 3; i++)
			if (moves[i].magnitude > 0) Program.Drag(Program.Jem(shapes[i]), moves[i].x * 250, moves[i].y * 250);
	}

	[Fact]
	public void TitlePlayFadesToWhiteThenLoadsMainOnce()
	{
		Load("titleScene");
		MainMenu menu = Scenes.menu;
		menu.PlayButton();
		Program.Run(0.05f);
		Color during = menu.fadePanel.color;
		// A second press during the fade must leave the colour as it was.
		menu.PlayButton();
		Assert.Equal(during, menu.fadePanel.color);
		// Together 4.9 s after the first press the title scene is still shown; 0.2 s later, at 5.1
		// s, main is active.
		Program.Run(4.85f);
		Assert.Equal("titleScene", SceneManager.GetActiveScene().name);
		Program.Run(0.2f);
		Assert.Equal("main", SceneManager.GetActiveScene().name);
		// The destroyed menu object still holds its last values: fully faded to white and music at
		// zero.
		Assert.Equal(1, menu.fadePanel.color.a, 3);
		Assert.Equal(0, menu.music.volume, 3);
	}

	[Fact]
	public void TitleQuitQuitsAndLogs()
	{
		Load("titleScene");
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// The stub's Debug.Log writes to the console, so the quit message is captured here.
		Console.SetOut(log);
		try { Scenes.menu.Quit(); }
		finally { Console.SetOut(console); }
		Assert.True(Application.isQuitting);
		Assert.Equal("Quit!", log.ToString().Trim());
	}

	[Fact]
	public void MainFadesInAndSetsTheFirstLevel()
	{
		Load("main");
		Controller c = Controller._;
		Assert.Equal(1, c.fadePanel.fadePanel.color.a, 1);
		// Only the circle's target is off centre on the first level; hexagon and triangle start on
		// theirs.
		Near(new Vector2(0.5f, -1), c.circTarget);
		Near(Vector2.zero, c.hexTarget);
		Near(Vector2.zero, c.triTarget);
		foreach (WaveDisplay wave in new[] { c.puzzleWave, c.masterWave, c.hexWave, c.circleWave, c.triWave })
			Assert.Equal(150, Points(wave).Length);
		// A sample away from zero shows the puzzle line is not flat.
		Assert.NotEqual(0, Points(c.puzzleWave)[10].y);
		Program.Run(5);
		Assert.Equal(0, c.fadePanel.fadePanel.color.a);
		Assert.Equal(0.8f, c.fadePanel.music.volume);
	}

	[Fact]
	public void DraggedGemFollowsTheMouseInsideItsRectAndSetsItsShape()
	{
		Load("main");
		Controller c = Controller._;
		JemSlider slider = c.circJem;
		Vector3 start = slider.jem.position;
		// The mouse grabs the gem 10 right and 5 up from its position; moving the mouse by (100,
		// -200) must move the gem by the same amount, keeping that offset.
		Input.mousePosition = new Vector3(start.x + 10, start.y + 5, 0);
		slider.OnPointerDown(new PointerEventData());
		Input.mousePosition = new Vector3(start.x + 110, start.y - 195, 0);
		Engine.Frame(Program.frameTime);
		Near(new Vector2(start.x + 100, start.y - 200), slider.jem.position);
		// The shape value follows a frame later: 100 and -200 pixels at 250 per unit give (0.4,
		// -0.8).
		Engine.Frame(Program.frameTime);
		Near(new Vector2(0.4f, -0.8f), c.circ);
		// The distance to the target (0.5, -1) is the square root of 0.1² + 0.2² = 0.05, and the
		// volume is one minus that distance.
		Assert.Equal(1 - (float)Math.Sqrt(0.05), slider.sound.volume, 3);
		Assert.Equal(2, slider.sound.pitch);
		// Far outside the area the gem stops at the rect's half size, 250, which is the value 1 on
		// each axis.
		Input.mousePosition = new Vector3(start.x + 1000, start.y - 1000, 0);
		Program.Run(2 * Program.frameTime);
		Near(new Vector2(250, -250), slider.jem.anchoredPosition);
		Near(new Vector2(1, -1), c.circ);
		slider.OnPointerUp(new PointerEventData());
		Assert.Equal(0, slider.sound.volume);
	}

	[Fact]
	public void GemGlowsWithinFiveHundredthsOfItsTarget()
	{
		Load("main");
		Controller c = Controller._;
		// The hexagon starts on its target (0, 0), so its glow is on.
		Assert.True(c.hexJem.glowObject.activeSelf);
		Assert.False(c.circJem.glowObject.activeSelf);
		// 135 and -250 pixels give (0.54, -1), 0.04 from the target (0.5, -1) and inside 0.05;
		// five more pixels give 0.56, 0.06 away, and the glow goes off.
		Program.Drag(c.circJem, 135, -250);
		Assert.True(c.circJem.glowObject.activeSelf);
		Program.Drag(c.circJem, 5, 0);
		Assert.False(c.circJem.glowObject.activeSelf);
	}

	[Fact]
	public void SolvedLevelsLeadThroughFourFixedAndOneRandomToTheEnd()
	{
		Load("main");
		Controller c = Controller._;
		// The circle targets of levels two to four; the fifth level's target is random and not
		// checked.
		Vector2[] circTargets = { new Vector2(0, 0), new Vector2(0, 0), new Vector2(0.75f, 0.5f) };
		for (int level = 0; level < 5; level++)
		{
			Vector2 target = c.circTarget;
			SolveLevel();
			// 5.8 s after the solve the old target is still set; by 6.2 s the gems are back at
			// zero and the next level's target is in place.
			Program.Run(5.8f);
			Near(target, c.circTarget);
			Program.Run(0.4f);
			Assert.Equal(Vector2.zero, c.circ);
			Assert.Equal(Vector2.zero, (Vector2)c.hexJem.jem.anchoredPosition);
			if (level < 3) Near(circTargets[level], c.circTarget);
		}
		Assert.Equal("main", SceneManager.GetActiveScene().name);
		// No builder is registered for endScene, so the engine only switches the active name and
		// builds nothing.
		Program.Run(5.1f);
		Assert.Equal("endScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void EscapeReturnsToTitleAndPlayGivesAWorkingController()
	{
		Load("main");
		Controller old = Controller._;
		// The key is down for this one frame and the scene change happens at its end, destroying
		// the old controller, which then compares equal to null.
		Program.PressEscape();
		Assert.Equal("titleScene", SceneManager.GetActiveScene().name);
		Assert.True(old == null);
		Scenes.menu.PlayButton();
		Program.Run(5.1f);
		Assert.Equal("main", SceneManager.GetActiveScene().name);
		Assert.NotSame(old, Controller._);
		Assert.True(Controller._ != null);
		// 125 by -250 pixels lands the circle on the first level's target, so the fresh controller
		// must mark it solved.
		Program.Drag(Controller._.circJem, 125, -250);
		Assert.True(Controller._.circSolved);
	}

	[Fact]
	public void SpriteSortingIsCopiedToParticlesAndLine()
	{
		Load("main");
		// Scenes.MainScene gave the background sprite layer 2 and order 5.
		Renderer particles = Scenes.sorting._particleSystem.GetComponent<Renderer>();
		Assert.Equal(new[] { 2, 5 }, new[] { particles.sortingLayerID, particles.sortingOrder });
		Assert.Equal(new[] { 2, 5 }, new[] { Scenes.sorting._lineRenderer.sortingLayerID, Scenes.sorting._lineRenderer.sortingOrder });
	}

	// Beside each other at first, then over each other with overlapping samples summed.
	static void AssertCombines(WaveCombine combine)
	{
		// The two waves are rebuilt with 1500 samples over the collider's 10 by 4 size and
		// compared with the line.
		Vector2 bounds = combine.GetComponent<BoxCollider2D>().size;
		Vector2[] master = WaveGenerator.GetWave(WaveGenerator.yValMaster, bounds, 1500);
		Vector2[] puzzle = WaveGenerator.GetWave(WaveGenerator.yValPuzzle, bounds, 1500);
		Vector3[] points = Points(combine);
		// More than 2900 points means the two 1500-sample waves are laid end to end, puzzle first
		// and master last.
		Assert.True(points.Length > 2900);
		Assert.Equal(puzzle[0].y, points[0].y, 3);
		Assert.Equal(master[1499].y, points[points.Length - 1].y, 3);
		// After about a second the line holds 1500 points, each the sum of the two waves at the
		// same sample; every 100th is checked.
		Program.Run(1.05f);
		points = Points(combine);
		Assert.Equal(1500, points.Length);
		for (int i = 0; i < 1500; i += 100) Assert.Equal(master[i].y + puzzle[i].y, points[i].y, 3);
	}

	[Fact]
	public void CombineSlidesTheMasterWaveOntoThePuzzleWave()
	{
		Load("main");
		Controller c = Controller._;
		// (0.4, -0.8) is not the target, so the level stays open and the animation is started by
		// hand here.
		Program.Drag(c.circJem, 100, -200);
		c.combineWave.gameObject.SetActive(true);
		c.combineWave.Animate();
		AssertCombines(c.combineWave);
		c.combineWave.gameObject.SetActive(false);

		// A further 25 by -50 brings the circle to (0.5, -1), solving the level; the combine wave
		// then switches itself on after about three seconds, waited for by stepping up to 20 extra
		// frames.
		Program.Drag(c.circJem, 25, -50);
		Program.Run(2.9f);
		for (int i = 0; i < 20 && !c.combineWave.gameObject.activeSelf; i++) Engine.Frame(Program.frameTime);
		Assert.True(c.combineWave.gameObject.activeSelf);
		AssertCombines(c.combineWave);
		// Two seconds after the combine check it has switched itself off again.
		Program.Run(2);
		Assert.False(c.combineWave.gameObject.activeSelf);
	}
}
