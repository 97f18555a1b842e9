/*
 * Runs a last-box-standing round. SetupManager collects every PlayerMovement after a short delay
 * and starts the same intro as the hill mode: freeze input, grow and shrink the mode text, then
 * count down with sound and an animator trigger. HideDeadBox is called for each eliminated player;
 * it moves that player out of play, and when one player remains it records the win and hands over
 * to GameModeManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class LastBoxStandingManager : MonoBehaviour
{
    public static LastBoxStandingManager instance;

    public List<PlayerMovement> allPlayers = new List<PlayerMovement>();

    public TextMeshProUGUI countdownText;
    float modeRate = 0.3f;
    float modeTimer;
    float perc;
    public Transform gameModeText;
    public AnimationCurve modeCurveUp;
    public AnimationCurve modeCurveDown;
    private LabelLocalization myLabel;
    public List<AudioFiles> countdownClips = new List<AudioFiles>();
    private int countdownIndex;

    public Animator countdownAnimator;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A coroutine, so callers must start it with StartCoroutine. The 0.1 s wait happens before
    /// players are gathered.
    /// </summary>
    public IEnumerator SetupManager()
    {
        myLabel = GetComponent<LabelLocalization>();

        yield return new WaitForSeconds(.1f);
        PlayerMovement[] players = FindObjectsOfType<PlayerMovement>();
        for (int i = 0; i < players.Length; i++)
        {
            allPlayers.Add(players[i]);
        }

        StartCoroutine(ModeTextManager());
    }

    public void HideDeadBox(PlayerMovement playerObj)
    {
        // Once only the winner remains, later calls do nothing, so the win cannot be counted
        // twice.
        if (allPlayers.Count == 1)
            return;

        playerObj.freezeInput = true;
        playerObj.GetComponent<Rigidbody2D>().gravityScale = 0;
        // The eliminated box stays in the scene but is parked far off screen with no gravity and
        // no velocity, so it cannot fall or move back.
        playerObj.transform.position = new Vector2(100000000, 0);
        playerObj.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        allPlayers.Remove(playerObj);
        // For example, with three players the first elimination leaves two and nothing more
        // happens; the second leaves one, who is given the win.
        if (allPlayers.Count == 1)
        {
            PlayerOutfit outfit = allPlayers[0].GetComponent<PlayerOutfit>();
            SaveManager.instance.playerVersusWins[allPlayers[0].GetComponent<PlayerMovement>().playerId]++;

            if (SaveManager.instance.versusLevels.Count > 0)
            {
                GameModeManager.instance.ShowRoundWinner("Name", outfit.bodyArt, outfit.faceSprRen.sprite);
                StartCoroutine(GameModeManager.instance.FindNextLevel());
            }
            else
            {
                GameModeManager.instance.ShowVersusWinner();
            }
        }
    }

    IEnumerator ModeTextManager()
    {
        yield return new WaitForSeconds(.7f);
        for (int i = 0; i < allPlayers.Count; i++)
        {
            allPlayers[i].freezeInput = true;
        }

        // perc and modeTimer start at zero from their field defaults, and this is the only place
        // the grow loop runs. The clamp makes perc reach exactly 1 after about 0.3 s.
        while (perc < 1)
        {
            modeTimer += Time.deltaTime;

            if (modeTimer >= modeRate)
            {
                modeTimer = modeRate;
            }

            perc = modeTimer / modeRate;
            gameModeText.transform.localScale = Vector2.LerpUnclamped(Vector2.zero, Vector2.one, modeCurveUp.Evaluate(perc));
            yield return null;
        }
        PlayCountdown();
        // Each spoken beat also fires the Rotate trigger, five times in all, matching the five
        // PlayCountdown calls that need five clips.
        countdownAnimator.SetTrigger("Rotate");
        yield return new WaitForSeconds(2f);

        modeTimer = 0;
        perc = 0;
        while (perc < 1)
        {
            modeTimer += Time.deltaTime;

            if (modeTimer >= modeRate)
            {
                modeTimer = modeRate;
            }

            perc = modeTimer / modeRate;
            gameModeText.transform.localScale = Vector2.LerpUnclamped(Vector2.one, Vector2.zero, modeCurveDown.Evaluate(perc));
            yield return null;
        }
        countdownText.text = "3";
        PlayCountdown();
        countdownAnimator.SetTrigger("Rotate");
        yield return new WaitForSeconds(.7f);

        countdownText.text = "2";
        PlayCountdown();
        countdownAnimator.SetTrigger("Rotate");
        yield return new WaitForSeconds(.7f);

        countdownText.text = "1";
        PlayCountdown();
        countdownAnimator.SetTrigger("Rotate");
        yield return new WaitForSeconds(.7f);

        // Input is released as the first translated word appears, about 0.7 s before the text is
        // cleared.
        countdownText.text = myLabel.multipleTranslations[0];
        for (int i = 0; i < allPlayers.Count; i++)
        {
            allPlayers[i].freezeInput = false;
        }
        PlayCountdown();
        countdownAnimator.SetTrigger("Rotate");
        yield return new WaitForSeconds(.7f);

        countdownText.text = "";
    }

    /// <summary>
    /// Steps through countdownClips in order; the index is never reset.
    /// </summary>
    void PlayCountdown()
    {
        SoundEffectManager.instance.PlaySound(countdownClips[countdownIndex]);
        countdownIndex += 1;
    }
}
