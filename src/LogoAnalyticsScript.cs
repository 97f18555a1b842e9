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
		// The analytics panel starts off-screen 1280 units up and slides in later.
		this.analyticsNode.transform.localPosition = new Vector2(0f, 1280f);
		this.outPos = this.analyticsNode.transform.localPosition;
		for (int i = 0; i < this.allTexts.Length; i++)
		{
			this.allTexts[i].color = Color.gray;
		}
		// The first option is highlighted, to match index 0.
		this.allTexts[0].color = Color.white;
		// The 0.2 s delay gives PlatformScript.Load, called just below, a frame or more to fill in
		// SystemSaveSettings before LateStart reads it.
		base.Invoke("LateStart", 0.2f);
		PlatformScript.instance.Load();
	}

	private void LateStart()
	{
		// analyticsFirstStartup 0 means first launch. The player then picks a language and the
		// screen size is detected. Otherwise the saved resolution is applied and the logo plays.
		if (SystemSaveSettings.instance.analyticsFirstStartup == 0)
		{
			this.CalculateScreenSize();
			this.ColorText(this.languageTextList.ToArray());
			base.StartCoroutine(this.ScaleLanguage(this.langInCurve));
			this.insideLanguage = true;
			this.delay = 0.4f;
			return;
		}
		this.ScreenSize(SystemSaveSettings.instance.resolutionIndex);
		for (int i = 0; i < this.letters.Length; i++)
		{
			this.letters[i].gameObject.SetActive(true);
		}
		base.StartCoroutine(this.ScaleLetters(1.3f));
	}

	private void CheckAnalytics()
	{
		this.insideAnalytics = true;
		if (SystemSaveSettings.instance.languageIndex == 6)
		{
			for (int i = 0; i < this.analyticTexts.Length; i++)
			{
				this.analyticTexts[i].font = TranslationsManager.instance.koreanFont;
			}
		}
		base.StartCoroutine(this.Slide(true));
	}

	private IEnumerator ScaleLetters(float delay)
	{
		yield return new WaitForSeconds(delay);
		for (int i = 0; i < this.letters.Length; i++)
		{
			base.StartCoroutine(this.letters[i].ScaleDown());
		}
		yield return new WaitForSeconds(0.75f);
		// firstControllerMode stays 0 until a play style has been chosen, so that scene is shown
		// only once.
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
		this.delay -= Time.deltaTime;
		if (this.insideAnalytics)
		{
			this.AnalyticsManager();
		}
		if (this.insideLanguage)
		{
			this.LanguageManager();
		}
	}

	private void LanguageManager()
	{
		// Stick steps are limited by the 0.2 s delay, but the arrow keys bypass it. Both stop at
		// the ends of the list instead of wrapping.
		if ((InputManager.instance.vMove < -0.1f && this.index < this.languageTextList.Count - 1 && this.delay < 0f) || (Input.GetKeyDown(KeyCode.DownArrow) && this.index < this.languageTextList.Count - 1))
		{
			this.index++;
			this.ColorText(this.languageTextList.ToArray());
			this.delay = 0.2f;
		}
		if ((InputManager.instance.vMove > 0.1f && this.index > 0 && this.delay < 0f) || (Input.GetKeyDown(KeyCode.UpArrow) && this.index > 0))
		{
			this.index--;
			this.ColorText(this.languageTextList.ToArray());
			this.delay = 0.2f;
		}
		if ((InputManager.instance.menuABtnDwn && this.delay < 0f) || (Input.GetKeyDown(KeyCode.Return) && this.delay < 0f))
		{
			this.insideLanguage = false;
			// The list position is stored as the language index, so languageTextList must follow
			// the language numbering (6 is Korean).
			SystemSaveSettings.instance.languageIndex = this.index;
			TranslationsManager.instance.NewLanguage();
			TranslationsManager.instance.UpdateLabels();
			this.index = 0;
			// The 0.6 s delay, together with the 0.6 s wait inside Slide(true), keeps the
			// confirming press from also choosing an analytics option.
			this.delay = 0.6f;
			this.CheckAnalytics();
			base.StartCoroutine(this.ScaleLanguage(this.langOutCurve));
		}
	}

	private void AnalyticsManager()
	{
		// Three options: 0 opts in, 1 opts out, 2 opens the privacy page.
		if ((InputManager.instance.vMove < -0.1f && this.index < 2 && this.delay < 0f) || (Input.GetKeyDown(KeyCode.DownArrow) && this.index < 2))
		{
			this.index++;
			this.ColorText(this.allTexts);
			this.delay = 0.2f;
		}
		if ((InputManager.instance.vMove > 0.1f && this.index > 0 && this.delay < 0f) || (Input.GetKeyDown(KeyCode.UpArrow) && this.index > 0))
		{
			this.index--;
			this.ColorText(this.allTexts);
			this.delay = 0.2f;
		}
		if ((InputManager.instance.aBtnDwn || Input.GetKeyDown(KeyCode.Return)) && this.delay < 0f)
		{
			if (this.index == 0)
			{
				for (int i = 0; i < this.letters.Length; i++)
				{
					this.letters[i].gameObject.SetActive(true);
				}
				SystemSaveSettings.instance.localAnalyticsOptOut = 0;
				// Marking first startup done and saving here means the language and analytics
				// prompts are skipped next time.
				SystemSaveSettings.instance.analyticsFirstStartup = 1;
				PlatformScript.instance.SaveSettings();
				for (int i = 0; i < this.letters.Length; i++)
				{
					this.letters[i].gameObject.SetActive(true);
				}
				base.StartCoroutine(this.ScaleLetters(1.3f));
				base.StartCoroutine(this.Slide(false));
				this.insideAnalytics = false;
			}
			if (this.index == 1)
			{
				for (int i = 0; i < this.letters.Length; i++)
				{
					this.letters[i].gameObject.SetActive(true);
				}
				SystemSaveSettings.instance.localAnalyticsOptOut = 1;
				SystemSaveSettings.instance.analyticsFirstStartup = 1;
				PlatformScript.instance.SaveSettings();
				for (int i = 0; i < this.letters.Length; i++)
				{
					this.letters[i].gameObject.SetActive(true);
				}
				base.StartCoroutine(this.ScaleLetters(1.3f));
				base.StartCoroutine(this.Slide(false));
				this.insideAnalytics = false;
			}
			if (this.index == 2)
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
		// Assumes index is valid for the array passed in. index is reset to 0 when the screen
		// switches between the two lists.
		texts[this.index].color = Color.white;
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
			// The languages scale over a fixed 0.2 s. The timer is clamped so the last frame lands
			// exactly at curve time 1.
			tempPerc = tempTimer / 0.2f;
			for (int i = 0; i < this.languageTextList.Count; i++)
			{
				this.languageTextList[i].transform.localScale = Vector2.Lerp(Vector2.zero, Vector2.one, curve.Evaluate(tempPerc));
			}
			yield return null;
		}
	}

	private IEnumerator Slide(bool slideIn)
	{
		this.timer = 0f;
		this.perc = 0f;
		if (slideIn)
		{
			// Waits for the language list to scale out before sliding in.
			yield return new WaitForSeconds(0.6f);
			this.outPos = Vector2.zero;
			this.inPos = new Vector2(0f, 1020f);
			this.curve = this.inCurve;
		}
		else
		{
			this.inPos = Vector2.zero;
			this.outPos = new Vector2(0f, 1020f);
			this.curve = this.outCurve;
		}
		while (this.perc < 1f)
		{
			this.timer += Time.deltaTime;
			if (this.timer >= this.rate)
			{
				this.timer = this.rate;
			}
			this.perc = this.timer / this.rate;
			// LerpUnclamped lets curves that overshoot 0..1 push the panel past either end.
			this.analyticsNode.transform.localPosition = Vector2.LerpUnclamped(this.inPos, this.outPos, this.curve.Evaluate(this.perc));
			yield return null;
		}
	}

	private void CalculateScreenSize()
	{
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		// The thresholds sit one pixel below 1280x720 and 1920x1080. Smaller screens keep size 0,
		// which is 640x360.
		if (screenWidth >= 1279f && screenHeight >= 719f)
		{
			this.size = 1;
		}
		if (screenWidth >= 1919f && screenHeight >= 1079f)
		{
			this.size = 2;
		}
		Debug.LogError("ScreenSizeIndex is " + this.size);
		SystemSaveSettings.instance.resolutionIndex = this.size;
		this.ScreenSize(this.size);
	}

	private void ScreenSize(int newSize)
	{
		// fullScreen is only ever set true here. A nonzero fullscreenIndex leaves the field at its
		// default of false.
		if (SystemSaveSettings.instance.fullscreenIndex == 0)
		{
			this.fullScreen = true;
		}
		if (newSize == 0)
		{
			Screen.SetResolution(640, 360, this.fullScreen);
		}
		if (newSize == 1)
		{
			Screen.SetResolution(1280, 720, this.fullScreen);
		}
		if (newSize == 2)
		{
			Screen.SetResolution(1920, 1080, this.fullScreen);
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
