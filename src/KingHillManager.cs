/*
 * Runs a king-of-the-hill round. SetupManager collects every KingHill and PlayerMovement in the
 * scene, gives each player a leaderboard entry and a progress bar, picks a first hill, then starts
 * an intro coroutine that freezes input, animates the mode text and plays a spoken countdown.
 * Update moves the hill on a random timer and adds frame time to the score of a player who holds
 * the current hill alone. The first score past timeInHills wins the round, which is reported
 * through SaveManager and GameModeManager. RemovePlayer and RespawnPlayer are called from outside
 * to drop or reposition players.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[System.Serializable]
public class LeaderboardUser
{
    public float usrScore;
    public string usrName;
    public Sprite usrBox;
    public Sprite usrFace;
    public int playerIndex;
}

public class KingHillManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake up is the one other scripts reach.
    /// </summary>
    public static KingHillManager instance;

    public List<KingHill> allHills = new List<KingHill>();
    public KingHill currentHill;
    public Transform gameModeText;

    public TextMeshProUGUI countdownText;

    /// <summary>
    /// Length in seconds of the grow and shrink animations of the mode text; perc runs from 0 to 1
    /// over this span.
    /// </summary>
    float modeRate = 0.3f;
    float modeTimer;
    float perc;
    public AnimationCurve modeCurveUp;
    public AnimationCurve modeCurveDown;

    private LabelLocalization myLabel;

    public List<LeaderboardUser> leaderboardUsers = new List<LeaderboardUser>();

    public TextMeshProUGUI winnerText;
    bool winnerFound;

    public List<TextMeshProUGUI> topTexts = new List<TextMeshProUGUI>();

    [Header("ProgressBars")]
    public List<GameObject> barNodes = new List<GameObject>();
    public List<Image> barImgList = new List<Image>();
    public List<Image> plIconBodyList = new List<Image>();
    public List<Image> plIconFaceList = new List<Image>();

    /// <summary>
    /// Seconds a player must hold a hill alone to win; the score is clamped to this value and the
    /// bars show score divided by it.
    /// </summary>
    float timeInHills = 10;
    float hillTimer;
    /// <summary>
    /// Seconds until the next hill move, set by MoveHill to a whole number from 10 to 14.
    /// </summary>
    float hillRate;

    bool active;
    private int countdownIndex;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The bars and icons are indexed by scene player order, so barNodes, plIconBodyList and
    /// plIconFaceList need at least as many entries as there are players.
    /// </summary>
    public void SetupManager()
    {
        myLabel = GetComponent<LabelLocalization>();

        KingHill[] hills = FindObjectsOfType<KingHill>();
        // Every bar and icon is hidden first; only the ones for existing players are shown again
        // below.
        for (int i = 0; i < barNodes.Count; i++)
        {
            barNodes[i].SetActive(false);
        }
        for (int i = 0; i < plIconBodyList.Count; i++)
        {
            plIconBodyList[i].gameObject.SetActive(false);
            plIconFaceList[i].gameObject.SetActive(false);
        }

        LevelManager.instance.levelNameText.transform.localScale = Vector2.zero;

        // With no hills in the scene the manager disables itself before active is set, so Update
        // never scores.
        if (hills.Length == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        for (int i = 0; i < hills.Length; i++)
        {
            allHills.Add(hills[i]);
        }

        // Called before any player is listed; it only needs allHills, and currentHill is still
        // null, so any hill can be chosen.
        MoveHill();

        PlayerMovement[] players = FindObjectsOfType<PlayerMovement>();
        for (int i = 0; i < players.Length; i++)
        {
            playerList.Add(players[i]);

            LeaderboardUser user = new LeaderboardUser();
            // Names are drawn at random and may repeat. RemovePlayer looks players up by this
            // name and their playerId.
            user.usrName = FakeName();
            players[i].userName = user.usrName;
            user.usrBox = players[i].GetComponent<PlayerOutfit>().bodyArt;
            user.usrFace = players[i].GetComponent<PlayerOutfit>().faceSprRen.sprite;
            user.usrScore = 0;
            user.playerIndex = players[i].playerId;
            leaderboardUsers.Add(user);

            // Bar i and icon i belong to players[i], which is the same order as leaderboardUsers
            // and playerList.
            barNodes[i].SetActive(true);
            plIconBodyList[i].gameObject.SetActive(true);
            plIconFaceList[i].gameObject.SetActive(true);
            plIconBodyList[i].sprite = players[i].GetComponent<PlayerOutfit>().bodyArt;
            plIconFaceList[i].sprite = players[i].GetComponent<PlayerOutfit>().faceSprRen.sprite;
        }

        StartCoroutine(ModeTextManager());
        active = true;
    }

    /// <summary>
    /// The intro relies on perc and modeTimer starting at zero. It plays PlayCountdown five times,
    /// once after the text grows and once for each of 3, 2, 1 and the final word, so countdownClips
    /// needs at least five clips.
    /// </summary>
    IEnumerator ModeTextManager()
    {
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < playerList.Count; i++)
        {
            // Start positions are stored 0.2 s after setup, and RespawnPlayer picks from them;
            // before this point the list is empty.
            playerRespawnList.Add(playerList[i].transform.position);
        }

        yield return new WaitForSeconds(.5f);
        for (int i = 0; i < playerList.Count; i++)
        {
            playerList[i].freezeInput = true;
        }

        // timer is clamped to modeRate, so perc reaches exactly 1 and the loop ends after about
        // 0.3 s. For example, at 60 fps that is roughly 18 frames.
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

        //Countdown Dialogue
        PlayCountdown();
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
        // Each step lasts 0.7 s, so input stays frozen for about 2.1 s after the text shrinks.
        countdownText.text = "3";
        PlayCountdown();
        yield return new WaitForSeconds(.7f);
        countdownText.text = "2";
        PlayCountdown();
        yield return new WaitForSeconds(.7f);
        countdownText.text = "1";
        PlayCountdown();
        yield return new WaitForSeconds(.7f);
        // The final word comes from the first entry of the LabelLocalization translations, and
        // input is released at the same moment it appears.
        countdownText.text = myLabel.multipleTranslations[0];

        for (int i = 0; i < playerList.Count; i++)
        {
            playerList[i].freezeInput = false;
        }
        PlayCountdown();
        yield return new WaitForSeconds(.7f);

        countdownText.text = "";
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so any entry of nameIdeas can be returned;
    /// an empty list makes the index fail.
    /// </summary>
    string FakeName()
    {
        return nameIdeas[Random.Range(0, nameIdeas.Count)];
    }

    private void Update()
    {
        if (!active)
            return;

        hillTimer += Time.deltaTime;
        // A hill move also empties the new hill, so a player standing there is counted again only
        // on the next trigger-stay callback.
        if (hillTimer >= hillRate)
        {
            MoveHill();
        }

        SetLeaderboard();

        if (currentHill.aloneInHill)
        {
            for (int i = 0; i < leaderboardUsers.Count; i++)
            {
                // The Count check guards the index; the player who holds the hill alone is matched
                // to a leaderboard entry by playerId.
                if (currentHill.playersInHill.Count > 0 && leaderboardUsers[i].playerIndex == currentHill.playersInHill[0].playerId)
                {
                    leaderboardUsers[i].usrScore += Time.deltaTime;
                    // Scores rise by frame time, so with timeInHills at 10 a player needs just
                    // over 10 s in total alone on hills. Time held is kept across hill moves.
                    if (leaderboardUsers[i].usrScore > timeInHills)
                    {
                        leaderboardUsers[i].usrScore = timeInHills;
                        winnerFound = true;
                        active = false;

                        // active is cleared first, so this win is counted only once and Update
                        // stops from the next frame.
                        SaveManager.instance.playerVersusWins[leaderboardUsers[i].playerIndex]++;

                        // If versus levels remain, the round winner is shown and the next level is
                        // loaded; otherwise the overall versus winner is shown.
                        if (SaveManager.instance.versusLevels.Count > 0)
                        {
                            GameModeManager.instance.ShowRoundWinner("Name", leaderboardUsers[i].usrBox, leaderboardUsers[i].usrFace);
                            StartCoroutine(GameModeManager.instance.FindNextLevel());
                        }
                        else
                        {
                            GameModeManager.instance.ShowVersusWinner();
                        }
                    }
                }
            }
        }
    }
    void SetLeaderboard()
    {
        for (int i = 0; i < leaderboardUsers.Count; i++)
        {
            if (i < topTexts.Count)
            {
                // Bar width is the fraction of the winning time held. For example, a score of 2.5
                // gives an x scale of 0.25.
                float progress = leaderboardUsers[i].usrScore / timeInHills;
                barImgList[i].transform.localScale = new Vector2(progress, 1);
            }
        }
    }

    void MoveHill()
    {
        // The integer overload is used, so the next move comes after 10, 11, 12, 13 or 14 seconds.
        hillRate = Random.Range(10, 15);
        hillTimer = 0;
        int hillIndex = Random.Range(0, allHills.Count);
        // Up to ten rerolls try to avoid picking the same hill again. With a single hill the same
        // one is always kept, and its timer and list are still reset.
        for (int i = 0; i < 10; i++)
        {
            if (currentHill == allHills[hillIndex])
            {
                hillIndex = Random.Range(0, allHills.Count);
            }
        }
        Debug.LogWarning(hillIndex + " is the current hill index");
        currentHill = allHills[hillIndex];
        // Only the chosen hill stays active. Its list is cleared because trigger-exit callbacks do
        // not arrive for an object that is switched off.
        for (int i = 0; i < allHills.Count; i++)
        {
            allHills[i].gameObject.SetActive(false);
        }
        currentHill.EmptyHill();
        currentHill.gameObject.SetActive(true);
    }

    /// <summary>
    /// The entry must match both the name and the playerId. The bar image list is trimmed at the
    /// same index, so later bars shift down one slot to stay aligned with leaderboardUsers.
    /// </summary>
    public void RemovePlayer(string userName, PlayerMovement playerObject)
    {
        for (int i = 0; i < leaderboardUsers.Count; i++)
        {
            if (leaderboardUsers[i].usrName == userName && leaderboardUsers[i].playerIndex == playerObject.playerId)
            {
                leaderboardUsers.RemoveAt(i);
                barImgList.RemoveAt(i);
                break;
            }
        }
        if (currentHill.playersInHill.Contains(playerObject))
        {
            currentHill.playersInHill.Remove(playerObject);
        }
    }
    /// <summary>
    /// Constraints are frozen while the body is moved and then released. The destination is a
    /// random player start position recorded by ModeTextManager.
    /// </summary>
    public void RespawnPlayer(PlayerMovement deadPlayer)
    {
        deadPlayer.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        int randomRespawn = Random.Range(0, playerRespawnList.Count);
        deadPlayer.transform.position = playerRespawnList[randomRespawn];
        deadPlayer.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;

    }

    public List<PlayerMovement> playerList = new List<PlayerMovement>();
    public List<Vector2> playerRespawnList = new List<Vector2>();

    /// <summary>
    /// countdownIndex only grows, so each call plays the next clip in countdownClips.
    /// </summary>
    void PlayCountdown()
    {
        SoundEffectManager.instance.PlaySound(countdownClips[countdownIndex]);
        countdownIndex += 1;
    }

    public List<string> nameIdeas = new List<string>();
    public List<AudioFiles> countdownClips = new List<AudioFiles>();
}
