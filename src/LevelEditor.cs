/*
 * Runs a Unity level editor scene. Start restores the camera, music and save-state flags, then
 * either reloads the level that was being tested or places a single player spawn point. Each
 * frame, Update reads the right stick through Rewired and keeps the overlay shader, asset marker,
 * grid, mode frame and level-property labels in step with the fields here. It also calls
 * ManageGroupAndMove, which handles Ctrl shortcuts and, for one selected object in move mode,
 * keyboard rotation and scaling recorded as undo commands. Other singletons such as EditorExtras,
 * MouseInputManager, JasonManager and SaveManager share these public fields through the static
 * instance. TestLevel saves the level and leaves its name in SaveManager so that a later Start can
 * load it again.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using System.IO;
using UnityEngine.UI;
using Rewired;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// Snapshot of one object's reference, position, scale, rotation and AssetData; copyStorages keeps
/// a list of these.
/// </summary>
[System.Serializable]
public class CopyStorage 
{
    public GameObject savedObject;
    public Vector3 savedPos;
    public Vector3 savedScale;
    public Quaternion savedRot;
    public AssetData savedData;
}
/// <summary>
/// Pairs an upload tag name with the icon that CheckTags colours by whether the tag is in uTags.
/// </summary>
[System.Serializable]
public class EditorTags
{
    public string editorTag;
    public Image iconImage;
}



public class LevelEditor : MonoBehaviour
{
    /// <summary>
    /// Active tool. Update maps group, move and delete to entries 0, 1 and 2 of modeStrings and
    /// modeHeaders and to their frame colours, while none clears the frame and hides the mode text.
    /// </summary>
    public enum EditorModes
    {
        none,
        move,
        group,
        delete

    }

    #region Variables
    public float camMultiply = 1f;
    public DataScript dataScript;
    public Material worldOverlay;

    public GameObject camObject;
    public Camera myCam;

    public List<AssetData> playerSpawnsList = new List<AssetData>();

    /// <summary>
    /// Set in Awake and read by other scripts, and by ManageMoveMode through instance.gridMode; a
    /// second LevelEditor waking later would take its place.
    /// </summary>
    public static LevelEditor instance;

    /// <summary>
    /// -1 means no asset is picked for placing; EnterEditorMode resets it to -1 whenever a tool is
    /// switched on.
    /// </summary>
    public int selectedAssetIndex = -1;

    public List<EditorUiButton> tabs = new List<EditorUiButton>();

    public GameObject gridNode;

    public TextMeshProUGUI buttonInformationText;
    public Color nonHoverColor;
    public Color hoverColor;


    public List<EditorAssetButton> listOfAssetButtons = new List<EditorAssetButton>();

    public string currentLevelName;


    [Header("Toggle Variables")]
    public bool decorationLocked;
    public bool terrainLocked;
    public bool vegetationLocked;
    public bool foregroundLocked;
    public bool triggerLocked;
    public bool gridMode;
    public TextMeshProUGUI decorLockText;
    public TextMeshProUGUI terrainLockText;
    public TextMeshProUGUI gridText;
    public TextMeshProUGUI vegetationLockText;
    public Color toggleColor;


    [Header("Asset Tabs")]
    public int tabIndex;
    public EditorUiButton currentSelectedTab;

    public GameObject markerObject;
    public EditorAssetButton latestAssetButton;
    public TextMeshProUGUI assetNameText;
    public TextMeshProUGUI assetDescText;

    [Header("File Tabs")]
    public bool fileTabOpen;
    public List<EditorUiButton> fileTabs = new List<EditorUiButton>();
    /// <summary>
    /// Start fills this with the entries of fileTabs in reverse order.
    /// </summary>
    [HideInInspector] public List<EditorUiButton> reverseFileTabs = new List<EditorUiButton>(); //to make the tab close look better

    public List<GameObject> listOfLoadLevelBoxes = new List<GameObject>();

    [Space]
    public GameObject levelBoxPrefab;
    [HideInInspector] public int yList;
    [HideInInspector] public Vector2 levelBoxStartPos = new Vector2(-435, 224);

    public Transform levelContentNode;
    public Transform loadLevelNode;

    [HideInInspector] public float loadTimer;
    [HideInInspector] public float loadPerc;
    [HideInInspector] public float loadRate = .2f;
    public bool loadLevelOpen;
    public bool instantiatedLevels;

    [Header("Properties")]
    public TextMeshProUGUI currentLevelNameText;
    

    public GameObject savePopupNode;
    public GameObject leavePopupNode;
    public GameObject deleteLevelPopupNode;
    public TextMeshProUGUI savePopupInputNameText;
    public TextMeshProUGUI savePopupErrorText;

    public AssetData selectedAssetData;
    /// <summary>
    /// Parent of the current multi-selection. Update and ManageGroupAndMove treat it as holding a
    /// group when its hierarchy has more than one Transform, that is, itself plus at least one
    /// descendant.
    /// </summary>
    public AssetData groupParentNode;

    public bool stopScrolling;
    public bool renameLevel;
    public Transform renameBox;

    public GameObject objectPropWindowNode;
    [HideInInspector] public ObjectProperties objectProperties;
    public bool propWindowIsOnScreen;

    [Header("Extra")]
    public AnimationCurve scaleUpCurve;
    public AnimationCurve scaleDownCurve;
    [HideInInspector] public float curveTimer;
    [HideInInspector] public float curvePerc;
    [HideInInspector] public Vector2 propUpPos = new Vector2(70, -253);
    [HideInInspector] public Vector2 propDownPos = new Vector2(70, -460);
    [HideInInspector] public float curveRate = .2f;
    [HideInInspector] public float sortTimer;
    [HideInInspector] public float sortPerc;
    [HideInInspector] public float sortRate = .2f;

    public EditorModes editorMode = EditorModes.none;
    public GameObject modeFrameObj;
    /// <summary>
    /// Fetched from modeFrameObj in Start; Update tints it per editorMode.
    /// </summary>
    Image modeFrameImg;
    public Color groupColor;
    public Color moveColor;
    public Color deleteColor;

    public string[] modeHeaders;
    public string[] modeStrings;
    public Transform modeTextNode;
    public TextMeshProUGUI modeText;
    public TextMeshProUGUI modeHeaderText;

    [Header("Controller mode")]
    public bool groupMode;
    public bool moveMode;
    public bool deleteMode;
    public GameObject moveObjectCursor;
    /// <summary>
    /// Working scale and rotation for the selected object in move mode. ManageGroupAndMove reloads
    /// them from the object's transform every frame and ManageMoveMode writes them back, so edits
    /// carry from frame to frame through the transform itself.
    /// </summary>
    private float ghostScaleX = 1;
    private float ghostScaleY = 1;
    private float ghostRotationValue;
    /// <summary>
    /// Upper limit that is tested before each scale-up step is added, so a value can end just above
    /// it: 11.9 plus a grid step of 0.5 gives 12.4.
    /// </summary>
    private float maxScale = 12;

    [Space]
    public Image groupImage;
    public Image moveImage;
    public Image deleteImage;

    /// <summary>
    /// Icon colours captured in Start, restored by Update while the matching toggle is on.
    /// </summary>
    private Color groupIconCol;
    private Color moveIconCol;
    private Color deleteIconCol;

    [Header("Level Properties")]
    public bool lvlPropWindowOpen;
    public GameObject lvlPropNode;
    public int levelMusic;
    public int levelMood;
    public int lvlGameMode;
    public TextMeshProUGUI lvlMusicText;
    public TextMeshProUGUI lvlMoodText;
    public TextMeshProUGUI lvlGameModeText;
    public Image bgPreview;
    public Sprite[] bgSprites;


    public List<Vector2> parallaxLayers = new List<Vector2>();
    public List<string> musicStrings = new List<string>();
    public List<string> gameModeStrings = new List<string>();
    public List<TextMeshProUGUI> xParaLayers = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> yParaLayers = new List<TextMeshProUGUI>();

    [Header("Group Variables")]
    public bool groupWindowOpen;
    public GameObject groupUiNode;
    public TextMeshProUGUI groupObjectText;
    public TextMeshProUGUI groupScaleXText;
    public TextMeshProUGUI groupScaleYText;
    public TextMeshProUGUI groupRotationText;
    public TextMeshProUGUI groupPosXText;
    public TextMeshProUGUI groupPosYText;

    public bool allGroupSelectedAreSameAsset;

    [Header("Sorting Order Variables")]
    public GameObject sortingNode;
    public TextMeshProUGUI currentSortingOrderText;

    [Space]
    public Transform matSwapNode;
    public Image matSwapImage;

    public Vector2 copySpawnOffset;
    public int amountOfPaste;
    [Space]
    public List<CopyStorage> copyStorages = new List<CopyStorage>();
    

    [Header("Controller Editor Support")]
    public float hMove;
    public float vMove;
    public float camMoveSpeed = 40f;
    public Player rewiredPlayer;
    /// <summary>
    /// Rewired action ids looked up by name once in Start and used in Update.
    /// </summary>
    int rightHorizontalId;
    int rightVerticalId;
    int rightStickClickId;

    public int zoomIndex;
    public List<float> zoomLevels = new List<float>();
    public AnimationCurve zoomCurve;
    [HideInInspector]public float timer;
    [HideInInspector]public float perc;
    [HideInInspector] public float rate = .5f;
    public bool zoomBusy;
    public bool rightClickDwn;
    public bool loadedMenu;

    public bool leaveWindowOpen;
    public bool deleteLevelWindow;

    /// <summary>
    /// Grid spacing in world units; Update snaps gridNode to the nearest multiple of it.
    /// </summary>
    public float snap = 17.3f;


    [Header("Upload Level")]
    public bool uploadWindowOpen;
    public GameObject uploadNode;
    public Image uLevelBox;
    public Image uScreenshotBox;
    public Image uPlayergoalBox;
    public Image uScreenshot;
    public Color uGreen;
    public Color uRed;
    public TextMeshProUGUI uLevelNameText;
    public TMP_InputField uLevelDescText;
    public TextMeshProUGUI uUploadLevelText;
    public List<string> uTags = new List<string>();
    public List<EditorTags> editorTags = new List<EditorTags>();

    [Header("Tutorial")]
    public bool tutorialOpen;
    public Transform tutorialNode;

    [Header("Audio")]
    public AudioFiles sfNav;
    public AudioFiles sfConfirm;
    public AudioFiles sfPlaceObject;
    public AudioFiles sfOpenUiBox;
    public AudioFiles sfCloseUiBox;

    [Header("Standalone Editor Event")]
    public List<string> editorEventLevelNames = new List<string>();
    #endregion
    /// <summary>
    /// Sets the shared instance before any Start runs, so other scripts can use it from their own
    /// Start.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    #region Upload Level
    /// <summary>
    /// Colours each tag icon green if its tag is among the chosen uTags and red otherwise. An empty
    /// uTags turns every icon red.
    /// </summary>
    public void CheckTags()
    {
        for (int i = 0; i < editorTags.Count; i++)
        {
            if (uTags.Contains(editorTags[i].editorTag))
            {
                editorTags[i].iconImage.color = uGreen;
                continue;
            }
            editorTags[i].iconImage.color = uRed;
        }
    }
    #endregion
    /// <summary>
    /// Runs only while no level is open. It creates a save for every listed event level whose json
    /// file is missing under persistentDataPath, then opens the first event level if no test level
    /// has been recorded.
    /// </summary>
    void EditorEvent()
    {
        Debug.LogError("DOing the editor event");
        //if the level open is blank
        if (currentLevelName != "")
            return;
        Debug.LogError("Current level was null so checking the three files");
        //check names
        for (int i = 0; i < editorEventLevelNames.Count; i++)
        {
            //if any of the editor event levels don't exist save it and open them
            if (!File.Exists(Application.persistentDataPath + "/" + editorEventLevelNames[i] + ".json"))
            {
                //save any missing level as current level
                Debug.LogError(editorEventLevelNames[i] + " didn't exist so saving it");
                // Each missing file is saved under its own name. After the loop, currentLevelName
                // is the last name that was missing, or stays empty if every file already existed.
                currentLevelName = editorEventLevelNames[i];
                JasonManager.instance.Save();
            }
        }
        //if test level is empty (first time editor open)
        if (SaveManager.instance.testLevelName == "")
        {
            // This reads index 0, so it needs at least one entry in editorEventLevelNames, and it
            // overwrites whatever the loop left in currentLevelName.
            Debug.LogError("Loading level at start");
            //load the first editor event level
            currentLevelName = editorEventLevelNames[0];
            currentLevelNameText.text = currentLevelName;
            JasonManager.instance.Load(currentLevelName);
        }
    }

    /// <summary>
    /// Creates the first entry of AssetHolder.triggerObjects at the origin and tags it with tab
    /// index 3. It is registered both as a player spawn and in JasonManager.listOfBoxes, the list
    /// that UpdateAllConnections walks.
    /// </summary>
    public void SpawnFirstPlayer()
    {
        GameObject newSpawnPoint = Instantiate(AssetHolder.instance.triggerObjects[0], Vector2.zero, Quaternion.identity);
        newSpawnPoint.GetComponent<AssetData>().tabIndex = 3;
        playerSpawnsList.Add(newSpawnPoint.GetComponent<AssetData>());

        JasonManager.instance.listOfBoxes.Add(newSpawnPoint);
    }
   
    /// <summary>
    /// Prepares the scene once. Controller setup and action ids come first because Update reads
    /// rewiredPlayer and these ids on the first frame. The camera comes back from SaveManager, the
    /// file tabs are hidden, the level is reloaded or a spawn is placed, and the upload state is
    /// cleared.
    /// </summary>
    private void Start()
    {
        // Runs the controller assignment only if no first player was found yet; Update keeps
        // looking each frame while it is still missing.
        if (!AssignControllerTest.instance.foundFirstPlayer)
            AssignControllerTest.instance.AssignStart();
        rewiredPlayer = ReInput.players.GetPlayer(0);

        rightHorizontalId = ReInput.mapping.GetActionId("RightHorizontal");
        rightVerticalId = ReInput.mapping.GetActionId("RightVertical");
        rightStickClickId = ReInput.mapping.GetActionId("RightJoystickClick");

        // Silences any level song and ambience still playing from another scene.
        if (MusicManager.instance.myLevelSongSource != null)
        {
            MusicManager.instance.myLevelSongSource.Stop();
            
        }

        if (MusicManager.instance.myAmbienceSource != null)
        {
            MusicManager.instance.myAmbienceSource.Stop();
        }

        MusicManager.instance.currentTimeOfDayIndex = -2;
        MusicManager.instance.currentTimeOfDayOverrideIndex = -2;

        SaveManager.instance.customSoundFilesPlayed.Clear();
       
        myCam = Camera.main;
        // Restores the camera only when x and y of the stored position are both non-zero. A stored
        // position such as (0, 25) leaves the camera where the scene placed it.
        if (SaveManager.instance.editorCamPos.x != 0 && SaveManager.instance.editorCamPos.y != 0)
            camObject.transform.position = SaveManager.instance.editorCamPos;

        // Zero means no zoom was stored; TestLevel writes both the position and the zoom before
        // leaving.
        if (SaveManager.instance.editorCamZoom != 0 )
            myCam.orthographicSize = SaveManager.instance.editorCamZoom;

        SaveManager.instance.customPlayerSpawn = false;
        SaveManager.instance.usingLevelEditor = true;

        gridNode.SetActive(true);

        // Starts on the first asset tab, and EditorExtras swaps in that tab's assets.
        currentSelectedTab = tabs[0];
        tabIndex = 0;
        StartCoroutine(EditorExtras.instance.SwapAssets());

        objectProperties = objectPropWindowNode.GetComponent<ObjectProperties>();

        //File tabs start
        for (int i = 0; i < fileTabs.Count; i++)
        {
            // Every tab starts at zero scale. The reversed copy lets the tabs close from last to
            // first.
            reverseFileTabs.Add(fileTabs[i]);
            fileTabs[i].transform.localScale = Vector2.zero;
        }
        //for closing the tabs in the correct order
        reverseFileTabs.Reverse();

        //level helper start
        if (SaveManager.instance.returnToEditor)
        {
            // Coming back from a test run: reload the level TestLevel saved, then clear the flag
            // so the next Start places a fresh spawn instead.
            currentLevelName = SaveManager.instance.testLevelName;
            currentLevelNameText.text = currentLevelName;
            JasonManager.instance.Load(currentLevelName);
            SaveManager.instance.returnToEditor = false;
        }
        else
        {
            // A new level starts with exactly one spawn point.
            SpawnFirstPlayer();
        }

        modeFrameImg = modeFrameObj.GetComponent<Image>();

        groupIconCol = groupImage.color;
        moveIconCol = moveImage.color;
        deleteIconCol = deleteImage.color;

        //clear upload level
        SaveManager.instance.customLevelPath.Clear();
        // Clears any upload data left from an earlier visit to the editor.
        SaveManager.instance.customLevelNames.Clear();
        SaveManager.instance.uLevelImage = null;
        SaveManager.instance.uTags.Clear();
        SaveManager.instance.uLevelName = "";
        SaveManager.instance.uLevelDesc = "";
    }

    /// <summary>
    /// Uses unscaled time so the count keeps growing while Time.timeScale is 0, then hands the
    /// total to SaveManager.CheckAnalytics.
    /// </summary>
    void EditorTimer()
    {
        SaveManager.instance.editorTimer += Time.unscaledDeltaTime;
        SaveManager.instance.CheckAnalytics(SaveManager.instance.editorTimer, SaveManager.instance.editorAnalyticsIndex, "Editor");
    }

    /// <summary>
    /// Per-frame driver. It reads input first, updates the overlay and marker, runs shortcuts and
    /// move editing, then refreshes the group state, icons, level-property labels, grid and mode
    /// frame from the current fields.
    /// </summary>
    private void Update()
    {
        EditorTimer();
        if (!AssignControllerTest.instance.foundFirstPlayer)
            AssignControllerTest.instance.FindFirstPlayer();
        hMove = rewiredPlayer.GetAxis(rightHorizontalId);
        vMove = rewiredPlayer.GetAxis(rightVerticalId);

        rightClickDwn = rewiredPlayer.GetButtonDown(rightStickClickId);


        // The camera position times camMultiply goes to the overlay material's
        // CameraScreenPosition property. With camMultiply 1 and the camera at (10, 5), the shader
        // gets (10, 5).
        Vector2 vectorPassed = camObject.transform.position;

        vectorPassed *= camMultiply;
        worldOverlay.SetVector("CameraScreenPosition", vectorPassed);
        Cursor.visible = true;

        // The marker copies the position and scale of the last chosen asset button, and shrinks to
        // zero scale when no button is chosen.
        if (latestAssetButton != null)
        {
            markerObject.transform.localPosition = latestAssetButton.transform.localPosition;
            markerObject.transform.localScale = latestAssetButton.transform.localScale;
        }
        else
        {
            markerObject.transform.localScale = Vector2.zero;
        }
        ManageGroupAndMove();
        EditorExtras.instance.ShortCutManager();


        #region Pause Unpause
        // The start button opens the leave popup once; leaveWindowOpen blocks repeat presses until
        // something resets it.
        if (InputManager.instance.startBtnDwn && !leaveWindowOpen && !loadedMenu)
        {
            leaveWindowOpen = true;
            StartCoroutine(EditorExtras.instance.LeavePopup(scaleUpCurve));
        }
        #endregion


        #region GROUP PROPERTIES MANAGER
        // More than one Transform under groupParentNode means at least one object is grouped.
        if (groupParentNode.transform.gameObject.GetComponentsInChildren<Transform>().Length > 1)
        {
            allGroupSelectedAreSameAsset = true;
            // GetComponentsInChildren returns groupParentNode itself first, in depth-first order.
            // Index 1 is therefore the first grouped child, and every other entry is compared with
            // it. A single child without useObjectProperties is enough to clear the flag.
            AssetData[] groupedAssets = groupParentNode.transform.GetComponentsInChildren<AssetData>();

            for (int i = 0; i < groupedAssets.Length; i++)
            {
                //// if we are not on the parent look to compare with another asset
                if (groupedAssets[i] != groupParentNode && allGroupSelectedAreSameAsset)
                {
                    // if the other asset's tab or asset index differs from the first child's, not all are the same
                    if (groupedAssets[1].tabIndex != groupedAssets[i].tabIndex || groupedAssets[1].assetIndex != groupedAssets[i].assetIndex)
                        allGroupSelectedAreSameAsset = false;
                    // if the other asset doesn't have objectproperties set true allobjectsame asset false
                    if (!groupedAssets[i].useObjectProperties)
                        allGroupSelectedAreSameAsset = false;
                }
            }
            //if mode is none and the assets are all the same and the prop window isn't open open it
            if (!propWindowIsOnScreen && allGroupSelectedAreSameAsset && editorMode == EditorModes.none)
            {
                // Opens the property window only while no tool is active. Whether it runs again
                // next frame depends on propWindowIsOnScreen, which this method does not set.
                StartCoroutine(EditorExtras.instance.PropertyObjectWindowCurve(scaleUpCurve, true));
                EditorExtras.instance.PropertiesAdjustment(-1, 0, false);
            }
            Debug.Log("All children are the same: " + allGroupSelectedAreSameAsset);
        }
        //if parent node has no children allow the old way
        else
        {
            // With nothing grouped, the flag is always false.
            allGroupSelectedAreSameAsset = false;
        }
        #endregion

        // Each tool icon keeps its own colour while its toggle is on and turns gray while off.
        if (groupMode)
        {
            groupImage.color = groupIconCol;

        }
        else
        {
            groupImage.color = Color.gray;
        }

        if (moveMode)
        {
            moveImage.color = moveIconCol;
        }
        else
        {
            moveImage.color = Color.gray;
        }

        if (deleteMode)
        {
            deleteImage.color = deleteIconCol;
        }
        else
        {
            deleteImage.color = Color.gray;
        }

        // levelMusic, lvlGameMode and levelMood are used directly as indexes. They must stay
        // within musicStrings, gameModeStrings and bgSprites, or these lines throw.
        lvlMoodText.text = levelMood.ToString();
        lvlMusicText.text = musicStrings[levelMusic];
        lvlGameModeText.text = gameModeStrings[lvlGameMode];

        // Loops over parallaxLayers, so xParaLayers and yParaLayers each need at least as many
        // labels.
        for (int i = 0; i < parallaxLayers.Count; i++)
        {
            xParaLayers[i].text = parallaxLayers[i].x.ToString();
            yParaLayers[i].text = parallaxLayers[i].y.ToString();
        }

        bgPreview.sprite = bgSprites[levelMood];
        //grid thing
        Vector3 gridPos = new Vector3(Mathf.Round(camObject.transform.position.x / snap) * snap, Mathf.Round(camObject.transform.position.y / snap) * snap, 0);
        // Rounds the camera position to the nearest snap step. With snap 17.3, x = 40 gives 40 /
        // 17.3 ≈ 2.31, which rounds to 2 and places the grid at 34.6; y = -10 gives -0.58, which
        // rounds to -1 and places it at -17.3.
        gridNode.transform.position = gridPos;

        // The none case hides the text by scaling its node to zero instead of disabling it. Each
        // tool case shows the node and picks its colour, text and header.
        switch (editorMode)
        {
            case EditorModes.none:
                modeFrameImg.color = Color.clear;
                modeTextNode.localScale = Vector2.zero;
                break;
            case EditorModes.group:
                modeFrameImg.color = groupColor;
                modeTextNode.localScale = Vector2.one;
                modeText.text = modeStrings[0];
                modeHeaderText.text = modeHeaders[0];
                break;
            case EditorModes.move:
                modeFrameImg.color = moveColor;
                modeTextNode.localScale = Vector2.one;
                modeText.text = modeStrings[1];
                modeHeaderText.text = modeHeaders[1];
                break;
            case EditorModes.delete:
                modeFrameImg.color = deleteColor;
                modeTextNode.localScale = Vector2.one;
                modeText.text = modeStrings[2];
                modeHeaderText.text = modeHeaders[2];
                break;
            default:
                break;
        }

        // Unlike EditorTimer, this uses scaled time, so it stops while Time.timeScale is 0.
        SaveManager.instance.timeSpentInEditor += Time.deltaTime;

        CheckIfRenameAllowed();
    }
    private void CheckIfRenameAllowed()
    {
    }

    /// <summary>
    /// Turns the toggles into editorMode. When more than one toggle is on, the later checks win:
    /// delete beats group, and group beats move.
    /// </summary>
    public void EnterEditorMode()
    {
        if (moveMode)
            editorMode = EditorModes.move;
        if (groupMode)
            editorMode = EditorModes.group;
        if (deleteMode)
        {
            editorMode = EditorModes.delete;
            // Entering delete mode, or turning every tool off, empties the group node.
            MouseInputManager.instance.EmptyGroudNode();
        }

        if (!moveMode && !groupMode && !deleteMode)
        {
            editorMode = EditorModes.none;
            MouseInputManager.instance.EmptyGroudNode();
        }
        else if (moveMode || groupMode || deleteMode)
        {
            // clear candidate object once you enter any tool
            selectedAssetIndex = -1;
            // With the candidate cleared, Update shrinks the asset marker on the next frame.
            latestAssetButton = null;
        }

        //if edit mode isn't null and prop window open close it
        if (editorMode != EditorModes.none && propWindowIsOnScreen)
            StartCoroutine(EditorExtras.instance.PropertyObjectWindowCurve(scaleDownCurve, false));
    }

    /// <summary>
    /// Gives the AssetData on each object in JasonManager.listOfBoxes a new id. Every entry must
    /// carry an AssetData, or GetComponent returns null and the call throws.
    /// </summary>
    public void UpdateAllConnections()
    {
        for (int i = 0; i < JasonManager.instance.listOfBoxes.Count; i++)
        {
            JasonManager.instance.listOfBoxes[i].GetComponent<AssetData>().SetNewId();
        }
    }

    /// <summary>
    /// Handles Ctrl+W, C, V and X, then feeds the single selected object's transform into the ghost
    /// values and ManageMoveMode while move mode is on. The cursor depth is fixed last.
    /// </summary>
    private void ManageGroupAndMove()
    {
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.W))
        {
            // Turning move mode on turns group and delete off, so EnterEditorMode sees only one
            // tool.
            moveMode = !moveMode;
            if (moveMode)
            {
                groupMode = false;
                deleteMode = false;
            }
            EnterEditorMode();
        }
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.C))
        {
            // Copy and cut share one call; the flag is true only for Ctrl+X.
            EditorExtras.instance.CopySelection(false);
        }
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.V))
        {
            EditorExtras.instance.Paste();
        }
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.X))
        {
            EditorExtras.instance.CopySelection(true);
        }
       

        // edit mode close down, else if we have a selector and edit mode is open edit the selector with keys
        if (!moveMode || selectedAssetData == null)
        {
            // Zeroing is harmless, because the values are reloaded from the transform before
            // ManageMoveMode uses them again.
            ghostScaleX = 0;
            ghostScaleY = 0;
            ghostRotationValue = 0;
        }
        else if (selectedAssetData != null && moveMode)
        {
            moveObjectCursor.transform.localScale = Vector3.one;

            // Keyboard editing applies only to a single selection; with a group, the cursor is
            // shown but nothing is scaled or rotated here.
            if (groupParentNode.transform.gameObject.GetComponentsInChildren<Transform>().Length <= 1)
            {
                
                moveObjectCursor.transform.position = selectedAssetData.transform.position;
                ghostScaleX = selectedAssetData.transform.localScale.x;
                ghostScaleY = selectedAssetData.transform.localScale.y;
                ghostRotationValue = selectedAssetData.transform.localEulerAngles.z;
                ManageMoveMode();
            }
            

        }
        // Keeps the cursor at z = -1 every frame, whatever the code above set.
        moveObjectCursor.transform.position = new Vector3(moveObjectCursor.transform.position.x, moveObjectCursor.transform.position.y, -1);
    }

    /// <summary>
    /// GetComponentsInChildren returns every descendant, not just direct children, so every object
    /// under the cursor is moved to the scene root.
    /// </summary>
    public void EmptyMoveObject()
    {
        if(moveObjectCursor.transform.childCount > 0)
        {
            Transform[] allChildren = moveObjectCursor.transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < allChildren.Length; i++)
            {
                if (allChildren[i] != moveObjectCursor.transform)
                {
                    allChildren[i].transform.SetParent(null);
                }
            }

        }
    }
    /// <summary>
    /// Transform values captured when a rotate or scale key goes down, so the undo command can
    /// restore them.
    /// </summary>
    private Quaternion oldRotation;
    private Vector3 oldScale;
    /// <summary>
    /// Changes the selected object's rotation with E and Q and its scale with A, D, W and S.
    /// Outside grid mode it changes smoothly per second; in grid mode it steps once per key press.
    /// When the key is released, the change is pushed onto the undo stack.
    /// </summary>
    private void ManageMoveMode()
    {
        var rotateIsDone = false;
        var scaleIsDone = false;

        // Records the starting rotation on key down; key up marks the rotation as finished for the
        // undo check below.
        if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Q))
        {
            oldRotation = selectedAssetData.transform.rotation;
        }
        if (Input.GetKeyUp(KeyCode.E) || Input.GetKeyUp(KeyCode.Q))
        {
            rotateIsDone = true;
        }
        // Free mode turns 30 degrees per second, so 0.5 s of E gives -15. Grid mode turns exactly
        // 15 degrees per press.
        if (Input.GetKey(KeyCode.E) && !instance.gridMode)
        {
            ghostRotationValue -= 30 * Time.deltaTime;
        }
        if (Input.GetKeyDown(KeyCode.E) && instance.gridMode)
        {
            ghostRotationValue -= 15;
        }
        if (Input.GetKey(KeyCode.Q) && !instance.gridMode)
        {
            ghostRotationValue += 30 * Time.deltaTime;
        }
        if (Input.GetKeyDown(KeyCode.Q) && instance.gridMode)
        {
            ghostRotationValue += 15;
        }

        if (moveMode)
        {
            // Any scale key pressed stores the scale before the edit, for the undo command.
            if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.S))
            {
                oldScale = selectedAssetData.transform.localScale;
            }
            if (Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.S))
            {
                scaleIsDone = true;
            }
        }
       


        // Growing is blocked while Ctrl is held, because Ctrl+W toggles move mode. Free mode adds
        // 2 per second; grid mode adds the asset's scalingValue per press.
        if (!Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.D) && ghostScaleX <= maxScale && !instance.gridMode)
        {
            ghostScaleX += 2 * Time.deltaTime;
        }
        if (!Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.D) && ghostScaleX <= maxScale && instance.gridMode)
        {
            ghostScaleX += selectedAssetData.scalingValue;
        }
        // Shrinking runs only above 0.5. In free mode the value can step just under 0.5, while
        // grid mode clamps it to exactly 0.5.
        if (Input.GetKey(KeyCode.A) && ghostScaleX > .5f && !instance.gridMode)
        {
            ghostScaleX -= 2 * Time.deltaTime;
        }
        if (Input.GetKeyDown(KeyCode.A) && ghostScaleX > .5f && instance.gridMode)
        {
            ghostScaleX -= selectedAssetData.scalingValue;
            if(ghostScaleX <= .5f)
            ghostScaleX = .5f;
        }
        if (!Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.W) && ghostScaleY <= maxScale && !instance.gridMode)
        {
            ghostScaleY += 2 * Time.deltaTime;
        }
        if (!Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.W) && ghostScaleY <= maxScale && instance.gridMode)
        {
            ghostScaleY += selectedAssetData.scalingValue;
        }
        if (Input.GetKey(KeyCode.S) && ghostScaleY > .5f && !instance.gridMode)
        {
            ghostScaleY -= 2 * Time.deltaTime;
        }
        if (Input.GetKeyDown(KeyCode.S) && ghostScaleY > .5f && instance.gridMode)
        {
            ghostScaleY -= selectedAssetData.scalingValue;
            if (ghostScaleY <= .5f)
                ghostScaleY = .5f;
        }

        // Writes the ghost values back each frame. The rotation is rebuilt around z only, and the
        // z scale is forced to 1.
        selectedAssetData.transform.rotation = Quaternion.Euler(0, 0, ghostRotationValue);
        selectedAssetData.transform.localScale = new Vector3(ghostScaleX, ghostScaleY, 1);

        #region Bad Way With Keys
        // Records an undo command only when the key was released and the value really changed, so
        // a tap that left the object unchanged adds nothing.
        if (rotateIsDone && selectedAssetData.transform.rotation != oldRotation)
        {
            UndoManager.AddAndRunCommand(new RotateCommand(selectedAssetData.gameObject, 
                selectedAssetData.transform.rotation, oldRotation));
        }

        if (scaleIsDone && oldScale != selectedAssetData.transform.localScale)
        {
            UndoManager.AddAndRunCommand(new ScaleCommand(selectedAssetData.gameObject,selectedAssetData.transform.localScale, oldScale));
        }
        #endregion
    }

    /// <summary>
    /// Needs a level name. It stores the camera so Start can restore it, saves the level, records
    /// the name that Start reloads on return, then fades to the test scene.
    /// </summary>
    public void TestLevel()
    {
        if (currentLevelName == "")
        {
            Debug.Log("There's no name for the level.");
            return;
        }

        // Start reads these back when returnToEditor is set.
        SaveManager.instance.editorCamPos = camObject.transform.position;
        SaveManager.instance.editorCamZoom = myCam.orthographicSize;

        JasonManager.instance.Save();
        SaveManager.instance.testLevelName = currentLevelName;
        FadeManager.instance.SetNewFade(false, "TestScene");
    }
   
    /// <summary>
    /// Walks listOfBoxes in the same way as UpdateAllConnections, giving each AssetData a new id.
    /// </summary>
    public void ConnectionsUpdate()
    {
        for (int i = 0; i < JasonManager.instance.listOfBoxes.Count; i++)
        {
            JasonManager.instance.listOfBoxes[i].GetComponent<AssetData>().SetNewId();
        }
    }
    
}
