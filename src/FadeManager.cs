using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The fade between scenes: the screen fades out, the next scene loads and holds for a moment,
/// then the screen fades back up. perc is the progress of the running fade and rests at 1.
/// </summary>
public class FadeManager : MonoBehaviour
{
    public static FadeManager instance;

    /// <summary>
    /// Full-screen image whose alpha is the fade.
    /// </summary>
    public Image fadeImage;
    public float fadeRate = 0.5f;
    public float holdTime = 0.2f;

    public bool fadingOut;
    public float perc = 1f;
    /// <summary>
    /// Above zero while the new scene holds before fading up; the camera snaps to its target
    /// meanwhile.
    /// </summary>
    public float delayedFadeUp;
    /// <summary>
    /// Wait before the next fade starts; used once, then cleared.
    /// </summary>
    public float endGameDelay;

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
            Destroy(gameObject);
    }

    /// <summary>
    /// Fades out and loads sceneName, or fades out and back up in place when it is "". A new fade
    /// replaces one still running. Every caller passes false for tutorialScene, the plain fade.
    /// </summary>
    public void SetNewFade(bool tutorialScene, string sceneName)
    {
        StopAllCoroutines();
        StartCoroutine(Fade(sceneName));
    }

    IEnumerator Fade(string sceneName)
    {
        fadingOut = true;
        perc = 0f;
        if (endGameDelay > 0f)
        {
            yield return new WaitForSeconds(endGameDelay);
            endGameDelay = 0f;
        }
        yield return FadeTo(1f);

        if (sceneName != "")
        {
            SceneManager.LoadScene(sceneName);
            perc = 0f;
            delayedFadeUp = holdTime;
            while (delayedFadeUp > 0f)
            {
                yield return null;
                delayedFadeUp -= Time.deltaTime;
            }
            delayedFadeUp = 0f;
        }

        fadingOut = false;
        yield return FadeTo(0f);
    }

    IEnumerator FadeTo(float alpha)
    {
        float startAlpha = fadeImage.color.a;
        float timer = 0f;
        perc = 0f;
        while (perc < 1f)
        {
            timer += Time.deltaTime;
            if (timer >= fadeRate)
            {
                timer = fadeRate;
            }
            perc = timer / fadeRate;
            Color color = fadeImage.color;
            color.a = Mathf.Lerp(startAlpha, alpha, perc);
            fadeImage.color = color;
            yield return null;
        }
    }
}
