// The host's part: builds in code the scenes that the Unity editor would hold, with every field wired.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two registered scenes in code. A builder only runs from Engine.Frame at the end of a
/// frame that asked for its scene, after all older objects were marked destroyed, so menu and
/// sorting point at the objects of the latest title and main builds for Program and the tests to
/// read.
/// </summary>
public static class Scenes
{
	public static MainMenu menu;
	public static ForceSpriteSorting sorting;

	public static void Register()
	{
		Engine.scenes["titleScene"] = TitleScene;
		Engine.scenes["main"] = MainScene;
	}

	/// <summary>
	/// Each new GameObject adds itself to the engine's object list, so a behaviour added here gets
	/// Awake and Start on the next frame, not at once.
	/// </summary>
	static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	public static void TitleScene()
	{
		menu = Add<MainMenu>("menu");
		menu.music = menu.gameObject.AddComponent<AudioSource>();
		menu.fadePanel = menu.gameObject.AddComponent<Image>();
		menu.fadePanel.color = new Color(1, 1, 1, 0);
	}

	public static void MainScene()
	{
		Controller c = Add<Controller>("controller");
		c.sucessSound = new GameObject("sucessSound");
		c.newPuzzleSound = new GameObject("newPuzzleSound");
		c.xplodeParticles = new GameObject("xplodeParticles");
		c.fadePanel = Add<FadePanel>("fadePanel");
		c.fadePanel.music = c.fadePanel.gameObject.AddComponent<AudioSource>();
		// The main scene's music starts silent; the tests expect it to reach 0.8 within five
		// seconds.
		c.fadePanel.music.volume = 0;
		c.fadePanel.fadePanel = c.fadePanel.gameObject.AddComponent<Image>();
		c.combineWave = Wave<WaveCombine>("combineWave");
		// Inactive objects are skipped by the frame loop, so the combine wave gets no Awake, Start
		// or Update until SetActive(true) is called on it.
		c.combineWave.gameObject.SetActive(false);
		c.puzzleWave = Wave<WaveDisplay>("puzzleWave");
		c.masterWave = Wave<WaveDisplay>("masterWave");
		c.hexWave = Wave<WaveDisplay>("hexWave");
		c.circleWave = Wave<WaveDisplay>("circleWave");
		c.triWave = Wave<WaveDisplay>("triWave");
		c.hexJem = Jem(JemSlider.SliderType.HEXAGON, 300);
		c.circJem = Jem(JemSlider.SliderType.CIRCLE, 900);
		c.triJem = Jem(JemSlider.SliderType.TRIANGLE, 1500);

		SpriteRenderer sprite = Add<SpriteRenderer>("background");
		// The sprite sorting test expects these two numbers, 2 and 5, to turn up on the sparkles'
		// renderer and on the master wave's line.
		sprite.sortingLayerID = 2;
		sprite.sortingOrder = 5;
		sorting = sprite.gameObject.AddComponent<ForceSpriteSorting>();
		sorting._particleSystem = Add<ParticleSystem>("sparkles");
		// Gives the particles a Renderer for the sorting test to read.
		sorting._particleSystem.gameObject.AddComponent<Renderer>();
		sorting._lineRenderer = c.masterWave.GetComponent<LineRenderer>();
	}

	static T Wave<T>(string name) where T : WaveDisplay, new()
	{
		T wave = Add<T>(name);
		wave.gameObject.AddComponent<LineRenderer>();
		// The tests take this 10 by 4 size as the bounds when they rebuild the expected waves.
		wave.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(10, 4);
		return wave;
	}

	// The gem inside a 500 by 500 parent rect, centred at (x, 300) on the screen.
	static JemSlider Jem(JemSlider.SliderType type, float x)
	{
		RectTransform area = Add<RectTransform>(type + " area");
		area.sizeDelta = new Vector2(500, 500);
		area.localPosition = new Vector3(x, 300, 0);
		RectTransform jem = Add<RectTransform>(type + " jem");
		// The gem's local position stays zero, so with this stub's Transform it sits at the area's
		// centre, (x, 300), and the drags in Program start from there.
		jem.parent = area;
		JemSlider slider = jem.gameObject.AddComponent<JemSlider>();
		slider.type = type;
		slider.jem = jem;
		slider.glowObject = new GameObject(type + " glow");
		slider.sound = jem.gameObject.AddComponent<AudioSource>();
		// Silent before any drag; the drag test expects the volume back at 0 after release.
		slider.sound.volume = 0;
		return slider;
	}
}
