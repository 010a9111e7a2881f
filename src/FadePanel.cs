/*
 * Fades a full-screen image to transparent white and raises music to 0.8 at start. LoadEnd fades
 * the image to white and the music to silence, then loads the end scene. Escape loads the title
 * scene at any time.
 */
using UnityEngine;
using System.Collections;

public class FadePanel: MonoBehaviour
{
	public AudioSource music;
	public UnityEngine.UI.Image fadePanel;
	bool loadingScene = false;

	void Start()
	{
		StartCoroutine("FadeIn", 5.0f);
	}

	/// <summary>
	/// The lerp factor grows from near 0 to 1 as fadeTime runs down and is applied to the current
	/// color, so the fade speeds up. With a 5-second fade, a 0.1-second frame uses factor 0.02. The
	/// final lines set exact end values.
	/// </summary>
	IEnumerator FadeIn(float fadeTime = 0.0f)
	{
		float maxTime = fadeTime;
		while (fadeTime > 0.0f)
		{
			fadeTime -= Time.deltaTime;
			fadePanel.color = Color.Lerp(fadePanel.color, new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.0f - fadeTime/maxTime);
			music.volume = Mathf.Lerp(music.volume, 0.8f, 1.0f- fadeTime/maxTime);

			yield return null;
		}
		fadePanel.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		music.volume = 0.8f;
	}

	public void LoadEnd()
	{
		// loadingScene is only ever set true, so repeated calls start no second fade.
		if (!loadingScene){StartCoroutine("LoadEndScene", 5.0f);}
	}

	IEnumerator LoadEndScene(float fadeTime = 0.0f)
	{
		float maxTime = fadeTime;
		loadingScene = true;
		while (fadeTime > 0.0f)
		{
			fadeTime -= Time.deltaTime;
			fadePanel.color = Color.Lerp(fadePanel.color, Color.white, 1.0f- fadeTime/maxTime);
			music.volume = Mathf.Lerp(music.volume, 0.0f, 1.0f- fadeTime/maxTime);
			yield return null;
		}
		UnityEngine.SceneManagement.SceneManager.LoadScene("endScene");
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) UnityEngine.SceneManagement.SceneManager.LoadScene("titleScene");
	}
}
