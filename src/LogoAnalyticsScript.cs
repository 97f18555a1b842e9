/*
 * Runs the start-up sequence. On a first start it picks a resolution from the screen, shows a
 * language list that scales in, and then slides in a panel to opt in to analytics, opt out or view
 * the privacy page. Later starts apply the saved resolution straight away. Both paths end by
 * shrinking the logo letters and loading DifficultyMode or MainMenu. The two menus share index and
 * delay, and Update routes input to whichever one the insideLanguage or insideAnalytics flag marks
 * as active.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LogoAnalyticsScript : MonoBehaviour
{
	private void Start()
	{
		// Parks the analytics panel above the view and highlights the first option.
		analyticsNode.transform.localPosition = new Vector2(0f, 1280f);
		outPos = analyticsNode.transform.localPosition;
		for (int i = 0; i < allTexts.Length; i++)
		{
			allTexts[i].color = Color.gray;
		}
		allTexts[0].color = Color.white;
		// LateStart reads analyticsFirstStartup 0.2 s after Load is called.
		Invoke("LateStart", 0.2f);
		PlatformScript.instance.Load();
	}

	private void LateStart()
	{
		if (SystemSaveSettings.instance.analyticsFirstStartup == 0)
		{
			CalculateScreenSize();
			ColorText(languageTextList.ToArray());
			StartCoroutine(ScaleLanguage(langInCurve));
			insideLanguage = true;
			// Stick and confirm input stay ignored for the first 0.4 s.
			delay = 0.4f;
			return;
		}
		ScreenSize(SystemSaveSettings.instance.resolutionIndex);
		for (int i = 0; i < letters.Length; i++)
		{
			letters[i].gameObject.SetActive(true);
		}
		StartCoroutine(ScaleLetters(1.3f));
	}

	private void CheckAnalytics()
	{
		insideAnalytics = true;
		if (SystemSaveSettings.instance.languageIndex == 6)
		{
			for (int i = 0; i < analyticTexts.Length; i++)
			{
				analyticTexts[i].font = TranslationsManager.instance.koreanFont;
			}
		}
		StartCoroutine(Slide(true));
	}

	private IEnumerator ScaleLetters(float delay)
	{
		yield return new WaitForSeconds(delay);
		for (int i = 0; i < letters.Length; i++)
		{
			StartCoroutine(letters[i].ScaleDown());
		}
		yield return new WaitForSeconds(0.75f);
		// firstControllerMode stays 0 until a mode is confirmed in the DifficultyMode scene, which
		// sets it to 1.
		if (SystemSaveSettings.instance.firstControllerMode == 0)
		{
			SceneManager.LoadScene("DifficultyMode");
		}
		else
		{
			SceneManager.LoadScene("MainMenu");
		}
	}

	private void Update()
	{
		delay -= Time.deltaTime;
		if (insideAnalytics)
		{
			AnalyticsManager();
		}
		if (insideLanguage)
		{
			LanguageManager();
		}
	}

	private void LanguageManager()
	{
		// Stick steps need delay below zero and then repeat every 0.2 s, while each arrow key
		// press steps at once. Down raises index, up to the last language.
		if ((InputManager.instance.vMove < -0.1f && index < languageTextList.Count - 1 && delay < 0f) || (Input.GetKeyDown(KeyCode.DownArrow) && index < languageTextList.Count - 1))
		{
			index++;
			ColorText(languageTextList.ToArray());
			delay = 0.2f;
		}
		if ((InputManager.instance.vMove > 0.1f && index > 0 && delay < 0f) || (Input.GetKeyDown(KeyCode.UpArrow) && index > 0))
		{
			index--;
			ColorText(languageTextList.ToArray());
			delay = 0.2f;
		}
		if ((InputManager.instance.menuABtnDwn && delay < 0f) || (Input.GetKeyDown(KeyCode.Return) && delay < 0f))
		{
			insideLanguage = false;
			// The highlighted row's position becomes languageIndex, so languageTextList must
			// follow the language numbering. index is reset for the analytics menu. The 0.6 s
			// delay blocks input for as long as Slide waits before the panel moves in.
			SystemSaveSettings.instance.languageIndex = index;
			TranslationsManager.instance.NewLanguage();
			TranslationsManager.instance.UpdateLabels();
			index = 0;
			delay = 0.6f;
			CheckAnalytics();
			StartCoroutine(ScaleLanguage(langOutCurve));
		}
	}

	private void AnalyticsManager()
	{
		// index runs from 0 to 2: 0 opts in, 1 opts out, and 2 opens the privacy page and stays in
		// the menu.
		if ((InputManager.instance.vMove < -0.1f && index < 2 && delay < 0f) || (Input.GetKeyDown(KeyCode.DownArrow) && index < 2))
		{
			index++;
			ColorText(allTexts);
			delay = 0.2f;
		}
		if ((InputManager.instance.vMove > 0.1f && index > 0 && delay < 0f) || (Input.GetKeyDown(KeyCode.UpArrow) && index > 0))
		{
			index--;
			ColorText(allTexts);
			delay = 0.2f;
		}
		if ((InputManager.instance.aBtnDwn || Input.GetKeyDown(KeyCode.Return)) && delay < 0f)
		{
			// Both choices mark the first start as done and save, so later launches skip both
			// menus; they differ only in localAnalyticsOptOut.
			if (index == 0)
			{
				for (int i = 0; i < letters.Length; i++)
				{
					letters[i].gameObject.SetActive(true);
				}
				SystemSaveSettings.instance.localAnalyticsOptOut = 0;
				SystemSaveSettings.instance.analyticsFirstStartup = 1;
				PlatformScript.instance.SaveSettings();
				for (int i = 0; i < letters.Length; i++)
				{
					letters[i].gameObject.SetActive(true);
				}
				StartCoroutine(ScaleLetters(1.3f));
				StartCoroutine(Slide(false));
				insideAnalytics = false;
			}
			if (index == 1)
			{
				for (int i = 0; i < letters.Length; i++)
				{
					letters[i].gameObject.SetActive(true);
				}
				SystemSaveSettings.instance.localAnalyticsOptOut = 1;
				SystemSaveSettings.instance.analyticsFirstStartup = 1;
				PlatformScript.instance.SaveSettings();
				for (int i = 0; i < letters.Length; i++)
				{
					letters[i].gameObject.SetActive(true);
				}
				StartCoroutine(ScaleLetters(1.3f));
				StartCoroutine(Slide(false));
				insideAnalytics = false;
			}
			if (index == 2)
			{
				Application.OpenURL("https://studio.example/privacy-policy/");
			}
		}
	}

	private void ColorText(TextMeshProUGUI[] texts)
	{
		for (int i = 0; i < texts.Length; i++)
		{
			texts[i].color = Color.gray;
		}
		// index must be a valid position in the array passed in, because one shared index serves
		// both lists.
		texts[index].color = Color.white;
	}

	private void OnFailure(string reason)
	{
		Debug.Log("Failed to get data privacy page URL: " + reason);
	}

	private void OnURLReceived(string url)
	{
		Application.OpenURL(url);
	}

	private IEnumerator ScaleLanguage(AnimationCurve curve)
	{
		float tempTimer = 0f;
		float tempPerc = 0f;
		while (tempPerc < 1f)
		{
			tempTimer += Time.deltaTime;
			if (tempTimer >= 0.2f)
			{
				tempTimer = 0.2f;
			}
			// The scale-in takes a fixed 0.2 s. For example, 0.1 s gives tempPerc 0.5, so each
			// label's scale is the curve value at 0.5. Vector2.Lerp clamps, so curve values
			// outside 0 to 1 are capped.
			tempPerc = tempTimer / 0.2f;
			for (int i = 0; i < languageTextList.Count; i++)
			{
				languageTextList[i].transform.localScale = Vector2.Lerp(Vector2.zero, Vector2.one, curve.Evaluate(tempPerc));
			}
			yield return null;
		}
	}

	private IEnumerator Slide(bool slideIn)
	{
		timer = 0f;
		perc = 0f;
		if (slideIn)
		{
			// Sliding in waits 0.6 s and then moves the panel from (0, 1020) to the centre over
			// rate, 0.5 s. LerpUnclamped lets curve values past 1 overshoot. timer and perc are
			// fields, and each call resets them.
			yield return new WaitForSeconds(0.6f);
			outPos = Vector2.zero;
			inPos = new Vector2(0f, 1020f);
			curve = inCurve;
		}
		else
		{
			inPos = Vector2.zero;
			outPos = new Vector2(0f, 1020f);
			curve = outCurve;
		}
		while (perc < 1f)
		{
			timer += Time.deltaTime;
			if (timer >= rate)
			{
				timer = rate;
			}
			perc = timer / rate;
			analyticsNode.transform.localPosition = Vector2.LerpUnclamped(inPos, outPos, curve.Evaluate(perc));
			yield return null;
		}
	}

	private void CalculateScreenSize()
	{
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		// size starts at 0, so screens smaller than 1279x719 get 640x360. A 1600x900 screen gives
		// size 1 and a 1920x1080 screen gives size 2. The result is stored as resolutionIndex for
		// later starts.
		if (screenWidth >= 1279f && screenHeight >= 719f)
		{
			size = 1;
		}
		if (screenWidth >= 1919f && screenHeight >= 1079f)
		{
			size = 2;
		}
		Debug.LogError("ScreenSizeIndex is " + size);
		SystemSaveSettings.instance.resolutionIndex = size;
		ScreenSize(size);
	}

	private void ScreenSize(int newSize)
	{
		// A fullscreenIndex of 0 turns fullScreen on; otherwise the field keeps its current value,
		// which starts as false. Sizes other than 0, 1 and 2 change nothing.
		if (SystemSaveSettings.instance.fullscreenIndex == 0)
		{
			fullScreen = true;
		}
		if (newSize == 0)
		{
			Screen.SetResolution(640, 360, fullScreen);
		}
		if (newSize == 1)
		{
			Screen.SetResolution(1280, 720, fullScreen);
		}
		if (newSize == 2)
		{
			Screen.SetResolution(1920, 1080, fullScreen);
		}
	}

	public PulseOverTime[] letters;

	private int index;

	public List<TextMeshProUGUI> languageTextList = new List<TextMeshProUGUI>();

	private float delay;

	public Transform analyticsNode;

	public AnimationCurve inCurve;

	public AnimationCurve outCurve;

	private AnimationCurve curve;

	private float rate = 0.5f;

	private float timer;

	private float perc;

	private Vector2 outPos;

	private Vector2 inPos;

	public TextMeshProUGUI[] allTexts;

	private bool insideAnalytics;

	private bool insideLanguage;

	public AnimationCurve langInCurve;

	public AnimationCurve langOutCurve;

	public TextMeshProUGUI[] analyticTexts;

	private int size;

	private bool fullScreen;
}
