/*
 * Runs versus play. Mode 2 turns on the king-of-the-hill manager and mode 3 the last-box-standing
 * manager, and player deaths are passed to whichever matches the mode. ShowVersusWinner fills one
 * score entry per player and marks the entry with the most saved wins. Update then grows the
 * entries and spins a shine behind the winner, and once the input delay has passed an A press
 * fades to the main menu. Both round and match endings count a versus round for achievements and
 * save through PlatformScript.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameModeManager : MonoBehaviour
{
    public static GameModeManager instance;

    public GameObject kingHillManager;

    public GameObject lastBoxStandingManager;

    public TextMeshProUGUI winnerText;

    public Image winnerBox;

    public Image winnerFace;

    private LabelLocalization myLabel;

    private bool winnerFound;

    public PlayerMovement[] allPl;

    public bool versusModeActive;

    private int currentMode;

    [Header("Score screen")]
    public GameObject scoreScreenNode;

    public List<VersusEntry> versusEntries = new List<VersusEntry>();

    public bool waitForFinalInput;

    /// <summary>
    /// Seconds that must pass after the final screen opens before an A press is accepted. It counts
    /// down only while waitForFinalInput is true and is never refilled, so it runs down once.
    /// </summary>
    private float inputDelay = 1f;

    public AnimationCurve scaleUpCurve;

    private float scaleTimer;

    private float scalePerc;

    /// <summary>
    /// Seconds the score entries take to grow in. scalePerc = scaleTimer / scaleRate, so after 0.2
    /// seconds it is 0.5.
    /// </summary>
    private float scaleRate = 0.4f;

    private List<Transform> scalingEntries = new List<Transform>();

    [Space]
    public Transform shineObj;

    private Image shineImg;

    public AnimationCurve shineCurve;

    private float shineTimer;

    public Color shineColor;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        myLabel = GetComponent<LabelLocalization>();
        shineImg = shineObj.GetComponent<Image>();
    }

    private void Update()
    {
        if (waitForFinalInput)
        {
            inputDelay -= Time.deltaTime;
            if (inputDelay < 0f && InputManager.instance.aBtnDwn)
            {
                FadeManager.instance.SetNewFade(tutorialScene: false, "MainMenu");
                waitForFinalInput = false;
            }
        }
        // All entries share one timer and grow in step. The shine has its own timer, which is
        // never clamped, so shineCurve keeps being evaluated past its last key.
        if (scalingEntries.Count > 0)
        {
            scaleTimer += Time.deltaTime;
            if (scaleTimer >= scaleRate)
            {
                scaleTimer = scaleRate;
            }
            scalePerc = scaleTimer / scaleRate;
            // Once a frame, however many entries scale.
            shineObj.Rotate(0f, 0f, 20f * Time.deltaTime);
            shineTimer += Time.deltaTime;
            shineObj.localScale = Vector2.LerpUnclamped(Vector2.zero, Vector2.one, shineCurve.Evaluate(shineTimer));
        }
        for (int i = 0; i < scalingEntries.Count; i++)
        {
            scalingEntries[i].localScale = Vector2.LerpUnclamped(Vector2.zero, Vector2.one, scaleUpCurve.Evaluate(scalePerc));
        }
    }

    public void SetUpGameMode(int mode)
    {
        currentMode = mode;
        if (mode == 2)
        {
            versusModeActive = true;
            kingHillManager.SetActive(value: true);
            // The hill manager's setup runs 0.1 seconds after its object is turned on, while the
            // last-box manager's setup coroutine starts at once.
            Invoke("DelayHill", 0.1f);
        }
        if (mode == 3)
        {
            versusModeActive = true;
            lastBoxStandingManager.SetActive(value: true);
            StartCoroutine(LastBoxStandingManager.instance.SetupManager());
        }
        // The players are cached after setup, and ShowVersusWinner searches for them again.
        allPl = FindObjectsOfType<PlayerMovement>();
    }

    private void DelayHill()
    {
        KingHillManager.instance.SetupManager();
    }

    public IEnumerator FindNextLevel()
    {
        StartCoroutine(MusicManager.instance.FadeDownSong());
        MusicManager.instance.currentTimeOfDayIndex = -2;
        MusicManager.instance.currentTimeOfDayOverrideIndex = -2;
        // The 1.5 second wait lets the song fade run before the fade to TestScene starts.
        yield return new WaitForSeconds(1.5f);
        FadeManager.instance.SetNewFade(tutorialScene: false, "TestScene");
    }

    public void ShowRoundWinner(string winnerName, Sprite boxSpr, Sprite faceSpr)
    {
        // The heading text comes from the first entry of the label's translations, and winnerName
        // is not read.
        winnerText.text = myLabel.multipleTranslations[0];
        winnerBox.sprite = boxSpr;
        winnerFace.sprite = faceSpr;
        CheckVersusAchievements();
        PlatformScript.instance.Save();
    }

    public void ShowVersusWinner()
    {
        scoreScreenNode.SetActive(value: true);
        CheckVersusAchievements();
        PlatformScript.instance.Save();
        allPl = FindObjectsOfType<PlayerMovement>();
        // The entry turned on and filled is picked by playerId (0 to 3), while the entry queued
        // for scaling is versusEntries[i], by search position. versusEntries therefore needs at
        // least as many items as players found.
        for (int i = 0; i < allPl.Length; i++)
        {
            if (allPl[i].playerId == 0)
            {
                versusEntries[0].gameObject.SetActive(value: true);
                versusEntries[0].SetupFaces(allPl[i].GetComponent<PlayerOutfit>());
                versusEntries[0].SetValues(0);
            }
            if (allPl[i].playerId == 1)
            {
                versusEntries[1].gameObject.SetActive(value: true);
                versusEntries[1].SetupFaces(allPl[i].GetComponent<PlayerOutfit>());
                versusEntries[1].SetValues(1);
            }
            if (allPl[i].playerId == 2)
            {
                versusEntries[2].gameObject.SetActive(value: true);
                versusEntries[2].SetupFaces(allPl[i].GetComponent<PlayerOutfit>());
                versusEntries[2].SetValues(2);
            }
            if (allPl[i].playerId == 3)
            {
                versusEntries[3].gameObject.SetActive(value: true);
                versusEntries[3].SetupFaces(allPl[i].GetComponent<PlayerOutfit>());
                versusEntries[3].SetValues(3);
            }
            scalingEntries.Add(versusEntries[i].transform);
            allPl[i].freezeInput = true;
        }
        int highestWins = 0;
        VersusEntry winnerEntry = null;
        // Ties go to the later index because of <=. For wins {3, 5, 5}, entry 2 is chosen, and
        // with all wins at zero the last index wins. Index j in playerVersusWins maps to
        // versusEntries[j].
        for (int j = 0; j < SaveManager.instance.playerVersusWins.Count; j++)
        {
            if (highestWins <= SaveManager.instance.playerVersusWins[j])
            {
                highestWins = SaveManager.instance.playerVersusWins[j];
                winnerEntry = versusEntries[j];
            }
        }
        // playerVersusWins must be non-empty, or winnerEntry stays null here.
        winnerEntry.SetWinner();
        shineObj.localPosition = winnerEntry.transform.localPosition;
        waitForFinalInput = true;
    }

    public void PlayerDied(PlayerMovement pm)
    {
        // Only modes 2 and 3 route deaths to a manager. In any other mode a death does nothing
        // here.
        if (currentMode == 2)
        {
            KingHillManager.instance.RespawnPlayer(pm);
        }
        if (currentMode == 3)
        {
            LastBoxStandingManager.instance.HideDeadBox(pm);
        }
    }

    private void CheckVersusAchievements()
    {
        // The count rises on every call, from both ShowRoundWinner and ShowVersusWinner.
        // CheckAchievement is called again on each round past 10 and past 50, not only when a
        // threshold is first reached.
        SaveManager.instance.versusRoundsPlayed++;
        if (SaveManager.instance.versusRoundsPlayed >= 10)
        {
            AchievementManager.instance.CheckAchievement("VersusTen");
        }
        if (SaveManager.instance.versusRoundsPlayed >= 50)
        {
            AchievementManager.instance.CheckAchievement("VersusFifty");
        }
    }
}
