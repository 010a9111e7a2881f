/*
 * Main-menu buttons. PlayButton starts one coroutine that fades the panel to white and the music
 * to silence over five seconds, then loads the "main" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public AudioSource music;
    public Image fadePanel;
    /// <summary>
    /// Set when the fade starts and never cleared, so repeated presses cannot start a second fade.
    /// </summary>
    private bool loadingScene = false;

    public void PlayButton()
    {
        if (!loadingScene)
        {
            // start game (fade transition to center scene)
            StartCoroutine(LoadGameScene(5f));
        }
    }

    IEnumerator LoadGameScene(float fadeTime = 0f)
    {
        loadingScene = true;
        float startTime = fadeTime;

        while (fadeTime > 0)
        {
            fadeTime -= Time.deltaTime;
            // The blend factor grows from 0 to 1 as fadeTime runs out, for example 0.5 halfway
            // through. Each frame blends from the current colour, so the fade speeds up toward
            // white.
            fadePanel.color = Color.Lerp(fadePanel.color, Color.white, 1f - fadeTime / startTime);
            music.volume = Mathf.Lerp(music.volume, 0, 1f - fadeTime / startTime);
            yield return null;
        }

        SceneManager.LoadScene("main");
    }

    public void Quit()
    {
        Application.Quit();
        Debug.Log("Quit!");
    }
}
