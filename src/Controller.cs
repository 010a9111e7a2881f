/*
 * Runs the puzzle loop. Three slider values (hex, circ, tri) are clamped to [-1,1] and compared
 * with the current targets, and once all three are within 0.05 a coroutine plays the success
 * sequence and loads the next targets. Each setter redraws the master wave and that shape's own
 * wave, and the puzzle wave is redrawn after new targets are set. Targets come from the fixed
 * level list, then one random puzzle, and after that the end-scene fade starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Controller: MonoBehaviour
{
	public static Controller _;
	public GameObject sucessSound;
	public GameObject newPuzzleSound;
	public GameObject xplodeParticles;

	public FadePanel fadePanel;
	public WaveCombine combineWave;
	public WaveDisplay puzzleWave;
	public WaveDisplay masterWave;
	public WaveDisplay hexWave;
	public WaveDisplay circleWave;
	public WaveDisplay triWave;

	public JemSlider hexJem;
	public JemSlider circJem;
	public JemSlider triJem;

	/// <summary>
	/// The first instance claims the static field and any later one destroys its GameObject, so
	/// only one controller handles puzzles.
	/// </summary>
	void Awake(){
		if(_ == null)
			_ = this;
		else
		{
			Destroy(gameObject);
			return;
		}
	}

	/// <summary>
	/// The field initializer builds the fixed list once; m_currentLevel indexes it and keeps
	/// counting past its end.
	/// </summary>
	List<LevelData> Levels = LevelData.Levels ();
	int m_currentLevel = 0;

	Vector2 m_hexTarget = Vector2.zero;
	public Vector2 hexTarget{get{return m_hexTarget;}}
	Vector2 m_circTarget = Vector2.zero;
	public Vector2 circTarget{get{return m_circTarget;}}
	Vector2 m_triTarget = Vector2.zero;
	public Vector2 triTarget{get{return m_triTarget;}}

	bool m_newPuzzleCoroutineRunning = false;

	/// <summary>
	/// A shape counts as solved when its distance to the target is under 0.05. For example, hex
	/// (0.03,0.04) against a zero target gives exactly 0.05, which is not solved.
	/// </summary>
	public bool hexSolved{get{return Mathf.Abs((m_hex - m_hexTarget).magnitude) < 0.05f;}}
	public bool circSolved{get{return Mathf.Abs((m_circ - m_circTarget).magnitude) < 0.05f;}}
	public bool triSolved{get{return Mathf.Abs((m_tri - m_triTarget).magnitude) < 0.05f;}}

	/// <summary>
	/// Update calls this every frame while the puzzle is solved. StartCoroutine runs the coroutine
	/// up to its first yield, which sets the flag, so later calls start nothing.
	/// </summary>
	public void GetNewPuzzle(float wait = 0.0f)
	{
		if (!m_newPuzzleCoroutineRunning) StartCoroutine("NewPuzzleTimer", wait);
	}

	public System.Collections.IEnumerator NewPuzzleTimer(float wait = 0.0f)
	{
		m_newPuzzleCoroutineRunning = true;

		// Level 0 is the first puzzle, loaded from Start, so it skips the wait and the success
		// sequence.
		if (m_currentLevel > 0)
		{
			while (wait > 0.01f)
			{
				wait -= Time.deltaTime;
				yield return null;
			}
			GameObject tempSucessSound = Instantiate(sucessSound);
			combineWave.gameObject.SetActive(true);
			// Waits for the whole combine animation, including its 2-second hold, before the sound
			// and particles.
			yield return StartCoroutine(combineWave.Animation());
			combineWave.gameObject.SetActive(false);
			Destroy(tempSucessSound);
			GameObject tempPuzzleSound = Instantiate(newPuzzleSound);
			Destroy(tempPuzzleSound, 4.0f);
			GameObject tempXplodeParticles = Instantiate(xplodeParticles);
			Destroy(tempXplodeParticles, 3.0f);
		}

		// Each InitJems centers its slider and pushes that zero value back into hex, circ and tri.
		hexJem.InitJems();
		circJem.InitJems();
		triJem.InitJems();

		// With four fixed levels, indices 0 to 3 use the list and 4 gets one random puzzle. At 5
		// or more the counter no longer rises, so each later solve calls LoadEnd again, and
		// FadePanel ignores the repeats.
		if (m_currentLevel < Levels.Count)
		{
			m_hexTarget = Levels[m_currentLevel].hexTarget;
			m_circTarget = Levels[m_currentLevel].circTarget;
			m_triTarget = Levels[m_currentLevel].triTarget;
			m_currentLevel++;
		}
		else 
		if (m_currentLevel < Levels.Count + 1)
		{
			GetGoodRandomPuzzleTargets();
			m_currentLevel++;
		}
		else
		{
			fadePanel.LoadEnd();
		}

		puzzleWave.DrawWave(WaveGenerator.yValPuzzle, 150);

		m_newPuzzleCoroutineRunning = false;
	}

	/// <summary>
	/// JemSlider divides a slider's pixel offset by jemRange*100 to get its value.
	/// </summary>
	[Range(0,50)]
	public float jemRange = 2.5f;

	/// <summary>
	/// Gives -1 or +1; Mathf.Sign returns 1 for zero.
	/// </summary>
	float randomSign {get{return Mathf.Sign(Random.value-0.5f);}}

	/// <summary>
	/// Puts one shape at zero, one on (midVal, lowVal) and one on the diagonal (diagVal, diagVal);
	/// Random.Range(0,6) yields 0 to 5, one case per permutation. For example, case 0 with midVal
	/// -0.5, lowVal -0.9 and diagVal 0.4 gives hex (0,0), circ (-0.5,-0.9) and tri (0.4,0.4).
	/// </summary>
	void GetGoodRandomPuzzleTargets()
	{
		int targetType = Random.Range(0,6);
		float lowVal = Random.Range(0.8f,1.0f)*randomSign;
		float midVal = Random.Range(-1.0f,-0.3f);
		float mixVal = Random.Range(0.5f,0.75f)*randomSign;
		float diagVal = Random.Range(0.15f,0.75f);
		switch(targetType)
		{
			case 0:
				m_hexTarget = Vector2.zero;
				m_circTarget = new Vector2(midVal, lowVal);
				m_triTarget = new Vector2(diagVal, diagVal);
			break;
			case 1:
				m_hexTarget = new Vector2(midVal, lowVal);
				m_circTarget = Vector2.zero;
				m_triTarget = new Vector2(diagVal, diagVal);
			break;
			case 2:
				m_hexTarget = new Vector2(midVal, lowVal);
				m_circTarget = new Vector2(diagVal, diagVal);
				m_triTarget = Vector2.zero;
			break;
			case 3:
				m_hexTarget = Vector2.zero;
				m_circTarget = new Vector2(diagVal, diagVal);
				m_triTarget = new Vector2(midVal, lowVal);
			break;
			case 4:
				m_hexTarget = new Vector2(diagVal, diagVal);
				m_circTarget = Vector2.zero;
				m_triTarget = new Vector2(midVal, lowVal);
			break;

			case 5:
				m_hexTarget = new Vector2(diagVal, diagVal);
				m_circTarget = new Vector2(midVal, lowVal);
				m_triTarget = Vector2.zero;
			break;
		}
	}

	Vector2 m_hex = Vector2.zero;
	public Vector2 hex
	{
		get
		{
			return m_hex;
		}
		set
		{
			// Clamps each axis separately, so (1.4,-0.2) is stored as (1,-0.2).
			m_hex = new Vector2(Mathf.Clamp(value.x, -1, 1), Mathf.Clamp(value.y, -1, 1));
			UpdateMasterWave();
			UpdateHexWave();
		}
	}

	Vector2 m_circ = Vector2.zero;
	public Vector2 circ
	{
		get
		{
			return m_circ;
		}
		set
		{
			m_circ = new Vector2(Mathf.Clamp(value.x, -1, 1), Mathf.Clamp(value.y, -1, 1));
			UpdateMasterWave();
			UpdateCircleWave();
		}
	}

	Vector2 m_tri = Vector2.zero;
	public Vector2 tri
	{
		get
		{
			return m_tri;
		}
		set
		{
			m_tri = new Vector2(Mathf.Clamp(value.x, -1, 1), Mathf.Clamp(value.y, -1, 1));
			UpdateMasterWave();
			UpdateTriWave();
		}
	}

	public void UpdateMasterWave()
	{
		masterWave.DrawWave(WaveGenerator.yValMaster, 150);
	}

	public void UpdateHexWave()
	{
		hexWave.DrawWave(WaveGenerator.yValHex, 150);
	}

	public void UpdateCircleWave()
	{
		circleWave.DrawWave(WaveGenerator.yValCirc, 150);
	}

	public void UpdateTriWave()
	{
		triWave.DrawWave(WaveGenerator.yValTri, 150);
	}

	public void UpdateAllWaves()
	{
		UpdateMasterWave();
		UpdateHexWave();
		UpdateCircleWave();
		UpdateTriWave();
	}

	/// <summary>
	/// Draws every wave first, then loads level 0 at once.
	/// </summary>
	void Start(){
		UpdateAllWaves();
		GetNewPuzzle();
	}

	bool Solved()
	{
		if (hexSolved && circSolved && triSolved) return true;
		else return false;
	}

	/// <summary>
	/// Polls every frame and, once all three shapes are solved, asks for the next puzzle after a
	/// 3-second wait.
	/// </summary>
	void Update(){
		if (Solved()) GetNewPuzzle(3.0f);
	}

	void Reset(){ 

	}
}
