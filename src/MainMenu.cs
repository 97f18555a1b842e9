/*
 * Runs the main-menu scene as a singleton: Start resets per-session values in SaveManager and then
 * either opens the main node at once (when SaveManager.startup is already true) or shows a
 * press-any-key screen that Update polls through MenuFindFirstPlayer. Each frame, Update routes
 * input by the current node: the coop and party find-player nodes handle joining, ready checks and
 * hold-start-to-leave, and every other node gets stepping through navigationList with yIndex plus
 * confirm (ForwardInMenu) and back (EnterExitNode to previousMenuNode). EnterExitNode is the main
 * transition: it rebuilds navigationList from the entered node's scaler children, sets
 * previousMenuNode, starts the scale coroutines and, for the level-select node, creates buttons
 * from the level list chosen by the entering flags. Picking a level stores its LevelHolder in
 * SaveManager and fades to another scene. The scale, slide and leaderboard coroutines keep their
 * progress in instance fields rather than locals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class MainMenu : MonoBehaviour
{
    //singleton
    public static MainMenu instance;

    public List<TextAsset> levelAssetList = new List<TextAsset>();
    /// <summary>
    /// Scaled together by ScaleProps: grown when the main node is entered, shrunk when it is left.
    /// </summary>
    public List<GameObject> menuProps = new List<GameObject>();

    /// <summary>
    /// ScaleProps decides its direction by comparing the curve it is given with this one, so any
    /// other curve makes it scale from one down to zero.
    /// </summary>
    public AnimationCurve scaleUpCurve;
    public AnimationCurve scaleDownCurve;
    private float timer;
    /// <summary>
    /// Length in seconds of a ScaleProps animation; timer is clamped to it so perc ends at exactly
    /// 1.
    /// </summary>
    private float rate = 0.3f;
    private float perc;
    private float slideTimer;
    /// <summary>
    /// Length in seconds of a SlideInNode move after its start delay.
    /// </summary>
    private float slideRate = 0.5f;
    private float slidePerc;
    private Vector2 startSize;
    private Vector2 endSize;

    /// <summary>
    /// Index of the selected entry in navigationList (or in soloLevelNav on the level node). Node
    /// changes reset it to 0, and Update keeps it between 0 and Count - 1 before calling
    /// PositiveNav or NegativeNav.
    /// </summary>
    public int yIndex;
    public int xRowIndex;

    /// <summary>
    /// Start instantly shrinks every node in this list except index 0.
    /// </summary>
    public List<MenuNodeScript> menuNodes = new List<MenuNodeScript>();
    /// <summary>
    /// Rebuilt from a node's myScalerChildren on every node change; FillLevels also appends the
    /// level buttons it creates.
    /// </summary>
    public List<MenuButtonBase> navigationList = new List<MenuButtonBase>();
    /// <summary>
    /// Level buttons made by FillLevels, in the same order they are appended to navigationList, so
    /// yIndex selects the same button in either list. EmptyLevelNav clears it.
    /// </summary>
    public List<MenuButtonBase> soloLevelNav = new List<MenuButtonBase>();

    /// <summary>
    /// Start sets the localization id of each of these labels to "Menu_PressAnyButton".
    /// </summary>
    public List<LabelLocalization> keyLabelsToButton = new List<LabelLocalization>();

    /// <summary>
    /// While true, Update ignores confirm and back, skips the extra-player options check, and stops
    /// easing the outfit objects.
    /// </summary>
    public bool insideUnlock;
    /// <summary>
    /// While true, movement on vertical nodes and the normal back action are blocked; back instead
    /// closes the leaderboard.
    /// </summary>
    public bool insideLeaderboard;

    private int levelPageIndex = 1;

    /// <summary>
    /// Filled in Start in the same order as showInGameTimerText, so index i in one list matches
    /// index i in the other.
    /// </summary>
    private List<LabelLocalization> inGameTimerLabel = new List<LabelLocalization>();

    [Header("Navigation")]
    public int navIndex;
    /// <summary>
    /// ExitNode saves yIndex here when leaving the main node and EnterNode restores it when
    /// returning.
    /// </summary>
    private int storedMainIndex;
    public GameObject anyKeyNode;
    public LabelLocalization anyKeyLabel;
    public MenuNodeScript previousMenuNode;
    public MenuNodeScript currentMenuNode;
    private float myInputDelay;
    /// <summary>
    /// Countdown in seconds. Confirm and back only act while it is below zero; they set it to 1,
    /// closing the leaderboard sets 0.2, and pressing a locked level sets 0 so the next press isn't
    /// held back.
    /// </summary>
    private float btnDelay;

    [Header("Levels")]
    public StoryHolder soloStoryHolder;
    /// <summary>
    /// Rebuilt from soloStoryHolder when the level node is entered in story mode;
    /// CalculateLevelsBeaten uses whatever it holds when LateStart runs.
    /// </summary>
    public List<LevelHolder> soloLevelFiles = new List<LevelHolder>();
    public List<LevelHolder> coopLevelFiles = new List<LevelHolder>();
    public List<LevelHolder> versusLevelList = new List<LevelHolder>();
    public List<LevelHolder> timeTrialsLevelFiles = new List<LevelHolder>();
    public TextMeshProUGUI totalLevelTimeText;
    public float totalLevelTime;
    public TextMeshProUGUI[] showInGameTimerText;
    /// <summary>
    /// Button prefab for story and coop level lists; ttLevelObjectPrefab is used for time trials.
    /// </summary>
    public GameObject levelObjectPrefab;
    public GameObject ttLevelObjectPrefab;

    [HideInInspector]
    public LabelLocalization menuLabels;

    [Space]
    public TextMeshProUGUI storyBeatText;
    public TextMeshProUGUI storyParText;
    
    public TextMeshProUGUI challengeBeatText;
    public TextMeshProUGUI challengeParText;

    [Header("All Nodes")]
    public MenuNodeScript mainNode;
    public MenuNodeScript soloNode;
    public MenuNodeScript soloLevelNode;
    public MenuNodeScript coopFindPlayerNode;
    public MenuNodeScript unlocksNode;
    public MenuNodeScript partyNode;
    public MenuNodeScript partyFindPlayerNode;
    public MenuNodeScript earlyAccessNode;
    public MenuNodeScript timeTrialsNode;

    //Coop
    [Header("Coop")]
    public Sprite controllerSprite;
    public Sprite keyboardSprite;
    public bool waitingForPlayerTwo;
    public bool waitingForParty;
    /// <summary>
    /// Set when every coop player is ready; EnterExitNode then fills the level node from
    /// coopLevelFiles and ManagePreviousNode reads it.
    /// </summary>
    public bool enteringCoopLevelSelect;
    public bool enteringPartyLevelSelect;
    public bool enteringTimeTrials;
    /// <summary>
    /// Each frame InputSprites copies playerInputSprites[i] into image i, so these lists must not
    /// be longer than that list.
    /// </summary>
    public List<Image> plCoopInputImage = new List<Image>();
    public List<Image> plPartyInputImage = new List<Image>();
    public List<MenuPlayerEntry> menuPlayerEntries = new List<MenuPlayerEntry>();
    public List<MenuPlayerEntry> menuPlayerPartyEntries = new List<MenuPlayerEntry>();

    [Header("Party")]
    public GameObject[] joinControllerObjects;

    public bool insideFindOtherPlayers;
    public GameObject plTwoPressAnyKey;
    public List<GameObject> plPressAnyKeyList = new List<GameObject>();
    /// <summary>
    /// Seconds the start button has been held on a find-player node; more than 1 second returns to
    /// the main node.
    /// </summary>
    private float leavePartyTimer;

    [Header("Unlock Menu")]
    public List<UnlockMenu> unlockMenus = new List<UnlockMenu>();

    public GameObject plTwoUnlockJoinObject;
    public List<GameObject> plUnlockJoinObjects = new List<GameObject>();

    public TextMeshProUGUI amountOfTokenText;
    /// <summary>
    /// Its translated text is a format string that receives the token count in Update.
    /// </summary>
    private LabelLocalization amountOfTokenLabels;

    [Header("Jokes")]
    public TextMeshProUGUI jokeText;
    /// <summary>
    /// One entry is shown at random only when languageIndex is 0; otherwise jokeText is scaled to
    /// zero.
    /// </summary>
    public string[] jokeList;

    [Header("Popup Unlocks")]
    public Transform unlockPopup;
    /// <summary>
    /// Start adds each of these item ids to the unlocked list if it is not there yet.
    /// </summary>
    public List<Item> standardItems = new List<Item>();
    /// <summary>
    /// Eased toward world y = 50 every frame unless a find-player node or the unlock screen is
    /// open.
    /// </summary>
    public List<Transform> outfitObjects = new List<Transform>();
    public AnimationCurve popupCurveUp;
    public AnimationCurve popupCurveDown;
    private float popRate = 0.2f;
    private float popTimer;
    private float popPerc;
    public List<MenuButton> levelsBeaten = new List<MenuButton>();
    public List<MenuButton> parTimeBeat = new List<MenuButton>();
    /// <summary>
    /// While true, navigation, confirm and back are all ignored by Update.
    /// </summary>
    private bool popupActive;
    private bool generatedBeatenLevels;
    private bool generatedBeatenParTime;
    public CodeGeneration cg;
    public TextMeshProUGUI beatenLevelsCodeText;
    public TextMeshProUGUI beatenParTimeCodeText;
    public TextMeshProUGUI beatLevelText;
    public TextMeshProUGUI beatTimeText;
    public TextMeshProUGUI popupPromptText;

    [Space]
    public GameObject leaderboardObject;
    public TextMeshProUGUI leaderboardTextName;
    /// <summary>
    /// Update writes glyph strings from player one's icon set into indices 0 to 9 and sets the font
    /// on every entry; index 1 is also hidden every frame.
    /// </summary>
    public Text[] popupIcons;
    private float lbTimer;
    private float lbPerc;
    /// <summary>
    /// Length in seconds of the LeaderboardScale animation.
    /// </summary>
    private float lbRate = 0.3f;
    private float rbTimer;
    private float rbPerc;
    private float lbBtnTimer;
    private float lbBtnPerc;
    private float lbDelay;
    private float rbDelay;
    /// <summary>
    /// Entries 0 and 1 get glyphs 4 and 6 of player one's icon set; every entry gets that player's
    /// icon font.
    /// </summary>
    public Text[] icons;
    public TextMeshProUGUI globalFriendsText;
    private LabelLocalization globalFriendLabel;
    public AnimationCurve iconWobble;
    [Space]
    public Transform[] peakleaderboardIcons;
    public float peakIcons;

    private int curLeaderboard;

    /// <summary>
    /// console specifics
    /// </summary>
    [Header("Console Specifics")]
    public GameObject customLevelBtn;
    /// <summary>
    /// After Start destroys customLevelBtn, each of these is moved down 60 units.
    /// </summary>
    public List<GameObject> buttonsAboveCustomLvlBtn = new List<GameObject>();


    [Header("Editor Event")]
    public MenuButton levelEditorButton;

    [Header("CrowdControl")]
    public GameObject crowdControlMng;

    [Header("CE1 Event")]
    public bool ceOneEventActive;
    public Transform ceOneNode;
    public LevelHolder ceOneLevel;
    public ReadFileFromWeb readFile;

    [Header("Audio")]
    public AudioFiles sfNav;
    public AudioFiles sfConfirm;

    /// <summary>
    /// Seconds since this menu started. EnterExitNode plays the confirm sound only after 1 second,
    /// so the first transition at load makes no sound.
    /// </summary>
    private float firstAudioTimer;
    /// <summary>
    /// Seconds the start button has been held. At 5 seconds or more, ResetSave is called again on
    /// every frame the button stays held, since the timer is only cleared on release.
    /// </summary>
    private float resetSaveTimer;

    [Header("DLC 1")]
    public List<Item> dlcPackOneBbb = new List<Item> ();
    /// <summary>
    /// Guard that makes AddDlcOne do its work only once for this menu instance.
    /// </summary>
    public bool checkedDlcOne;

    /// <summary>
    /// Unity runs Awake before any Start in the scene, so instance is already set when Start or
    /// other scripts' Start methods use it.
    /// </summary>
    private void Awake()
    {
        instance = this;
        menuLabels = GetComponent<LabelLocalization>();
    }

    /// <summary>
    /// Clears editor, versus and custom-level state left in SaveManager by earlier scenes, then
    /// picks between returning straight to the menu and showing the press-any-key screen.
    /// </summary>
    void Start()
    {
        SaveManager.instance.editorCamPos = new Vector3(0, 0, -10);
        SaveManager.instance.editorCamZoom = 0f;
        SaveManager.instance.usingLevelEditor = false;
        SaveManager.instance.customPlayerSpawn = false;

        // Parks the unlocks node 720 units above its parent's origin.
        unlocksNode.transform.localPosition = new Vector2(0, 720);

        SaveManager.instance.customSoundFilesPlayed.Clear ();

        MusicManager.instance.SetupAmbience (-1, -1, - 1);

        // The loop is bounded by playerVersusWins.Count, so versusFalls and versusJumps must have
        // at least as many entries.
        for (int i = 0; i < SaveManager.instance.playerVersusWins.Count; i++)
        {
            SaveManager.instance.playerVersusWins[i] = 0;
            SaveManager.instance.versusFalls[i] = 0;
            SaveManager.instance.versusJumps[i] = 0;
        }

        SaveManager.instance.versusLevels.Clear();

        amountOfTokenLabels = amountOfTokenText.GetComponent<LabelLocalization>();
        globalFriendLabel = globalFriendsText.GetComponent<LabelLocalization>();

        AutoSplitterData.levelID = 0;
        AutoSplitterData.isRunning = 0;

        popupPromptText.gameObject.SetActive(false);
        // Removes the custom-level button and moves the buttons above it down 60 units to close
        // the gap.
        Destroy(customLevelBtn);
        for (int i = 0; i < buttonsAboveCustomLvlBtn.Count; i++)
        {
            buttonsAboveCustomLvlBtn[i].transform.localPosition = new Vector2(buttonsAboveCustomLvlBtn[i].transform.localPosition.x, buttonsAboveCustomLvlBtn[i].transform.localPosition.y - 60);
        }


        mainNode.SetupMe();

        for (int i = 0; i < keyLabelsToButton.Count; i++)
        {
            keyLabelsToButton[i].id = "Menu_PressAnyButton";
        }

        SaveManager.instance.currentLevelTimer = 0;

        for (int i = 0; i < showInGameTimerText.Length; i++)
        {
            inGameTimerLabel.Add(showInGameTimerText[i].GetComponent<LabelLocalization>());
        }

        // Invoke finds the method by name, so this string must match LateStart exactly; it runs
        // 0.2 seconds later.
        Invoke("LateStart", 0.2f);

        // startup is set true by MenuFindFirstPlayer, so it is true when the menu is reopened
        // after a first player was already found. In that case the press-any-key node is skipped
        // and MenuStart runs at once.
        if (SaveManager.instance.startup == true)
        {
            anyKeyNode.SetActive(false);
            for (int i = 0; i < menuNodes.Count; i++)
            {
                // Index 0 is left at its current scale; every other node is collapsed.
                if (i > 0)
                {
                    menuNodes[i].InstantScaleToZero();
                }
            }
            MenuStart();
        }
        else
        {
            TranslationsManager.instance.NewLanguage();
            StartCoroutine(ScaleProps(scaleDownCurve));
            AssignControllerTest.instance.AssignStart();
            for (int i = 0; i < menuNodes.Count; i++)
            {
                if (i > 0)
                {
                    menuNodes[i].InstantScaleToZero();
                }
            }
            StartCoroutine(mainNode.ScaleChildren(mainNode.scaleDownCurve));
        }

        for (int i = 0; i < standardItems.Count; i++)
        {
            if (SaveManager.instance.unlockedItems.Contains(standardItems[i].itemId) == false)
            {
                SaveManager.instance.unlockedItems.Add(standardItems[i].itemId);
            }
        }

        // The saved outfit is loaded unless versionIndex is 5.
        if (PlatformScript.instance.versionIndex != 5) SaveManager.instance.LoadOutfit();

        SaveManager.instance.currentHolder = null;
        SaveManager.instance.customLevelPath.Clear();
        SaveManager.instance.customLevelNames.Clear();

        if (SystemSaveSettings.instance.languageIndex == 0)
        { 
            // Random.Range with int arguments excludes the upper bound, so any index from 0 to
            // Length - 1 can be picked.
            int randomIndex = UnityEngine.Random.Range(0, jokeList.Length);
            jokeText.text = jokeList[randomIndex];
        }
        else jokeText.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Runs 0.2 seconds after Start. It fills the timer labels, checks two achievements and updates
    /// the beaten-level counters.
    /// </summary>
    void LateStart()
    {
        for (int i = 0; i < inGameTimerLabel.Count; i++)
        {
            // translatedText is a format string; the {0} slot gets the translation at index
            // showInGameTimer (0 or 1).
            string label = string.Format(inGameTimerLabel[i].translatedText, menuLabels.multipleTranslations[SaveManager.instance.showInGameTimer]);
            showInGameTimerText[i].text = label;
        }

        if (SaveManager.instance.unlockedItems.Count >= 40)
        {
            AchievementManager.instance.CheckAchievement("UnlockForty");
        }

        int count = 0;
        for (int i = 0; i < SaveManager.instance.completedLevelsWithNoRotation.Count; i++)
        {
            // The range 100 to 126 inclusive holds 27 IDs, which matches the threshold of 27
            // checked below.
            if (SaveManager.instance.completedLevelsWithNoRotation[i] >= 100 && SaveManager.instance.completedLevelsWithNoRotation[i] <= 126)
            {
                count++;
                Debug.Log("Story level ID completed without rotation: " + SaveManager.instance.completedLevelsWithNoRotation[i]);
            }
        }

        Debug.Log("Amount of story levels without rotation: " + count);
        if (count >= 27)
        {
            AchievementManager.instance.CheckAchievement("StoryRotationLevel");
        }

        CalculateLevelsBeaten();
    }

    /// <summary>
    /// Unlocks every item of the first DLC pack that is not unlocked yet. It works only on the
    /// first call per menu instance because of checkedDlcOne.
    /// </summary>
    public void AddDlcOne ()
    {
        if (checkedDlcOne)
        {
            return;
        }

        checkedDlcOne = true;
        Debug.LogError("Adding DLC One");
        for (int i = 0; i < dlcPackOneBbb.Count; i++)
        {
            if (SaveManager.instance.unlockedItems.Contains(dlcPackOneBbb[i].itemId) == false)
            {
                SaveManager.instance.unlockedItems.Add(dlcPackOneBbb[i].itemId);
                Debug.LogError("DLC ONE - Added Item: " + dlcPackOneBbb[i].itemId);
            }
        }
    }

    /// <summary>
    /// For each solo level, looks for its id in completedLevels and counts it as beaten.
    /// completedTimer is read at the same index, so the two save lists are parallel. A recorded
    /// time equal to the par time counts as under par. With 10 solo levels, 7 found and 3 of those
    /// within par, the texts read "7/10" and "3/10".
    /// </summary>
    void CalculateLevelsBeaten()
    {
        int beatenAmount = 0;
        int parTimeAmount = 0;

        for (int i = 0; i < soloLevelFiles.Count; i++)
        {
            for (int completedIndex = 0; completedIndex < SaveManager.instance.completedLevels.Count; completedIndex++)
            {
                if (SaveManager.instance.completedLevels[completedIndex] == soloLevelFiles[i].levelId)
                {
                    beatenAmount++;

                    if (soloLevelFiles[i].parTime >= SaveManager.instance.completedTimer[completedIndex])
                    {
                        parTimeAmount++;
                    }
                }
            }
        }

        storyBeatText.text = beatenAmount + "/" + soloLevelFiles.Count;
        storyParText.text = parTimeAmount + "/" + soloLevelFiles.Count;

        // The challenge counter covers only level id 400: beaten comes from completedLevels and
        // par from completedLevelsWithPar.
        if (SaveManager.instance.completedLevels.Contains(400))
        {
            challengeBeatText.text = "1/1";
        }
        else challengeBeatText.text = "0/1";

        if (SaveManager.instance.completedLevelsWithPar.Contains(400))
        {
            challengeParText.text = "1/1";
        }
        else challengeParText.text = "0/1";
    }

    /// <summary>
    /// Scales leaderboardObject from one toward zero as the curve's output goes from 0 to 1, over
    /// lbRate (0.3 s). The timer is clamped so lbPerc reaches exactly 1 and the loop ends.
    /// </summary>
    IEnumerator LeaderboardScale(AnimationCurve curve)
    {
        lbTimer = 0;
        lbPerc = 0;
        while (lbPerc < 1)
        {
            lbTimer += Time.deltaTime;
            if (lbTimer >= lbRate)
            {
                lbTimer = lbRate;
            }
            lbPerc = lbTimer / lbRate;
            leaderboardObject.transform.localScale = Vector2.LerpUnclamped(Vector2.one, Vector2.zero, curve.Evaluate(lbPerc));
            yield return null;
        }
    }

    /// <summary>
    /// Turns on scaling for the main node's children and enters the main node with no node to exit.
    /// EnterExitNode then rebuilds navigationList from the same children and highlights entry 0.
    /// Last, it clears the checkpoint and current level and saves.
    /// </summary>
    private void MenuStart()
    {
        for (int i = 0; i < mainNode.myScalerChildren.Count; i++)
        {
            navigationList.Add(mainNode.myScalerChildren[i].GetComponent<MenuButtonBase>());
            mainNode.myScalerChildren[i].allowedToScale = true;
        }

        EnterExitNode(mainNode, null);

        SaveManager.instance.latestCheckpoint = Vector2.zero;
        SaveManager.instance.Save ();
        SaveManager.instance.currentLevel = null;
    }

    /// <summary>
    /// Formats seconds as hh:mm:ss.ms. For example, 3725.5 gives "01:02:05.500". The milliseconds
    /// use three digits, so a value of 5 ms shows as "005", and the seconds are floored, so 59.6
    /// seconds shows as "59".
    /// </summary>
    public string ConvertTimer(float curTime)
    {
        // "00" pads to at least two digits but doesn't cap them, so 100 hours prints as "100".
        string hourS = Mathf.Floor((curTime) / 3600).ToString("00");
        string minS = Mathf.Floor((curTime) / 60 % 60).ToString("00");
        string secS = Mathf.Floor(curTime % 60).ToString("00");
        float ms = Mathf.Floor((curTime * 1000) % 1000);
        string milliseconds = ms.ToString("000");
        return string.Format("{0}:{1}:{2}.{3}", hourS, minS, secS, milliseconds);
    }

    /// <summary>
    /// Runs every frame. It first updates visuals that don't depend on input (crowd control,
    /// outfits, event node, icons, token text), then handles input through one branch chosen by
    /// startup and the current node.
    /// </summary>
    void Update()
    {
        // Crowd control is turned on or off every frame from the saved setting, and the cursor is
        // shown while it is on.
        if (SystemSaveSettings.instance.crowdControlEnabled == 0)
        {
            crowdControlMng.SetActive(false);
        }
        else
        {
            crowdControlMng.SetActive(true);
            Cursor.visible = true;
        }

        if (currentMenuNode != partyFindPlayerNode && currentMenuNode != coopFindPlayerNode && insideUnlock == false)
        {
            for (int i = 0; i < outfitObjects.Count; i++)
            {
                Vector2 newTargetMove = new Vector2(outfitObjects[i].position.x, 50);
                // Lerp with 5 * deltaTime moves a fixed share of the remaining distance each frame
                // (about 8% at 60 fps), so the objects ease in and slow down as they arrive.
                outfitObjects[i].position = Vector2.Lerp(outfitObjects[i].position, newTargetMove, 5 * Time.deltaTime);
            }
        }

        if (ceOneEventActive == true) ceOneNode.localPosition = Vector2.zero;
        else ceOneNode.localPosition = new Vector2(100000, 10000);

        if (soloNode == currentMenuNode && yIndex ==1)
        {
            peakIcons = 1;
        }
        else peakIcons = 0;

        for (int i = 0; i < peakleaderboardIcons.Length; i++)
        {
            Vector2 targetSize = new Vector2(peakIcons, peakIcons);
            peakleaderboardIcons[i].localScale = Vector2.Lerp(peakleaderboardIcons[i].localScale, targetSize, 10 * Time.deltaTime);
        }

        firstAudioTimer += Time.deltaTime;

        if (InputManager.instance.startBtn == true)
        {
            resetSaveTimer += Time.deltaTime;
            if (resetSaveTimer >= 5)
            {
                // Called every frame once the hold passes 5 seconds, for as long as start stays
                // held.
                PlatformScript.instance.ResetSave();
            }
        }
        else
        {
            resetSaveTimer = 0;
        }

        popupIcons[1].gameObject.SetActive(false);

        myInputDelay -= Time.deltaTime;
        btnDelay -= Time.deltaTime;


        amountOfTokenText.text = string.Format (amountOfTokenLabels.translatedText, SaveManager.instance.amountOfTokens);

        // Needs at least one known player input type; all glyphs and fonts come from player one's
        // icon set.
        if (AssignControllerTest.instance.playerInputType.Count > 0)
        {
            Font popupFont = AssignControllerTest.instance.GetIconFont(AssignControllerTest.instance.playerInputType[0]);

            for (int i = 0; i < popupIcons.Length; i++)
            {
                if (i == 0) popupIcons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[3];
                if (i == 1) popupIcons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[2];
                if (i == 2) popupIcons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[4];
                if (i == 3) popupIcons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[5];
                if (i == 4) popupIcons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[3];
                if (i == 5) popupIcons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[2];
                if (i == 6) popupIcons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[3];
                if (i == 7) popupIcons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[2];

                if (i == 8) popupIcons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[5];
                if (i == 9) popupIcons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[5];

                popupIcons[i].font = popupFont;
            }

            Font plFont = AssignControllerTest.instance.GetIconFont(AssignControllerTest.instance.playerInputType[0]);
            for (int i = 0; i < icons.Length; i++)
            {
                if (i == 0) icons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[4];
                if (i == 1) icons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[6];

                icons[i].font = plFont;
            }

        }

        InputSprites();

        // Before the first player is found, only first-player detection runs and all other menu
        // input is ignored.
        if (SaveManager.instance.startup == false)
        {
            MenuFindFirstPlayer();
        }
        else
        {
            // Coop join screen: shows the second-player join prompt and keeps looking for a second
            // player every frame.
            if (currentMenuNode == coopFindPlayerNode)
            {
                plTwoUnlockJoinObject.SetActive(true);
                AssignControllerTest.instance.FindSecondPlayer();

                // Holding start for more than a second clears the waiting flags, hides every coop
                // entry, shows its unlock menu again and returns to the main node.
                if (InputManager.instance.startBtn == true)
                {
                    leavePartyTimer += Time.deltaTime;

                    if (leavePartyTimer > 1)
                    {
                        waitingForParty = false;
                        waitingForPlayerTwo = false;
                        insideFindOtherPlayers = false;

                        for (int i = 0; i < menuPlayerEntries.Count; i++)
                        {
                            menuPlayerEntries[i].readyObject.SetActive(false);
                            menuPlayerEntries[i].gameObject.SetActive(false);
                            menuPlayerEntries[i].active = false;
                            menuPlayerEntries[i].myUnlockMenu.gameObject.SetActive(true);
                        }

                        EnterExitNode(mainNode, coopFindPlayerNode);

                        leavePartyTimer = 0;
                    }
                }
                else
                {
                    leavePartyTimer = 0;
                }

                int countReady = 0;
                // menuPlayerEntries must have at least currentPlayerAssigning entries.
                for (int i = 0; i < AssignControllerTest.instance.currentPlayerAssigning; i++)
                {
                    if (menuPlayerEntries[i].readyToStart == true)
                    {
                        countReady += 1;
                    }
                }

                // All assigned players must be ready and there must be at least two. For example,
                // 2 assigned and 2 ready moves on; 1 assigned and 1 ready does not.
                // enteringCoopLevelSelect makes EnterExitNode fill the level node from
                // coopLevelFiles.
                if (countReady == AssignControllerTest.instance.currentPlayerAssigning && countReady > 1)
                {
                    insideFindOtherPlayers = false;
                    enteringCoopLevelSelect = true;

                    for (int i = 0; i < AssignControllerTest.instance.currentPlayerAssigning; i++)
                    {
                        menuPlayerEntries[i].readyObject.SetActive(false);
                    }

                    for (int i = 0; i < AssignControllerTest.instance.playerInputType.Count; i++)
                    {
                        Debug.LogError("player " + i + " has controller: " + AssignControllerTest.instance.playerInputType[i]);
                    }

                    EnterExitNode(soloLevelNode, coopFindPlayerNode);
                }
            }
            else
            {
                plTwoUnlockJoinObject.SetActive(false);

                // Party join screen: the same hold-to-leave and ready rules as coop, but it goes
                // to partyNode and shows a join prompt for each empty slot.
                if (currentMenuNode == partyFindPlayerNode)
                {
                    if (InputManager.instance.startBtn == true)
                    {
                        leavePartyTimer += Time.deltaTime;

                        if (leavePartyTimer > 1)
                        {
                            waitingForParty = false;
                            insideFindOtherPlayers = false;

                            for (int i = 0; i < menuPlayerPartyEntries.Count; i++)
                            {
                                Debug.Log(menuPlayerPartyEntries[i].name);
                                menuPlayerPartyEntries[i].readyObject.SetActive(false);
                                menuPlayerPartyEntries[i].gameObject.SetActive(false);
                                menuPlayerPartyEntries[i].active = false;
                                menuPlayerPartyEntries[i].myUnlockMenu.gameObject.SetActive(true);

                            }

                            EnterExitNode(mainNode, partyFindPlayerNode);
                            
                            leavePartyTimer = 0;
                        }
                    }
                    else
                    {
                        leavePartyTimer = 0;
                    }

                    for (int i = 0; i < joinControllerObjects.Length; i++)
                    {
                        // With 2 players assigned, slots 0 and 1 are hidden and slots 2 onward
                        // show their join prompt.
                        if (AssignControllerTest.instance.currentPlayerAssigning <= i)
                        {
                            joinControllerObjects[i].SetActive(true);
                        }
                        else
                        {
                            joinControllerObjects[i].SetActive(false);
                        }
                    }
                    AssignControllerTest.instance.FindParty();

                    // The hold-start exit above may already have switched to the main node this
                    // frame; in that case the ready check is skipped.
                    if (currentMenuNode == partyFindPlayerNode)
                    {
                        int countReady = 0;
                        for (int i = 0; i < AssignControllerTest.instance.currentPlayerAssigning; i++)
                        {
                            if (menuPlayerPartyEntries[i].readyToStart == true)
                            {
                                countReady += 1;
                            }
                        }

                        Debug.Log("In here. " + countReady + "/" + AssignControllerTest.instance.currentPlayerAssigning);

                        if (countReady == AssignControllerTest.instance.currentPlayerAssigning && countReady > 1)
                        {
                            waitingForParty = false;
                            insideFindOtherPlayers = false;
                            enteringPartyLevelSelect = true;

                            for (int i = 0; i < AssignControllerTest.instance.currentPlayerAssigning; i++)
                            {
                                menuPlayerPartyEntries[i].readyObject.SetActive(false);
                            }

                            EnterExitNode(partyNode, partyFindPlayerNode);
                        }                    
                    }
                }
                else
                {
                    if (SettingsScript.instance.insideSettings == false)
                    {

                        // With the keyboard and no movement held, the input delay is forced below
                        // zero so the next key press moves at once.
                        if (AssignControllerTest.instance.keyboardAssigned == true && InputManager.instance.vMove == 0 && InputManager.instance.hMenuMove == 0)
                        {
                            InputManager.instance.inputDelay = -1;
                        }

                        // Only nodes marked vertical-only respond here: up (vMove above 0.2) moves
                        // to a lower index and down to a higher one. The yIndex bounds stop
                        // NegativeNav and PositiveNav at the list ends. Nodes with both flags or
                        // neither ignore movement.
                        if (currentMenuNode.verticalNavigation == true && currentMenuNode.horizontalNavigation == false && popupActive == false)
                        {
                            if (insideLeaderboard == false)
                            {
                                if (InputManager.instance.vMove > 0.2f && InputManager.instance.inputDelay < 0 && yIndex > 0)
                                {
                                    NegativeNav();
                                }
                                else if (InputManager.instance.vMove < -0.2f && InputManager.instance.inputDelay < 0 && yIndex < navigationList.Count - 1)
                                {
                                    PositiveNav();
                                }
                            }
                        }

                        // Horizontal-only nodes: right moves to a higher index and left to a lower
                        // one, with the same 0.2 dead zone and bounds.
                        if (currentMenuNode.verticalNavigation == false && currentMenuNode.horizontalNavigation == true && popupActive == false)
                        {
                            if (InputManager.instance.hMenuMove > 0.2f && InputManager.instance.inputDelay < 0 && yIndex < navigationList.Count - 1)
                            {
                                PositiveNav();
                            }
                            else if (InputManager.instance.hMenuMove < -0.2f && InputManager.instance.inputDelay < 0 && yIndex > 0)
                            {
                                NegativeNav();
                            }
                        }

                        // Y toggles showInGameTimer between 0 and 1 and refreshes every timer
                        // label with the matching translation.
                        if (InputManager.instance.yBtnDwn == true)
                        {
                            if (SaveManager.instance.showInGameTimer == 0) SaveManager.instance.showInGameTimer = 1;
                            else SaveManager.instance.showInGameTimer = 0;

                            for (int i = 0; i < inGameTimerLabel.Count; i++)
                            {
                                string label = string.Format(inGameTimerLabel[i].translatedText, menuLabels.multipleTranslations[SaveManager.instance.showInGameTimer]);
                                showInGameTimerText[i].text = label;
                            }
                        }

                        if (insideUnlock == false)
                        {
                            // Checks Rewired players 0 to currentPlayerAssigning - 2; with 3
                            // players assigned, players 0 and 1 are checked. If one presses A
                            // while an options button is selected, navigation passes to that
                            // player and the button is pressed. The return stops the same press
                            // from also reaching the confirm check below.
                            for (int i = 0; i < AssignControllerTest.instance.currentPlayerAssigning-1; i++)
                            {
                                int aButtonActionId = ReInput.mapping.GetActionId("aButton");
                                if (ReInput.players.GetPlayer(i).GetButtonDown(aButtonActionId))
                                {
                                    if (navigationList[yIndex].GetComponent<MenuButton>().menuBtnType == MenuButton.MenuButtonTypes.options)
                                    {
                                        Debug.Log("player " + i + " pressed a button");
                                        SettingsScript.instance.curPlIndexNav = i;
                                        InputManager.instance.ChangePlayer(i);
                                        ForwardInMenu();
                                        return;
                                    }
                                }
                            }
                        }

                        // && binds tighter than ||, so each half (menu A or Return) has its own
                        // full set of guards.
                        if (InputManager.instance.menuABtnDwn == true && insideUnlock == false && insideFindOtherPlayers == false && btnDelay < 0 && popupActive == false || Input.GetKeyDown(KeyCode.Return) && insideUnlock == false && insideFindOtherPlayers == false && btnDelay < 0 && popupActive == false)
                        {
                            ForwardInMenu();
                        }

                        // Back is not allowed on the main node or inside the leaderboard, which
                        // has its own close action below.
                        if (InputManager.instance.menuBBtnDwn == true && currentMenuNode != mainNode && insideUnlock == false && insideFindOtherPlayers == false && btnDelay < 0 && popupActive == false && insideLeaderboard == false|| Input.GetKeyDown(KeyCode.Escape) && currentMenuNode != mainNode && insideUnlock == false && insideFindOtherPlayers == false && btnDelay < 0 && popupActive == false && insideLeaderboard == false)
                        {
                            // previousMenuNode was set by ManagePreviousNode when the current node
                            // was entered.
                            EnterExitNode(previousMenuNode, currentMenuNode);
                            btnDelay = 1f;
                        }

                        if (InputManager.instance.menuBBtnDwn == true && insideLeaderboard == true && btnDelay < 0 || Input.GetKeyDown(KeyCode.Escape) && insideLeaderboard == true && btnDelay < 0)
                        {
                            insideLeaderboard = false;
                            StartCoroutine(LeaderboardScale(popupCurveDown));
                            btnDelay = 0.2f;
                        }
                    }
                }
            }
        }
    }

    private void SwapLeaderboard()
    {
    }

    /// <summary>
    /// Confirms the selected entry. On the level node it loads the chosen level unless the level is
    /// locked; on any other node it calls the button's OnPress. Both paths then set btnDelay to 1.
    /// </summary>
    void ForwardInMenu()
    {
        for (int i = 0; i < inGameTimerLabel.Count; i++)
        {
            string label = string.Format(inGameTimerLabel[i].translatedText, menuLabels.multipleTranslations[SaveManager.instance.showInGameTimer]);
            showInGameTimerText[i].text = label;
        }

        if (currentMenuNode == soloLevelNode)
        {
            // A locked level does nothing, and btnDelay is set to 0 so the next press is not
            // delayed.
            if (soloLevelNav[yIndex].GetComponent<MenuButton>().lockedLevel)
            {
                btnDelay = 0;
                return;
            }

            if (soloLevelNav[yIndex].GetComponent<MenuButton>().audioOnPress != null)
                SoundEffectManager.instance.PlaySound(soloLevelNav[yIndex].GetComponent<MenuButton>().audioOnPress);

            // currentHolder must be set before LoadTestLevel, which reads its cutscene settings.
            SaveManager.instance.currentHolder = soloLevelNav[yIndex].GetComponent<MenuButton>().levelToLoad;
            LoadTestLevel(soloLevelNav[yIndex].GetComponent<MenuButton>().levelToLoad.myLevelAsset);
        }
        else
        {
            if (navigationList[yIndex].audioOnPress != null)
                SoundEffectManager.instance.PlaySound(navigationList[yIndex].audioOnPress);


            navigationList[yIndex].OnPress();
        }

        btnDelay = 1;
    }

    void InputSprites()
    {
        for (int i = 0; i < plCoopInputImage.Count; i++)
        {
            plCoopInputImage[i].sprite = AssignControllerTest.instance.playerInputSprites[i];
        }
        for (int i = 0; i < plPartyInputImage.Count; i++)
        {
            plPartyInputImage[i].sprite = AssignControllerTest.instance.playerInputSprites[i];
        }
    }

    /// <summary>
    /// Moves the highlight to the next entry by swapping scaler curves. The caller must make sure
    /// yIndex + 1 is still inside navigationList. On nodes with moveCheck, targetMove.y moves by
    /// ySortDistance so the list scrolls with the selection.
    /// </summary>
    void PositiveNav()
    {
        navigationList[yIndex].GetComponent<MenuScaler>().SetCurve(navigationList[yIndex].GetComponent<MenuScaler>().nonSelectedCurve, false);
        yIndex += 1;
        navigationList[yIndex].GetComponent<MenuScaler>().SetCurve(navigationList[yIndex].GetComponent<MenuScaler>().selectedCurve, false);
        InputManager.instance.ResetInputDelay();
        SoundEffectManager.instance.PlaySound(sfNav);
        
        if (currentMenuNode.moveCheck == true)
        {
            currentMenuNode.targetMove.y += currentMenuNode.ySortDistance;
        }
    }
    /// <summary>
    /// The mirror of PositiveNav: the caller must make sure yIndex is above 0, and the scroll
    /// target moves the other way.
    /// </summary>
    void NegativeNav()
    {
        navigationList[yIndex].GetComponent<MenuScaler>().SetCurve(navigationList[yIndex].GetComponent<MenuScaler>().nonSelectedCurve, false);
        yIndex -= 1;
        navigationList[yIndex].GetComponent<MenuScaler>().SetCurve(navigationList[yIndex].GetComponent<MenuScaler>().selectedCurve, false);
        InputManager.instance.ResetInputDelay();
        SoundEffectManager.instance.PlaySound(sfNav);
        if (currentMenuNode.moveCheck == true)
        {
            currentMenuNode.targetMove.y -= currentMenuNode.ySortDistance;
        }
    }

    /// <summary>
    /// The central node transition. It rebuilds navigationList from enterNode, sets currentMenuNode
    /// before ManagePreviousNode (which reads it), starts the scale coroutines, and fills the level
    /// node when that is the target. exitNode may be null. The exit node is shrunk with enterNode's
    /// scaleDownCurve, not its own.
    /// </summary>
    public void EnterExitNode(MenuNodeScript enterNode, MenuNodeScript exitNode)
    {
        navigationList.Clear();
        yIndex = 0;
        for (int i = 0; i < enterNode.myScalerChildren.Count; i++)
        {
            navigationList.Add(enterNode.myScalerChildren[i].GetComponent<MenuButtonBase>());
        }
        currentMenuNode = enterNode;
        ManagePreviousNode();
        StartCoroutine(enterNode.ScaleChildren(enterNode.scaleUpCurve));
        if (exitNode != null)
        {
            StartCoroutine(exitNode.ScaleChildren(enterNode.scaleDownCurve));
        }

        if (exitNode == mainNode)
        {
            StartCoroutine(ScaleProps(scaleDownCurve));
        }

        if (currentMenuNode == mainNode)
        {
            StartCoroutine(ScaleProps(scaleUpCurve));

            // Returning to main destroys the generated level buttons so the next visit to the
            // level node builds a fresh list.
            EmptyLevelNav();
        }

        if (enterNode == soloNode)
        {
            soloLevelNode.ResetNode();
        }

        if (enterNode == mainNode)
        {
            soloLevelNode.ResetNode();
            enteringTimeTrials = false;
        }

        if (exitNode == soloNode)
        {
            foreach (MenuScaler menuScaler in soloNode.GetComponentsInChildren<MenuScaler>())
            {
                menuScaler.SetCurve(menuScaler.nonSelectedCurve, true);
            }
        }

        if (currentMenuNode == soloLevelNode && enteringCoopLevelSelect == false && enteringPartyLevelSelect == false && enteringTimeTrials == false)
        {
            // Story mode: links the story's holders in order, copies them into soloLevelFiles and
            // builds buttons from them. FillLevels does nothing if the node still has children.
            if (soloStoryHolder != null)
            {
                SetUpLevels(soloStoryHolder);

                soloLevelFiles.Clear();
                for (int i = 0; i < soloStoryHolder.lvlHolders.Count; i++)
                {
                    soloLevelFiles.Add(soloStoryHolder.lvlHolders[i]);
                }
            }

            FillLevels(soloLevelFiles, levelObjectPrefab);
        }
        else if (currentMenuNode == soloLevelNode && enteringCoopLevelSelect == true)
        {
            FillLevels(coopLevelFiles, levelObjectPrefab);
        }
        else if (currentMenuNode == soloLevelNode && enteringPartyLevelSelect == true)
        {
        }
        else
        {
            if (currentMenuNode == soloLevelNode && enteringTimeTrials == true)
            {
                FillLevels(timeTrialsLevelFiles, ttLevelObjectPrefab);
            }
        }

        // navigationList can be empty, for example on a node with no scaler children, so the
        // highlight is only applied when there is an entry.
        if (navigationList.Count > 0)
        {
            navigationList[yIndex].GetComponent<MenuScaler>().SetCurve(navigationList[yIndex].GetComponent<MenuScaler>().selectedCurve, false);
        }

        if (firstAudioTimer > 1)
        {
            SoundEffectManager.instance.PlaySound(sfConfirm);
        }
    }

    /// <summary>
    /// Links each holder to the one after it and gives the last one null. With three holders, 0
    /// links to 1, 1 links to 2, and 2 links to null.
    /// </summary>
    void SetUpLevels(StoryHolder sh)
    {
        for (int i = 0; i < sh.lvlHolders.Count; i++)
        {
            if (i < sh.lvlHolders.Count -1)
            {
                sh.lvlHolders[i].nextLevel = sh.lvlHolders[i + 1];
            }
            else sh.lvlHolders[i].nextLevel = null;
        }
    }

    /// <summary>
    /// Half of a split transition, used with ExitNode. It restores the saved main index when
    /// entering main. Unlike EnterExitNode, it does not change previousMenuNode or apply the
    /// highlighted curve.
    /// </summary>
    public void EnterNode(MenuNodeScript enterNode)
    {
        navigationList.Clear();
        yIndex = 0;

        if (enterNode == mainNode)
        {
            yIndex = storedMainIndex;
        }

        for (int i = 0; i < enterNode.myScalerChildren.Count; i++)
        {
            navigationList.Add(enterNode.myScalerChildren[i].GetComponent<MenuButtonBase>());
        }
        currentMenuNode = enterNode;

        StartCoroutine(enterNode.ScaleChildren(enterNode.scaleUpCurve));

        if (currentMenuNode == mainNode)
        {
            StartCoroutine(ScaleProps(scaleUpCurve));
        }


        SoundEffectManager.instance.PlaySound(sfConfirm);
    }
    /// <summary>
    /// Empties navigationList and starts the node's shrink animation; the list stays empty until
    /// EnterNode rebuilds it.
    /// </summary>
    public void ExitNode(MenuNodeScript exitNode)
    {
        navigationList.Clear();

        if (exitNode == mainNode)
        {
            storedMainIndex = yIndex;

        }
        yIndex = 0;

        StartCoroutine(exitNode.ScaleChildren(exitNode.scaleDownCurve));

        if (exitNode == mainNode)
        {
            StartCoroutine(ScaleProps(scaleDownCurve));
        }

        SoundEffectManager.instance.PlaySound(sfConfirm);
    }

    /// <summary>
    /// Waits slideDelay seconds, then moves the node in a straight line from startPos to endPos
    /// over slideRate (0.5 s).
    /// </summary>
    public IEnumerator SlideInNode(GameObject nodeToSlide, Vector2 startPos, Vector2 endPos, float slideDelay)
    {
        yield return new WaitForSeconds(slideDelay);
        slideTimer = 0;
        slidePerc = 0;
        while (slidePerc < 1)
        {
            slideTimer += Time.deltaTime;
            if (slideTimer >= slideRate)
            {
                slideTimer = slideRate;
            }
            slidePerc = slideTimer / slideRate;
            nodeToSlide.transform.localPosition = Vector2.LerpUnclamped(startPos, endPos, slidePerc);
            yield return null;
        }
    }

    /// <summary>
    /// Fades out the music, stores the level asset, then fades to the holder's cutscene scene if it
    /// has one, or to "TestScene" if not. SaveManager.currentHolder must already be set.
    /// </summary>
    public void LoadTestLevel(TextAsset levelToLoad)
    {
        StartCoroutine(MusicManager.instance.FadeDownSong());
        SaveManager.instance.currentLevel = levelToLoad;

        if (SaveManager.instance.currentHolder.cutsceneBeforeLevel == true)
        {
            FadeManager.instance.SetNewFade(false, SaveManager.instance.currentHolder.cutsceneBeforeName);
        }
        else
            FadeManager.instance.SetNewFade(false, "TestScene");
    }

    /// <summary>
    /// The checks run in order and a later match overwrites an earlier one. On soloLevelNode the
    /// result is mainNode whenever timeTrialsNode is assigned, whatever the coop flag says. Nodes
    /// not listed keep the old previousMenuNode.
    /// </summary>
    private void ManagePreviousNode()
    {
        if (currentMenuNode == mainNode)
        {
            previousMenuNode = null;
        }
        if (currentMenuNode == soloNode)
        {
            previousMenuNode = mainNode;
        }
        if (currentMenuNode == earlyAccessNode)
        {
            previousMenuNode = mainNode;
        }
        if (currentMenuNode == soloLevelNode && enteringCoopLevelSelect == false)
        {
            previousMenuNode = soloNode;
        }
        if (currentMenuNode == soloLevelNode && enteringCoopLevelSelect == true)
        {
            previousMenuNode = mainNode;
        }
        if (currentMenuNode == soloLevelNode && timeTrialsNode != null)
        {
            previousMenuNode = mainNode;
        }
        if (currentMenuNode == partyNode)
        {
            previousMenuNode = mainNode;
        }
    }

    /// <summary>
    /// Direction comes only from which curve is passed. scaleUpCurve grows the props from zero to
    /// one over rate (0.3 s); any other curve shrinks them from one to zero.
    /// </summary>
    public IEnumerator ScaleProps(AnimationCurve myCurve)
    {
        if (myCurve == scaleUpCurve)
        {
            startSize = Vector2.zero;
            endSize = Vector2.one;
        }
        else
        {
            startSize = Vector2.one;
            endSize = Vector2.zero;
        }

        timer = 0;
        perc = 0;
        while (perc < 1)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
            {
                timer = rate;
            }
            perc = timer / rate;
            for (int i = 0; i < menuProps.Count; i++)
            {
                menuProps[i].transform.localScale = Vector2.LerpUnclamped(startSize, endSize, myCurve.Evaluate(perc));
            }
            yield return null;
        }
    }

    /// <summary>
    /// Polled by Update while startup is false. Once a first player is found, it opens the main
    /// node, hides the press-any-key node and sets startup, so later frames and later visits to the
    /// menu skip this step.
    /// </summary>
    private void MenuFindFirstPlayer()
    {
        if (AssignControllerTest.instance.foundFirstPlayer == false)
        {
            AssignControllerTest.instance.FindFirstPlayer();
        }
        else
        {
            Debug.Log("menu start");
            currentMenuNode = mainNode;
            StartCoroutine(mainNode.ScaleChildren(mainNode.scaleUpCurve));
            StartCoroutine(ScaleProps(scaleUpCurve));
            MenuStart();
            anyKeyNode.SetActive(false);
            SaveManager.instance.startup = true;
        }
    }

    /// <summary>
    /// Turns on one unlock menu for each assigned player and gives it that player's index.
    /// unlockMenus and plUnlockJoinObjects must have at least currentPlayerAssigning entries.
    /// </summary>
    public void UpdateUnlockPlayers()
    {
        for (int i = 0; i < AssignControllerTest.instance.currentPlayerAssigning; i++)
        {
            Debug.Log(i);

            unlockMenus[i].gameObject.SetActive(true);
            unlockMenus[i].plIndex = i;
            unlockMenus[i].UnlockStart();

            if (insideUnlock == true)
            {
                plUnlockJoinObjects[i].SetActive(false);
            }
        }
    }

    
    /// <summary>
    /// currentPlayerAssigning already counts the new player, so the newest entry is at count - 1.
    /// When a second player joins, the count is 2 and entry 1 opens.
    /// </summary>
    public void AddNewPlayer()
    {
        plTwoPressAnyKey.SetActive(false);
        menuPlayerEntries[AssignControllerTest.instance.currentPlayerAssigning - 1].gameObject.SetActive(true);
        menuPlayerEntries[AssignControllerTest.instance.currentPlayerAssigning - 1].OpenMenu();
    }

    /// <summary>
    /// Same as AddNewPlayer, but it also hides that slot's own press-any-key prompt.
    /// </summary>
    public void AddNewPartyPlayer()
    {
        plPressAnyKeyList[AssignControllerTest.instance.currentPlayerAssigning-1].SetActive(false);
        menuPlayerPartyEntries[AssignControllerTest.instance.currentPlayerAssigning - 1].gameObject.SetActive(true);
        menuPlayerPartyEntries[AssignControllerTest.instance.currentPlayerAssigning - 1].OpenMenu();
    }

    public void EmptyLevelNav()
    {
        // GetComponentsInChildren includes moveNode's own Transform as the first element, so the
        // loop starts at 1 to keep moveNode itself.
        Transform[] allChildren = soloLevelNode.moveNode.GetComponentsInChildren<Transform>();

        for (int i = 1; i < allChildren.Length; i++)
        {
            soloLevelNode.myScalerChildren.Remove(allChildren[i].GetComponent<MenuScaler>());
            // Destroy is deferred until the end of the frame, but the scaler list and soloLevelNav
            // are cleared right away.
            Destroy(allChildren[i].gameObject);
        }
        soloLevelNode.myScalerChildren.Clear();
        soloLevelNav.Clear();
    }

    /// <summary>
    /// Builds one button per holder under the level node's moveNode and adds each to both
    /// soloLevelNav and navigationList. It does nothing if the node already has scaler children, so
    /// re-entering does not make duplicates until EmptyLevelNav has run.
    /// </summary>
    public void FillLevels(List<LevelHolder> newLevels, GameObject prefabToUse)
    {
        print("Filling levels");
        print("Solo nav children count: " + soloLevelNode.myScalerChildren.Count);
        if (soloLevelNode.myScalerChildren.Count > 0)
        {
            return;
        }

        for (int i = 0; i < newLevels.Count; i++)
        {
            GameObject buttonObject = Instantiate(prefabToUse, transform.localPosition, Quaternion.identity);
            buttonObject.transform.SetParent(soloLevelNode.moveNode);
            // Buttons start at zero scale and at moveNode's origin; the local position set here
            // replaces the spawn position given to Instantiate.
            buttonObject.transform.localScale = Vector3.zero;
            buttonObject.transform.localPosition = Vector3.zero;
            soloLevelNav.Add(buttonObject.GetComponent<MenuButton>());
            LevelSelectScript buttonLevelScript = buttonObject.GetComponent<LevelSelectScript>();
            buttonLevelScript.levelImage.sprite = newLevels[i].levelImage;
            buttonLevelScript.levelNameText.GetComponent<LabelLocalization>().id = newLevels[i].levelName;

            buttonObject.GetComponent<MenuButton>().levelToLoad = newLevels[i];
            instance.navigationList.Add(buttonObject.GetComponent<MenuButton>());
        }
        // Runs after all buttons exist so the node setup can see them.
        soloLevelNode.SetupMe();
    }
}
