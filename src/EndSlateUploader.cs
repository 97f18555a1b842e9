/*
 * Shows a panel with the level's image, name, description and tags taken from SaveManager, and
 * lets the player pick one of its entries with vertical input. ShowEndSlate fills the panel and
 * scales it in; Navigation then moves yIndex and, on confirm, starts Slate, which scales the panel
 * out and reloads the LevelEditor scene. Picking index 0 before any upload sets isUploading, which
 * stops navigation until DoneUploading is called.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndSlateUploader : MonoBehaviour
{
	public static EndSlateUploader instance;

	public Transform parentNode;

	public AnimationCurve scaleUpCurve;

	private float timer;

	private float perc;

	private float rate = 0.5f;

	public List<TextMeshProUGUI> navTexts = new List<TextMeshProUGUI>();

	public List<TextMeshProUGUI> levelTagsTexts = new List<TextMeshProUGUI>();

	public TextMeshProUGUI levelNameText;

	public TextMeshProUGUI levelDescriptionText;

	public Image levelImage;

	public TextMeshProUGUI uploadText;

	public bool insideEndSlate;

	public int yIndex;

	public bool isUploading;

	private bool uploaded;

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		parentNode.localScale = Vector2.zero;
	}

	/// <summary>
	/// The first wait uses real time, but the scale-in uses scaled deltaTime. timer and perc are
	/// fields that are never reset, so a second call finds perc at 1 and skips the animation.
	/// </summary>
	public IEnumerator ShowEndSlate()
	{
		FillEndSlate();
		insideEndSlate = true;
		yield return new WaitForSecondsRealtime(0.5f);
		while (perc < 1f)
		{
			timer += Time.deltaTime;
			if (timer >= rate)
			{
				timer = rate;
			}
			perc = timer / rate;
			parentNode.localScale = Vector2.LerpUnclamped(Vector2.zero, Vector2.one, scaleUpCurve.Evaluate(perc));
			yield return null;
		}
	}

	private void FillEndSlate()
	{
		levelImage.sprite = SaveManager.instance.uLevelImage;
		levelNameText.text = SaveManager.instance.uLevelName;
		levelDescriptionText.text = SaveManager.instance.uLevelDesc;
		// Every tag label is blanked first so unused slots show nothing; uTags must not have more
		// entries than levelTagsTexts.
		for (int i = 0; i < levelTagsTexts.Count; i++)
		{
			levelTagsTexts[i].text = "";
		}
		for (int j = 0; j < SaveManager.instance.uTags.Count; j++)
		{
			levelTagsTexts[j].text = SaveManager.instance.uTags[j];
		}
		uploadText.text = "";
		ColorText(allGrey: false);
	}

	private void Update()
	{
		if (insideEndSlate && !isUploading)
		{
			Navigation();
		}
	}

	/// <summary>
	/// Moves this object to the end of its siblings each frame so it draws above them.
	/// </summary>
	private void LateUpdate()
	{
		transform.SetAsLastSibling();
	}

	private void Navigation()
	{
		if (InputManager.instance.vMove > 0f && InputManager.instance.inputDelay <= 0f && yIndex > 0)
		{
			yIndex--;
			InputManager.instance.ResetInputDelay();
			ColorText(allGrey: false);
		}
		if (InputManager.instance.vMove < 0f && InputManager.instance.inputDelay <= 0f && yIndex < navTexts.Count - 1)
		{
			yIndex++;
			InputManager.instance.ResetInputDelay();
			ColorText(allGrey: false);
		}

		if (InputManager.instance.aBtnDwn)
		{
			// Index 0 works only until an upload has finished. Index 1 starts Slate without
			// setting isUploading.
			if (yIndex == 0 && !uploaded)
			{
				isUploading = true;
				insideEndSlate = false;
				StartCoroutine(Slate());
			}
			if (yIndex == 1)
			{
				insideEndSlate = false;
				StartCoroutine(Slate());
			}
		}
	}

	private IEnumerator UploadingWait()
	{
		ColorText(allGrey: true);
		while (isUploading)
		{
			uploadText.text = "Uploading";
			yield return new WaitForSeconds(0.2f);
			uploadText.text = "Uploading.";
			yield return new WaitForSeconds(0.2f);
			uploadText.text = "Uploading..";
			yield return new WaitForSeconds(0.2f);
			uploadText.text = "Uploading...";
			yield return new WaitForSeconds(0.2f);
		}
		uploadText.text = "Your level was successfully uploaded.";
		ColorText(allGrey: false);
	}

	/// <summary>
	/// Greys every entry, then whitens the one at yIndex unless allGrey is set.
	/// </summary>
	private void ColorText(bool allGrey)
	{
		for (int i = 0; i < navTexts.Count; i++)
		{
			navTexts[i].color = Color.gray;
		}
		if (!allGrey)
		{
			navTexts[yIndex].color = Color.white;
		}
	}

	/// <summary>
	/// Uses unscaled time and the scale-up curve run from one to zero over 0.3 s, then resets the
	/// level timer before reloading the editor scene.
	/// </summary>
	private IEnumerator Slate()
	{
		float timer = 0f;
		float rate = 0.3f;
		float perc = 0f;
		while (perc < 1f)
		{
			timer += Time.unscaledDeltaTime;
			if (timer >= rate)
			{
				timer = rate;
			}
			perc = timer / rate;
			parentNode.localScale = Vector2.LerpUnclamped(Vector2.one, Vector2.zero, scaleUpCurve.Evaluate(perc));
			yield return null;
		}
		SaveManager.instance.currentLevelTimer = 0f;
		SceneManager.LoadScene("LevelEditor");
	}

	/// <summary>
	/// Clearing isUploading also ends the dot loop in UploadingWait.
	/// </summary>
	public void DoneUploading()
	{
		uploaded = true;
		isUploading = false;
		AchievementManager.instance.CheckAchievement("UploadLevel");
	}

	public void SendUpdatingAnalytics()
	{
	}

	public void SendNewLevelAnalytics()
	{
	}

	public void SendFailedUploadAnalytics()
	{
	}
}
