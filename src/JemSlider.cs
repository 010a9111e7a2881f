/*
 * A UI slider whose dragged jem, kept inside its parent rect, sets one of the Controller's three
 * shape values. Pointer down records the grab offset and starts following. Update then pushes the
 * value, moves and clamps the jem, and sets the drag sound by closeness to the target. Pointer up
 * sends the final value and mutes the sound. A glow shows while the shape is solved.
 */
using UnityEngine;

using UnityEngine.UI;

public class JemSlider: Selectable
{
	public RectTransform jem;
	public GameObject glowObject;
	public AudioSource sound;
	/// <summary>
	/// The type chooses which Controller value the slider drives; NONE drives none and never glows.
	/// </summary>
	public enum SliderType {NONE, HEXAGON, CIRCLE, TRIANGLE};
	public SliderType type = SliderType.NONE;

	bool followCursor = false;
	Vector2 offset = Vector2.zero;

	public void Start()
	{
		InitJems();
	}

	/// <summary>
	/// Called from Start and by Controller for each new puzzle.
	/// </summary>
	public void InitJems(){
		jem.anchoredPosition = Vector2.zero;
		glowObject.SetActive(false);
		SetJemBounds(type);
	}

	public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
	{	
		base.OnPointerDown(eventData);
		// Screen-space offset between jem and cursor, so the jem keeps its grab point instead of
		// snapping to the cursor.
		offset = new Vector2(jem.position.x - Input.mousePosition.x, jem.position.y - Input.mousePosition.y);
		followCursor = true;
	}

	public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnPointerUp(eventData);
		followCursor = false;
		// Sends the last shown position, which Update's lagging push has not yet sent.
		SetJemBounds(type);
		sound.volume = 0.0f;
	}


	public void SetJemBounds(SliderType type)
	{
		// With the default jemRange of 2.5 there are 250 pixels per unit, so (125,-250) gives
		// (0.5,-1). Values past ±1 are clamped by the Controller setters.
		Vector2 relPos = jem.anchoredPosition/(Controller._.jemRange*100.0f);
		switch(type)
		{
			case SliderType.HEXAGON:
				Controller._.hex = relPos;
				break;
			case SliderType.CIRCLE:
				Controller._.circ = relPos;
				break;
			case SliderType.TRIANGLE:
				Controller._.tri = relPos;
				break;
		}
	}

	public void TestJemBounds()
	{
		// Clamps each axis to half the parent's sizeDelta around the parent's origin.
		Vector2 sizeDelta = jem.parent.GetComponent<RectTransform>().sizeDelta;
		Vector2 pos = jem.localPosition;
		if (pos.x < -sizeDelta.x*0.5f) pos.x = -sizeDelta.x*0.5f;
		else if (pos.x > sizeDelta.x*0.5f) pos.x = sizeDelta.x*0.5f;
		if (pos.y < -sizeDelta.y*0.5f) pos.y = -sizeDelta.y*0.5f;
		else if (pos.y > sizeDelta.y*0.5f) pos.y = sizeDelta.y*0.5f;
		jem.localPosition = pos;
	}

	public void CheckGlow(SliderType type)
	{
		bool hasGlow = false;
		switch(type)
		{
			case SliderType.HEXAGON:
				hasGlow = Controller._.hexSolved;
				break;
			case SliderType.CIRCLE:
				hasGlow = Controller._.circSolved;
				break;
			case SliderType.TRIANGLE:
				hasGlow = Controller._.triSolved;
				break;
		}
		glowObject.SetActive(hasGlow);
	}

	public void MoveJem(SliderType type)
	{
		jem.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y) + offset;
	}

	void Update()
	{
		if (followCursor) {
			SetJemBounds(type);
			MoveJem(type);
			TestJemBounds();
			SetSoundParams();
		}
		// Clamping and glow run even when not dragging, so the glow follows target changes between
		// puzzles.
		TestJemBounds();
		CheckGlow(type);
	}

	/// <summary>
	/// Volume is 1 minus the distance to the target, times 0.25 for hexagon and triangle, clamped
	/// to [0,1]; a hex distance of 0.2 gives 0.2. Pitch is the target's x plus 2, clamped to
	/// [0.01,2], so x ≥ 0 gives 2 and x = -1 gives 1.
	/// </summary>
	void SetSoundParams()
	{
		float soundVolume = 0.0f;
		switch(type)
		{
			case SliderType.HEXAGON:
				soundVolume = (1.0f-(Controller._.hex - Controller._.hexTarget).magnitude)*0.25f;
				break;
			case SliderType.CIRCLE:
				soundVolume = (1.0f-(Controller._.circ - Controller._.circTarget).magnitude);
				break;
			case SliderType.TRIANGLE:
				soundVolume = (1.0f-(Controller._.tri - Controller._.triTarget).magnitude)*0.25f;
				break;
		}

		float soundPitch = 1.0f;
		switch(type)
		{
			case SliderType.HEXAGON:
				soundPitch = Controller._.hexTarget.x;
				break;
			case SliderType.CIRCLE:
				soundPitch = Controller._.circTarget.x;
				break;
			case SliderType.TRIANGLE:
				soundPitch = Controller._.triTarget.x;
				break;
		}
		soundVolume = Mathf.Clamp01(soundVolume);
		soundPitch = Mathf.Clamp(soundPitch+2.0f, 0.01f, 2.0f);


		sound.volume = soundVolume;
		sound.pitch = soundPitch;
	}
}
