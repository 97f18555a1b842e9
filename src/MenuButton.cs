/*
 * Drives one menu entry. On press it switches menu nodes, loads levels or scenes, opens settings,
 * opens web pages or quits, depending on menuBtnType. For level entries it also shows lock state,
 * completion, best time, par time, no-rotation state and time-trial medals, read from SaveManager
 * every frame. Start caches the child texts and icon components and dims the icons, then Update
 * repaints them and registers beaten levels with MainMenu. FindMyChild and RemoveMyChild move the
 * cached texts under the button and back out again; MenuNodeScript calls them around its scale
 * animations. Shared state lives in the MainMenu, SaveManager, SettingsScript and
 * AssignControllerTest singletons.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuButton : MenuButtonBase
{

    /// <summary>
    /// Each value selects one branch in OnPress, and customLevelSelect and customBrowseLevel also
    /// get a gray tint in Start. Values with no case in OnPress do nothing on press except the
    /// scaler reset at its end.
    /// </summary>
    public enum MenuButtonTypes
    {
        none,
        mainSolo,
        mainCoop,
        soloSingleplayer,
        soloLevels,
        levelEditor,
        challengeLevel,
        unlocks,
        options,
        partyLevel,
        mainParty,
        wishlist,
        customBackToMenu,
        customLevelEditor,
        customMenu,
        customLevelSelect,
        customBrowseLevel,
        mainQuit,
        mainEarlyAccess,
        openWorkshop,
        partyLevelsSmall,
        partyLevelsMedium,
        mainTimeTrials
    }
    public MenuButtonTypes menuBtnType;

    public int buttonIndex;

    /// <summary>
    /// Text objects found under this button in Start, minus those in childTextsToIgnore.
    /// FindMyChild and RemoveMyChild reparent exactly these.
    /// </summary>
    private List<GameObject> myChildTextList = new List<GameObject>();
    public List<GameObject> childTextsToIgnore = new List<GameObject>();

    /// <summary>
    /// Start gives this tint to the star, completion and rotation icons. Update swaps it for white
    /// once the save data earns each icon.
    /// </summary>
    public Color notUnlockedColor;
    public GameObject completedIcon, timerObject, parTimeObject, starObject, rotationIcon;

    private Image completeImage, starImage, rotationImage;
    private TextMeshProUGUI timerText, parTime;

    private bool showTimers;
    /// <summary>
    /// Best recorded time for this level, left at 0 while the level has no completion. The star
    /// check treats 0 as no time.
    /// </summary>
    private float storedCompletedTime;

    private GameObject myChildObject;

    /// <summary>
    /// Level this entry stands for. When it is null, Update draws no lock, icons or timers.
    /// </summary>
    public LevelHolder levelToLoad;
    public GameObject lockObj;
    public List<GameObject> lockedHiddenObjects = new List<GameObject>();
    private LevelSelectScript lvlSel;

    /// <summary>
    /// Set by Update when the lock is shown.
    /// </summary>
    public bool lockedLevel;

    [Header("Time Trial Variables")]
    public TextMeshProUGUI goldText;
    public TextMeshProUGUI silverText, bronzeText;
    public Image ttMedalImage;

    /// <summary>
    /// Indexed like levelToLoad.ttMedalTimes, so sprite i goes with threshold i.
    /// </summary>
    public List<Sprite> medalSprites = new List<Sprite>();

    /// <summary>
    /// Holds the same value as storedCompletedTime and is read only by the medal board.
    /// </summary>
    private float storedLevelTime;

    #region Basic Functions
    /// <summary>
    /// Runs once before the first Update, so the cached Image and text components exist before
    /// Update writes to them. The lock starts hidden and Update shows it while the level is still
    /// locked.
    /// </summary>
    void Start()
    {
        if(lockObj != null)
        {
            lockObj.SetActive(false);
        }
        if(GetComponent<LevelSelectScript>() != null)
        {
            lvlSel = GetComponent<LevelSelectScript>();
        }

        // By default GetComponentsInChildren also returns this object's own component and skips
        // inactive objects.
        TextMeshProUGUI[] childObjs = GetComponentsInChildren<TextMeshProUGUI>();

        for (int i = 0; i < childObjs.Length; i++)
        {
            if (!childTextsToIgnore.Contains(childObjs[i].gameObject))
            {
                myChildTextList.Add(childObjs[i].gameObject);
            }
        }
        if(starObject != null)
        {
            starImage = starObject.GetComponent<Image>();
            // Icons begin dimmed and are only brightened by Update.
            starImage.color = notUnlockedColor;
        }
        if(completedIcon != null)
        {
            completeImage = completedIcon.GetComponent<Image>();
            completeImage.color = notUnlockedColor;
        }
        if(rotationIcon != null)
        {
            rotationImage = rotationIcon.GetComponent<Image>();
            rotationImage.color = notUnlockedColor;
        }
        if(timerObject != null)
        {
            timerText = timerObject.GetComponent<TextMeshProUGUI>();
        }
        if(parTimeObject != null)
        {
            parTime = parTimeObject.GetComponent<TextMeshProUGUI>();
        }

        // Custom level select and browse entries get a gray background, and every other type keeps
        // its Image colour.
        switch (menuBtnType)
        {
            case MenuButtonTypes.customLevelSelect:
                GetComponent<Image>().color = Color.gray;
                break;
            case MenuButtonTypes.customBrowseLevel:
                GetComponent<Image>().color = Color.gray;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Recomputes everything from SaveManager each frame, so progress saved while the menu is open
    /// appears without a refresh.
    /// </summary>
    void Update()
    {
        // The level counts as locked when it is not alwaysUnlocked and the id it depends on,
        // unlockLevelIfIdIsCompleted, is missing from completedLevels. The lock is drawn only on
        // entries with a LevelSelectScript and a levelId other than 100.
        if(levelToLoad != null)
        {
            if(!levelToLoad.alwaysUnlocked)
            {
                if(!SaveManager.instance.completedLevels.Contains(levelToLoad.unlockLevelIfIdIsCompleted))
                {
                    if(lvlSel != null)
                    {
                        if(levelToLoad.levelId != 100)
                        {
                            // These lines expect lockObj, parTime and timerText to be assigned on
                            // any locked entry that has a LevelSelectScript.
                            lockObj.SetActive(true);
                            lvlSel.levelImage.color = Color.black;
                            lvlSel.levelNameText.gameObject.SetActive(false);
                            parTime.gameObject.SetActive(false);
                            timerText.gameObject.SetActive(false);
                            lockedLevel = true;
                            for (int i = 0; i < lockedHiddenObjects.Count; i++)
                            {
                                lockedHiddenObjects[i].SetActive(false);
                            }
                        }
                    }
                }
            }
        }
        #region New
        if (completedIcon != null)
        {
            if (levelToLoad != null)
            {
                // A level shows as complete when its own levelId, not the prerequisite id, is in
                // completedLevels.
                if (SaveManager.instance.completedLevels.Contains(levelToLoad.levelId))
                {
                    completeImage.color = Color.white;
                    // The Contains check keeps this button in levelsBeaten only once, although
                    // Update runs every frame.
                    if (!MainMenu.instance.levelsBeaten.Contains(this))
                    {
                        MainMenu.instance.levelsBeaten.Add(this);
                        Debug.Log("Aded level");
                    }
                    if(timerObject != null)
                    {
                        // completedLevels and completedTimer are parallel lists, so the time at
                        // index i belongs to the id at index i. If the id appears more than once,
                        // the last match wins.
                        for (int i = 0; i < SaveManager.instance.completedLevels.Count; i++)
                        {
                            if(levelToLoad.levelId == SaveManager.instance.completedLevels[i])
                            {
                                timerText.text = ConvertTimer(SaveManager.instance.completedTimer[i]);
                                storedCompletedTime = SaveManager.instance.completedTimer[i];
                                storedLevelTime = SaveManager.instance.completedTimer[i];
                                
                            }
                        }
                    }
                }
            }
        }
        if(parTime != null)
        {
            if(levelToLoad != null)
            {
                // Par time is re-formatted every frame with the same hh:mm:ss.mmm layout as the
                // best time.
                parTime.text = ConvertTimer(levelToLoad.parTime);
            }
        }
        if(starObject != null)
        {
            if(levelToLoad != null)
            {
                // A stored time of 0 means no completion, so the star lights only for a recorded
                // run strictly faster than par. For example, 41.2 against a par of 45 lights it,
                // but exactly 45 does not.
                if(storedCompletedTime > 0 && storedCompletedTime < levelToLoad.parTime)
                {
                    starImage.color = Color.white;
                    // Same one-time registration as levelsBeaten, here into MainMenu's parTimeBeat
                    // list.
                    if(!MainMenu.instance.parTimeBeat.Contains(this))
                    {
                        MainMenu.instance.parTimeBeat.Add(this);
                    }
                }
            }
        }
        if(rotationIcon != null)
        {
            if(levelToLoad != null)
            {
                // The rotation icon depends only on completedLevelsWithNoRotation, independent of
                // the completion and par checks.
                if(SaveManager.instance.completedLevelsWithNoRotation.Contains(levelToLoad.levelId))
                {
                    rotationImage.color = Color.white;
                }
            }
        }
        #endregion
        // Set true every frame, so the timer object is kept at full scale below.
        showTimers = true;

        if (timerObject != null)
        {
            if(showTimers)
            {
                timerObject.transform.localScale = Vector3.one;
            }
            else
            {
                timerObject.transform.localScale = Vector3.zero;
            }
        }

        #region Time Trial Medal Board
        // Gold reads index 2, silver index 1 and bronze index 0 of ttMedalTimes. The whole board
        // only runs when goldText is assigned, and it then also needs levelToLoad, silverText,
        // bronzeText and ttMedalImage.
        if (goldText != null)
        {
            goldText.text = ConvertTimer(levelToLoad.ttMedalTimes[2]);
            silverText.text = ConvertTimer(levelToLoad.ttMedalTimes[1]);
            bronzeText.text = ConvertTimer(levelToLoad.ttMedalTimes[0]);
            // The medal stays invisible unless a recorded time beats at least one threshold.
            ttMedalImage.color = Color.clear;
            // Later indices overwrite earlier ones, so the last threshold beaten decides the
            // sprite. With thresholds 60, 45 and 30 and a best of 40, indices 0 and 1 match and
            // medalSprites[1] is shown.
            for (int i = 0; i < levelToLoad.ttMedalTimes.Count; i++)
            {
                if (storedLevelTime < levelToLoad.ttMedalTimes[i] && storedLevelTime > 0)
                {
                    ttMedalImage.sprite = medalSprites[i];
                    ttMedalImage.color = Color.white;
                }
            }
        }
        #endregion
    }
    #endregion
    /// <summary>
    /// Formats a time in seconds as hh:mm:ss.mmm. For 3725.5: minutes is 62, seconds 5.5 and
    /// milliseconds 500, then hours is 1 and minutes left is 2, giving "01:02:05.500".
    /// </summary>
    private string ConvertTimer(float curTime)
    {
        float minutes = Mathf.Floor(curTime / 60f);
        float seconds = curTime % 60f;
        // Milliseconds come from the whole time in milliseconds, truncated, modulo 1000.
        float milliseconds = ((int)(curTime * 1000f) % 1000);

        float hoursFloat = minutes / 60;
        float minutesLeftFloat = minutes % 60f;

        // The casts truncate rather than round, so 5.999 seconds shows as 05 with 999
        // milliseconds.
        int hoursInt = (int)hoursFloat;
        int minutesLeft = (int)minutesLeftFloat;
        int secondsLeft = (int)seconds;
        int millisecondsInt = (int)milliseconds;

        return hoursInt.ToString("D2") + ":" + minutesLeft.ToString("D2") + ":" + secondsLeft.ToString("D2") + "." + millisecondsInt.ToString("D3");
    }
    /// <summary>
    /// Called when this entry is pressed. After the chosen branch it always resets this object's
    /// MenuScaler to its non-selected curve with timer 1, so a MenuScaler must sit on the same
    /// object.
    /// </summary>
    public override void OnPress()
    {
        switch (menuBtnType)
        {
            case MenuButtonTypes.mainSolo:
                MainMenu.instance.EnterExitNode(MainMenu.instance.soloNode, MainMenu.instance.mainNode);
                break;
            case MenuButtonTypes.mainEarlyAccess:
                MainMenu.instance.EnterExitNode(MainMenu.instance.earlyAccessNode, MainMenu.instance.mainNode);
                break;
            case MenuButtonTypes.soloSingleplayer:
                // Clearing the co-op, party and time-trial flags makes the level select opened
                // next the plain solo one.
                MainMenu.instance.enteringCoopLevelSelect = false;
                MainMenu.instance.waitingForParty = false;
                MainMenu.instance.enteringTimeTrials = false;
                MainMenu.instance.EnterExitNode(MainMenu.instance.soloLevelNode, MainMenu.instance.soloNode);
                break;
            case MenuButtonTypes.mainTimeTrials:
                MainMenu.instance.enteringCoopLevelSelect = false;
                MainMenu.instance.waitingForParty = false;
                MainMenu.instance.enteringTimeTrials = true;
                // Time trials reuse the solo level node and differ only by the enteringTimeTrials
                // flag, leaving from the main node instead of the solo node.
                MainMenu.instance.EnterExitNode(MainMenu.instance.soloLevelNode, MainMenu.instance.mainNode);
                break;
            case MenuButtonTypes.mainCoop:
                // While currentPlayerAssigning is below 2, the player-finding node opens with the
                // first player entry's menu. Otherwise co-op level select opens directly.
                if (AssignControllerTest.instance.currentPlayerAssigning < 2)
                {
                    MainMenu.instance.EnterExitNode(MainMenu.instance.coopFindPlayerNode, MainMenu.instance.mainNode);
                    MainMenu.instance.waitingForPlayerTwo = true;
                    MainMenu.instance.insideFindOtherPlayers = true;
                    MainMenu.instance.enteringTimeTrials = false;
                    MainMenu.instance.menuPlayerEntries[0].gameObject.SetActive(true);
                    MainMenu.instance.menuPlayerEntries[0].OpenMenu();
                }
                else
                {
                    MainMenu.instance.enteringCoopLevelSelect = true;
                    MainMenu.instance.enteringTimeTrials = false;
                    MainMenu.instance.EnterExitNode(MainMenu.instance.soloLevelNode, MainMenu.instance.mainNode);
                }
                break;
            case MenuButtonTypes.mainParty:
                // Same pattern with a threshold of 4. One party entry is opened per controllerIds
                // entry, so menuPlayerPartyEntries needs at least that many items.
                if(AssignControllerTest.instance.currentPlayerAssigning < 4)
                {
                    MainMenu.instance.EnterExitNode(MainMenu.instance.partyFindPlayerNode, MainMenu.instance.mainNode);
                    MainMenu.instance.waitingForParty = true;
                    MainMenu.instance.insideFindOtherPlayers = true;
                    for (int i = 0; i < AssignControllerTest.instance.controllerIds.Count; i++)
                    {
                        MainMenu.instance.menuPlayerPartyEntries[i].gameObject.SetActive(true);
                        MainMenu.instance.menuPlayerPartyEntries[i].OpenMenu();
                    }
                }
                else
                {
                    MainMenu.instance.enteringPartyLevelSelect = true;
                    MainMenu.instance.EnterExitNode(MainMenu.instance.soloLevelNode, MainMenu.instance.mainNode);
                }
                break;
            case MenuButtonTypes.challengeLevel:
                // The holder is stored on SaveManager before LoadTestLevel receives its level
                // asset.
                SaveManager.instance.currentHolder = levelToLoad;
                MainMenu.instance.LoadTestLevel(levelToLoad.myLevelAsset);
                break;
            case MenuButtonTypes.levelEditor:
                SceneManager.LoadScene("LevelEditor");
                break;
            case MenuButtonTypes.unlocks:
                // Exit current node, start unlocks node
                MainMenu.instance.ExitNode(MainMenu.instance.mainNode);
                // The unlocks node starts 720 units above rest and slides to zero over 0.5 s. The
                // coroutine runs on this button, so it stops if this object is deactivated.
                Vector2 startingPos = new Vector2(0, 720);
                StartCoroutine(MainMenu.instance.SlideInNode(MainMenu.instance.unlocksNode.gameObject, startingPos, Vector2.zero, 0.5f));
                MainMenu.instance.UpdateUnlockPlayers();
                MainMenu.instance.insideUnlock = true;
                break;
            case MenuButtonTypes.options:
                // Exit current node, start options node
                MainMenu.instance.ExitNode(MainMenu.instance.mainNode);
                // The branch is chosen by comparing the navigating player's input type with a
                // fixed identifier string. Both branches keep only the first two entries of
                // controllerNode.myScalerChildren and drop the rest, so that list needs at least
                // two. They differ only in which remap manager is refreshed for curPlIndexNav.
                if (AssignControllerTest.instance.playerInputType[SettingsScript.instance.curPlIndexNav] == "ae4830f9-63db-4d4c-90b3-1beb46ecaf49")
                {
                    List<MenuScaler> deleteLatestChildren = new List<MenuScaler>();
                    // Player is mouse and keyboard
                    for (int i = 0; i < 2; i++)
                    {
                        deleteLatestChildren.Add(SettingsScript.instance.controllerNode.myScalerChildren[i]);
                    }
                    SettingsScript.instance.controllerNode.myScalerChildren.Clear();
                    for (int i = 0; i < deleteLatestChildren.Count; i++)
                    {
                        SettingsScript.instance.controllerNode.myScalerChildren.Add(deleteLatestChildren[i]);
                    }
                    // UpdateRewiredPlayer runs before Initialize for the same player index.
                    RemapManagerKeyboard.instance.UpdateRewiredPlayer(SettingsScript.instance.curPlIndexNav);
                    RemapManagerKeyboard.instance.Initialize(SettingsScript.instance.curPlIndexNav);
                }
                else
                {
                    // Player is controller
                    List<MenuScaler> deleteLatestChildren = new List<MenuScaler>();
                    for (int i = 0; i < 2; i++)
                    {
                        deleteLatestChildren.Add(SettingsScript.instance.controllerNode.myScalerChildren[i]);
                    }
                    SettingsScript.instance.controllerNode.myScalerChildren.Clear();
                    for (int i = 0; i < deleteLatestChildren.Count; i++)
                    {
                        SettingsScript.instance.controllerNode.myScalerChildren.Add(deleteLatestChildren[i]);
                    }
                    RemapManagerT.instance.UpdateRewiredPlayer(SettingsScript.instance.curPlIndexNav);
                    RemapManagerT.instance.Initialize(SettingsScript.instance.curPlIndexNav);
                }
                // insideSettings is set before SettingsStart runs.
                SettingsScript.instance.insideSettings = true;
                SettingsScript.instance.SettingsStart();
                break;
            case MenuButtonTypes.wishlist:
                // Opens the store page address with the system's default handler.
                Application.OpenURL("https://store.steampowered.com/app/1395830/Hoplegs/");
                break;
            case MenuButtonTypes.customBackToMenu:
                // The scene name goes to FadeManager.SetNewFade instead of being loaded here.
                FadeManager.instance.SetNewFade(false, "MainMenu");
                break;
            case MenuButtonTypes.customLevelEditor:
                FadeManager.instance.SetNewFade(false, "LevelEditor");
                break;
            case MenuButtonTypes.customMenu:
                FadeManager.instance.SetNewFade(false, "WorkshopTest");
                break;
            case MenuButtonTypes.mainQuit:
                // The crowd control manager is switched off before quitting. Application.Quit has
                // no effect inside the editor.
                MainMenu.instance.crowdControlMng.gameObject.SetActive(false);
                Application.Quit();
                break;
            case MenuButtonTypes.openWorkshop:
                Application.OpenURL("https://steamcommunity.com/app/1395830/workshop/");
                break;
            case MenuButtonTypes.partyLevelsSmall:
                // Shuffles a copy so MainMenu.instance.versusLevelList keeps its order.
                List<LevelHolder> addList = new List<LevelHolder>();
                for (int i = 0; i < MainMenu.instance.versusLevelList.Count; i++)
                {
                    addList.Add(MainMenu.instance.versusLevelList[i]);
                }
                // Fisher-Yates shuffle: slot i swaps with a random index from i to Count-1,
                // because the integer Random.Range excludes its maximum. With four levels, slot 0
                // picks from 0 to 3 and slot 3 only from 3.
                for (int i = 0; i < addList.Count; i++)
                {
                    LevelHolder swapped = addList[i];
                    int randomIndex = Random.Range(i, addList.Count);
                    addList[i] = addList[randomIndex];
                    addList[randomIndex] = swapped;
                }
                // The first three shuffled levels are appended to versusLevels, not replacing what
                // is there. The source list needs at least three levels.
                for (int i = 0; i < 3; i++)
                {
                    SaveManager.instance.versusLevels.Add(addList[i]);
                }
                // Load
                FadeManager.instance.SetNewFade(false, "TestScene");
                break;
            case MenuButtonTypes.partyLevelsMedium:
                // Create list
                List<LevelHolder> addListMed = new List<LevelHolder>();
                for (int i = 0; i < MainMenu.instance.versusLevelList.Count; i++)
                {
                    addListMed.Add(MainMenu.instance.versusLevelList[i]);
                }
                for (int i = 0; i < addListMed.Count; i++)
                {
                    LevelHolder swapped = addListMed[i];
                    int randomIndex = Random.Range(i, addListMed.Count);
                    addListMed[i] = addListMed[randomIndex];
                    addListMed[randomIndex] = swapped;
                }
                // Needs at least five entries in versusLevelList. They are appended after anything
                // already in versusLevels.
                for (int i = 0; i < 5; i++)
                {
                    SaveManager.instance.versusLevels.Add(addListMed[i]);
                }
                // Load
                FadeManager.instance.SetNewFade(false, "TestScene");
                break;
            default:
                break;
        }
        // Putting the pressed button back on its non-selected curve with timer 1 runs for every
        // type, including those that do nothing else.
        GetComponent<MenuScaler>().SetCurve(GetComponent<MenuScaler>().nonSelectedCurve, false);
        GetComponent<MenuScaler>().timer = 1;
    }
    #region Refresh Controls Refs
    void ShuffleList()
    {
    }
    /// <summary>
    /// Runs only the Initialize step of the controller remap manager for the current navigation
    /// player.
    /// </summary>
    void DelayCtrlInitialize()
    {
        RemapManagerT.instance.Initialize(SettingsScript.instance.curPlIndexNav);
    }
    /// <summary>
    /// Keyboard counterpart of DelayCtrlInitialize.
    /// </summary>
    void DelayKeyboardInitialize()
    {
        RemapManagerKeyboard.instance.Initialize(SettingsScript.instance.curPlIndexNav);
    }
    #endregion

    /// <summary>
    /// Parents the cached texts under this button so they follow its scale. SetParent keeps world
    /// transform by default, which changes local scale, so it is reset to one.
    /// </summary>
    public void FindMyChild()
    {
        // Take any texts that should go with me into the selected object
        for (int i = 0; i < myChildTextList.Count; i++)
        {
            myChildTextList[i].transform.SetParent(transform);
            myChildTextList[i].transform.localScale = Vector2.one;
        }
    }
    public void RemoveMyChild()
    {
        for (int i = 0; i < myChildTextList.Count; i++)
        {
            // Returns the texts to the button's parent. SetAsLastSibling puts each after the
            // button, so in UI drawing order it renders on top.
            myChildTextList[i].transform.SetParent(transform.parent);
            myChildTextList[i].transform.SetAsLastSibling();
            myChildTextList[i].transform.localScale = Vector2.one;
        }
    }
}
