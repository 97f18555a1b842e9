using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using TMPro;
public class EditorExtras : MonoBehaviour
{
    public static EditorExtras instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if(SaveManager.instance.editorTutorialClosed == 0)
        {
            StartCoroutine(ShowHideTutorial(LevelEditor.instance.scaleUpCurve));
        }
    }
    public void ShortCutManager()
    {
        // While a popup has set stopScrolling, every shortcut is ignored, so layer locks and test
        // or collision toggles cannot fire behind an open save, leave or delete popup.
        if(LevelEditor.instance.stopScrolling)
        {
            return;
        }

        if(Input.GetKeyDown(KeyCode.Alpha3))
        {
           // The lock flag is passed before it is flipped, so a layer that was unlocked gets its
           // colliders disabled and tinted, and a locked one is restored. Swapping these two lines
           // would invert every lock. Keys 1 to 5 map to layer tab indices 0, 4, 1, 6 and 3, not
           // in numeric order.
           ToggleCollisionOnLayer(1, LevelEditor.instance.decorationLocked);
           LevelEditor.instance.decorationLocked = !LevelEditor.instance.decorationLocked;
        }
        
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            // Same order as the other layer keys: pass the current terrainLocked value, then flip
            // it.
            ToggleCollisionOnLayer(0, LevelEditor.instance.terrainLocked);
            LevelEditor.instance.terrainLocked = !LevelEditor.instance.terrainLocked;
        }

        if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            ToggleCollisionOnLayer(4, LevelEditor.instance.vegetationLocked);
            LevelEditor.instance.vegetationLocked = !LevelEditor.instance.vegetationLocked;
        }

        if(Input.GetKeyDown(KeyCode.Alpha4))
        {
            ToggleCollisionOnLayer(6, LevelEditor.instance.foregroundLocked);
            LevelEditor.instance.foregroundLocked = !LevelEditor.instance.foregroundLocked;
        }

        if(Input.GetKeyDown(KeyCode.Alpha5))
        {
            ToggleCollisionOnLayer(3, LevelEditor.instance.triggerLocked);
            LevelEditor.instance.triggerLocked = !LevelEditor.instance.triggerLocked;
        }

        // ctrl + Enter -> Test Level
        if(Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.Return))
        {
            // Can't test level without player spawn, silly,
            if(PlayerSpawnInScene() == false)
            {
                // Testing needs at least one live player spawn. Without one, Ctrl+Enter does
                // nothing and shows no message.
                return;
            }

            // if level has a name, press play
            if(LevelEditor.instance.currentLevelName != "")
            {
                // An empty level name means the level was never saved, so the save popup opens
                // instead of starting a test run.
                UndoManager.ResetCommands();
                LevelEditor.instance.TestLevel();
            }else{
                StartCoroutine(SavePopup(LevelEditor.instance.scaleUpCurve));
            }
        }

        if(Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.T))
        {
            ToggleCollision();
        }
    }

    /// <summary>
    /// This method checks if a player spawn is in the scene at all
    /// </summary>
    /// <returns></returns>
    private bool PlayerSpawnInScene()
    {
        // Entries in playerSpawnsList can be destroyed objects that Unity reports as null, so the
        // list may be non-empty and still have no spawn. Only a non-null entry counts.
        for(int i = 0; i < LevelEditor.instance.playerSpawnsList.Count; i++)
        {
            if(LevelEditor.instance.playerSpawnsList[i] != null)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// This method toggles the collision of the selected object.
    /// If the selected object is part of a group, it calls toggle collision on each child of the group
    /// </summary>
    public void ToggleCollision()
    {
        // GetComponentsInChildren<Transform> includes the group node itself, so a length of 1
        // means the group holds nothing and the single selected object is toggled instead.
        if(LevelEditor.instance.groupParentNode.GetComponentsInChildren<Transform>().Length <= 1)
        {
            if(LevelEditor.instance.selectedAssetData != null)
            {
                // The selected object must have a Collider2D. Its current enabled state is
                // inverted, and the tint follows from that.
                bool isOn = LevelEditor.instance.selectedAssetData.gameObject.GetComponent<Collider2D>().enabled;
                instance.ToggleCollisionOnObject(!isOn, LevelEditor.instance.selectedAssetData.gameObject);
            }
        }else{
            // The loop starts at 1 to skip the group node, which is always the first entry. It
            // covers every descendant, not only direct children, and each one must carry a
            // Collider2D and a SpriteRenderer.
            for(int i = 1; i < LevelEditor.instance.groupParentNode.GetComponentsInChildren<Transform>().Length; i++)
            {
                bool isOn = LevelEditor.instance.groupParentNode.GetComponentsInChildren<Transform>()[i].gameObject.GetComponent<Collider2D>().enabled;
                instance.ToggleCollisionOnObject(!isOn, LevelEditor.instance.groupParentNode.GetComponentsInChildren<Transform>()[i].gameObject);
            }
        }
    }
    
    
    // Update is called once per frame
    void Update()
    {
        // Every lock label and the asset name and description are rewritten each frame, so they
        // follow flag changes made anywhere without explicit refresh calls.
        TextManagement();
    }

    /// <summary>
    /// This method updates the text info on the object info window
    /// </summary>
    public void TextManagement()
    {
        // Asset type Text management
        if(LevelEditor.instance.decorationLocked){
            LevelEditor.instance.decorLockText.text = "Unlock Decoration";
        }else{
            LevelEditor.instance.decorLockText.text = "Lock Decoration";
        }
        if(LevelEditor.instance.terrainLocked){
            LevelEditor.instance.terrainLockText.text = "Unlock Terrain";
        }else{
            LevelEditor.instance.terrainLockText.text = "Lock Terrain";
        }
        if(LevelEditor.instance.vegetationLocked){
            LevelEditor.instance.vegetationLockText.text = "Unlock Vegetation";
        }else{
            LevelEditor.instance.vegetationLockText.text = "Lock Vegetation";
        }

        if(LevelEditor.instance.gridMode)
        {
            LevelEditor.instance.gridText.text = "Grid Mode: On";
        }else{
            LevelEditor.instance.gridText.text = "Grid Mode: Off";
        }
        
        // Selected Object Text Management
        if(MouseInputManager.instance.currentHoverButton != null)
        {
            LevelEditor.instance.assetNameText.text = MouseInputManager.instance.currentHoverButton.buttonName;
            LevelEditor.instance.assetDescText.text = MouseInputManager.instance.currentHoverButton.buttonDesc;
        }else if(LevelEditor.instance.latestAssetButton != null){
            LevelEditor.instance.assetNameText.text = LevelEditor.instance.latestAssetButton.buttonName;
            LevelEditor.instance.assetDescText.text = LevelEditor.instance.latestAssetButton.buttonDesc;
        }else{
            LevelEditor.instance.assetNameText.text = "";
            LevelEditor.instance.assetDescText.text = "";
        }
    }
    
    /// <summary>
    /// This method resets the asset button list and changes what the asset button are moved based on
    /// which tab we select
    /// </summary>
    /// <param name="newTab"></param>
    public void SelectNewTab(EditorUiButton newTab)
    {
        // The old tab index is kept so the sorter can scale down only when leaving tab 1 or 4, and
        // not on every tab change.
        int oldTabIndex = LevelEditor.instance.tabIndex;

        // Find out what button we clicked
        for(int i = 0; i < LevelEditor.instance.tabs.Count; i++)
        {
            if(newTab == LevelEditor.instance.tabs[i])
            {
                LevelEditor.instance.currentSelectedTab = newTab;
                // tabIndex comes from the button's buttonValue, not its position in the tabs list.
                // A button not found in the list leaves both the current tab and the index
                // unchanged.
                LevelEditor.instance.tabIndex = newTab.buttonValue;
            }
        }

        // if we are using determination tab or hazard tab, use scale up curve
        if(LevelEditor.instance.tabIndex == 1 || LevelEditor.instance.tabIndex == 4)
        {
            // Tabs 1 and 4 scale the sorting panel up. Moving from one of them to any other tab
            // scales it down. Moving between 1 and 4 takes the first branch and scales up again.
            StartCoroutine(SortingScaler(LevelEditor.instance.scaleUpCurve));
        }else if ((LevelEditor.instance.tabIndex != 1 &&  oldTabIndex == 1 ) || (LevelEditor.instance.tabIndex != 4 && oldTabIndex == 4))// if we are coming from determination tab, scale down
        {
            StartCoroutine(SortingScaler(LevelEditor.instance.scaleDownCurve));
        }

        // we need to check which tab is clicked so we can find the right asset based on that tab.
        StartCoroutine(SwapAssets());
    }

    /// <summary>
    /// This method sorts assets into the buttons based on which tab is selected
    /// </summary>
    /// <returns></returns>
    public IEnumerator SwapAssets()
    {
        for(int i = 0; i < LevelEditor.instance.listOfAssetButtons.Count; i++)
        {
            // Each asset button runs its own swap, started 0.01 s apart, so the buttons refresh in
            // a staggered wave. With 20 buttons the last one starts about 0.2 s after the first.
            StartCoroutine(LevelEditor.instance.listOfAssetButtons[i].Swap());
            yield return new WaitForSeconds(.01f);
        }
    }

    /// <summary>
    /// This method will slide open the 3 tabs for the level file bar
    /// </summary>
    /// <returns></returns>
    public IEnumerator OpenFileTabs()
    {
        // Opening an already open bar does nothing. fileTabOpen is set only after every tab has
        // started, so a close request during the 0.1 s staggers is ignored.
        if(!LevelEditor.instance.fileTabOpen)
        {
            for(int i = 0; i < LevelEditor.instance.fileTabs.Count; i++)
            {
                // The tabs open 0.1 s apart, each with its own sound. Three tabs take about 0.3 s
                // before the bar counts as open.
                StartCoroutine(LevelEditor.instance.fileTabs[i].ScaleMe(LevelEditor.instance.fileTabs[i].openCurve));
                SoundEffectManager.instance.PlaySound(LevelEditor.instance.sfOpenUiBox);
                yield return new WaitForSeconds(.1f);
            }

            LevelEditor.instance.fileTabOpen = true;
        }
        yield return null;
    }

    /// <summary>
    /// This method will close the level file bar
    /// </summary>
    /// <returns></returns>
    public IEnumerator CloseFileTabs()
    {
        if(LevelEditor.instance.fileTabOpen)
        {
            // Closing walks reverseFileTabs so the tabs fold in the opposite order from opening.
            // Any open load level window is closed as part of the same step.
            for(int i = 0; i < LevelEditor.instance.reverseFileTabs.Count; i++)
            {
                StartCoroutine(LevelEditor.instance.reverseFileTabs[i].ScaleMe(LevelEditor.instance.reverseFileTabs[i].closeCurve));
                SoundEffectManager.instance.PlaySound(LevelEditor.instance.sfCloseUiBox);
                yield return new WaitForSeconds(.1f);
            }

            CloseLoadedLevelBoxes();

            LevelEditor.instance.fileTabOpen = false;
        }
        yield return null;
    }

    /// <summary>
    /// This method closes the windows that appears when the load level btn is clicked
    /// </summary>
    private void CloseLoadedLevelBoxes()
    {
        Debug.Log("trung to close level boxes");
        // The load level window is scaled down only when it is marked open, so closing the file
        // bar twice does not replay the close tween.
        if(LevelEditor.instance.loadLevelOpen)
        {
            StartCoroutine(LoadLevelWindowCurve(LevelEditor.instance.scaleDownCurve));
        }
    }

    /// <summary>
    /// This method tweens the sorter menu open or closed but all startng from top left
    /// </summary>
    /// <param name="curve"></param>
    /// <returns></returns>
    public IEnumerator SortingScaler(AnimationCurve curve)
    {
        // Progress restarts from zero on every call. A second sorter tween started mid-way resets
        // the shared sortPerc and sortTimer that the first coroutine reads.
        LevelEditor.instance.sortPerc = 0;
        LevelEditor.instance.sortTimer = 0;
        while(LevelEditor.instance.sortPerc < 1)
        {
            LevelEditor.instance.sortTimer += Time.deltaTime;
            if(LevelEditor.instance.sortTimer >= LevelEditor.instance.sortRate)
            {
                // The timer is clamped to sortRate so that sortPerc reaches exactly 1 and the loop
                // ends on the frame the curve finishes. With sortRate 0.25 and 60 fps this takes
                // about 15 frames. sortRate must be greater than zero.
                LevelEditor.instance.sortTimer = LevelEditor.instance.sortRate;
            }
            LevelEditor.instance.sortPerc = LevelEditor.instance.sortTimer / LevelEditor.instance.sortRate;
            LevelEditor.instance.sortingNode.transform.localScale = new Vector2(curve.Evaluate(LevelEditor.instance.sortPerc),curve.Evaluate(LevelEditor.instance.sortPerc));
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// This method tweens the save popup window
    /// </summary>
    /// <param name="curve"></param>
    /// <returns></returns>
    public IEnumerator SavePopup(AnimationCurve curve)
    {
        // curvePerc and curveTimer are fields on LevelEditor that many window tweens share.
        // Starting any of them while another runs restarts both from zero, and both coroutines
        // then advance the same timer.
        LevelEditor.instance.curvePerc = 0;
        LevelEditor.instance.curveTimer = 0;
        // Only the scale up curve counts as opening. Any other curve clears stopScrolling, which
        // turns the shortcuts back on.
        if(curve == LevelEditor.instance.scaleUpCurve)
        {
            LevelEditor.instance.stopScrolling = true;
        }else{
            LevelEditor.instance.stopScrolling = false;
        }
        
        while(LevelEditor.instance.curvePerc < 1)
        {
            LevelEditor.instance.curveTimer += Time.deltaTime;
            if(LevelEditor.instance.curveTimer >= LevelEditor.instance.curveRate)
            {
                // Clamping to curveRate makes the final frame evaluate the curve at exactly 1.
                // With curveRate 0.3 and deltaTime 0.02, the tween ends after 15 frames.
                LevelEditor.instance.curveTimer = LevelEditor.instance.curveRate;
            }
            LevelEditor.instance.curvePerc = LevelEditor.instance.curveTimer / LevelEditor.instance.curveRate;
            LevelEditor.instance.savePopupNode.transform.localScale = new Vector2(curve.Evaluate(LevelEditor.instance.curvePerc),curve.Evaluate(LevelEditor.instance.curvePerc));
            yield return null;
        }
        yield return null;
    }

    
    /// <summary>
    /// This method tweens the leave popup window
    /// </summary>
    /// <param name="curve"></param>
    /// <returns></returns>
    public IEnumerator LeavePopup(AnimationCurve curve)
    {
        // This tween keeps its progress in locals, so it does not reset or share the timer used by
        // the other window tweens.
        float curvePerc = 0;
        float curveTimer = 0;
        if(curve == LevelEditor.instance.scaleUpCurve)
        {
            LevelEditor.instance.stopScrolling = true;
        }else{
            LevelEditor.instance.stopScrolling = false;
        }
        
        while(curvePerc < 1)
        {
            curveTimer += Time.deltaTime;
            if(curveTimer >= LevelEditor.instance.curveRate)
            {
                curveTimer = LevelEditor.instance.curveRate;
            }
            curvePerc = curveTimer / LevelEditor.instance.curveRate;
            LevelEditor.instance.leavePopupNode.transform.localScale = new Vector2(curve.Evaluate(curvePerc),curve.Evaluate(curvePerc));
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// This method tweens the delete level window
    /// </summary>
    /// <param name="curve"></param>
    /// <returns></returns>
    public IEnumerator DeleteLevelPopup(AnimationCurve curve)
    {
        // Local progress here as well, so the delete popup can animate while another window tween
        // is running.
        float curvePerc = 0;
        float curveTimer = 0;
        if(curve == LevelEditor.instance.scaleUpCurve)
        {
            LevelEditor.instance.stopScrolling = true;
        }else{
            LevelEditor.instance.stopScrolling = false;
        }
        
        while(curvePerc < 1)
        {
            curveTimer += Time.deltaTime;
            if(curveTimer >= LevelEditor.instance.curveRate)
            {
                curveTimer = LevelEditor.instance.curveRate;
            }
            curvePerc = curveTimer / LevelEditor.instance.curveRate;
            LevelEditor.instance.deleteLevelPopupNode.transform.localScale = new Vector2(curve.Evaluate(curvePerc),curve.Evaluate(curvePerc));
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// This method tweens the object propeties window in either open or close depending on
    /// the boolean and curve
    /// </summary>
    /// <param name="curve"></param>
    /// <param name="slideUp"></param>
    /// <returns></returns>
    public IEnumerator PropertyObjectWindowCurve(AnimationCurve curve, bool slideUp)
    {
        // Define starting transforms and ending transforms
        Vector2 startPos = LevelEditor.instance.propDownPos;
        Vector2 endPos = LevelEditor.instance.propUpPos;
        // set the boolean
        LevelEditor.instance.propWindowIsOnScreen = true;
        LevelEditor.instance.curvePerc = 0;
        LevelEditor.instance.curveTimer = 0;
        // switch end pos and start pos if we are sliding the window down.
        if(!slideUp)
        {
            LevelEditor.instance.propWindowIsOnScreen = false;
            startPos = LevelEditor.instance.propUpPos;
            endPos = LevelEditor.instance.propDownPos;
        }

        // The position moves linearly with curvePerc between the down and up positions. The curve
        // argument does not shape this slide.
        while(LevelEditor.instance.curvePerc < 1)
        {
            LevelEditor.instance.curveTimer += Time.deltaTime;
            if(LevelEditor.instance.curveTimer >= LevelEditor.instance.curveRate)
            {
                LevelEditor.instance.curveTimer = LevelEditor.instance.curveRate;
            }
            LevelEditor.instance.curvePerc = LevelEditor.instance.curveTimer / LevelEditor.instance.curveRate;
            LevelEditor.instance.objectProperties.transform.localPosition = Vector2.LerpUnclamped(startPos, endPos,LevelEditor.instance.curvePerc);
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// This method tweens the load level window
    /// </summary>
    /// <param name="curve"></param>
    /// <returns></returns>
    public IEnumerator LoadLevelWindowCurve(AnimationCurve curve)
    {
        LevelEditor.instance.curvePerc = 0;
        LevelEditor.instance.curveTimer = 0;
        while(LevelEditor.instance.curvePerc < 1)
        {
            LevelEditor.instance.curveTimer += Time.deltaTime;
            if(LevelEditor.instance.curveTimer >= LevelEditor.instance.curveRate)
            {
                LevelEditor.instance.curveTimer = LevelEditor.instance.curveRate;
            }
            LevelEditor.instance.curvePerc = LevelEditor.instance.curveTimer / LevelEditor.instance.curveRate;
            LevelEditor.instance.loadLevelNode.localScale = new Vector2(curve.Evaluate(LevelEditor.instance.curvePerc),curve.Evaluate(LevelEditor.instance.curvePerc));
            yield return null;
        }
        // loadLevelOpen changes only after the tween ends. During the animation the window still
        // reports its previous state.
        if(curve == LevelEditor.instance.scaleUpCurve)
        {
            LevelEditor.instance.loadLevelOpen = true;
        }else{
            LevelEditor.instance.loadLevelOpen = false;
        }
        yield return null;
    }

    /// <summary>
    /// This method tweens the edit box window that appears when group button is clicked
    /// </summary>
    /// <param name="curve"></param>
    /// <returns></returns>
    public IEnumerator GroupWindowCurve(AnimationCurve curve)
    {
        LevelEditor.instance.curvePerc = 0;
        LevelEditor.instance.curveTimer = 0;
        while(LevelEditor.instance.curvePerc < 1)
        {
            LevelEditor.instance.curveTimer += Time.deltaTime;
            if(LevelEditor.instance.curveTimer >= LevelEditor.instance.curveRate)
            {
                LevelEditor.instance.curveTimer = LevelEditor.instance.curveRate;
            }
            LevelEditor.instance.curvePerc = LevelEditor.instance.curveTimer / LevelEditor.instance.curveRate;
            LevelEditor.instance.groupUiNode.transform.localScale = new Vector2(curve.Evaluate(LevelEditor.instance.curvePerc),curve.Evaluate(LevelEditor.instance.curvePerc));
            yield return null;
        }
        if(curve == LevelEditor.instance.scaleUpCurve)
        {
            LevelEditor.instance.groupWindowOpen = true;
            // The scale is snapped to exactly one or zero at the end, because the last curve
            // sample need not land on those values.
            LevelEditor.instance.groupUiNode.transform.localScale = Vector2.one;
        }else{
            LevelEditor.instance.groupWindowOpen = false;
            LevelEditor.instance.groupUiNode.transform.localScale = Vector2.zero;
        }
        yield return null;
    }

    /// <summary>
    /// This method tweens the level properties window in or out
    /// </summary>
    /// <param name="curve"></param>
    /// <returns></returns>
    public IEnumerator LevelPropWindowCurve(AnimationCurve curve)
    {
        LevelEditor.instance.curvePerc = 0;
        LevelEditor.instance.curveTimer = 0;
        while(LevelEditor.instance.curvePerc < 1)
        {
            LevelEditor.instance.curveTimer += Time.deltaTime;
            if(LevelEditor.instance.curveTimer >= LevelEditor.instance.curveRate)
            {
                LevelEditor.instance.curveTimer = LevelEditor.instance.curveRate;
            }
            LevelEditor.instance.curvePerc = LevelEditor.instance.curveTimer / LevelEditor.instance.curveRate;
            LevelEditor.instance.lvlPropNode.transform.localScale = new Vector2(curve.Evaluate(LevelEditor.instance.curvePerc),curve.Evaluate(LevelEditor.instance.curvePerc));
            yield return null;
        }
        if(curve == LevelEditor.instance.scaleUpCurve)
        {
            LevelEditor.instance.lvlPropWindowOpen = true;
            // The final scale is forced to exactly one or zero, as in the group window, whatever
            // the curve's end value is.
            LevelEditor.instance.lvlPropNode.transform.localScale = Vector2.one;
        }else{
            LevelEditor.instance.lvlPropWindowOpen = false;
            LevelEditor.instance.lvlPropNode.transform.localScale = Vector2.zero;
        }
        yield return null;
    }

    /// <summary>
    /// this method tweens the upload level window
    /// </summary>
    /// <param name="curve"></param>
    /// <returns></returns>
    public IEnumerator UploadWindowCurve(AnimationCurve curve)
    {
        LevelEditor.instance.curvePerc = 0;
        LevelEditor.instance.curveTimer = 0;
        while(LevelEditor.instance.curvePerc < 1)
        {
            LevelEditor.instance.curveTimer += Time.deltaTime;
            if(LevelEditor.instance.curveTimer >= LevelEditor.instance.curveRate)
            {
                LevelEditor.instance.curveTimer = LevelEditor.instance.curveRate;
            }
            LevelEditor.instance.curvePerc = LevelEditor.instance.curveTimer / LevelEditor.instance.curveRate;
            LevelEditor.instance.uploadNode.transform.localScale = new Vector2(curve.Evaluate(LevelEditor.instance.curvePerc),curve.Evaluate(LevelEditor.instance.curvePerc));
            yield return null;
        }
        if(curve == LevelEditor.instance.scaleUpCurve)
        {
            LevelEditor.instance.uploadWindowOpen = true;
            // The upload window's final scale is snapped to exactly one or zero in the same way.
            LevelEditor.instance.uploadNode.transform.localScale = Vector2.one;
        }else{
            LevelEditor.instance.uploadWindowOpen = false;
            LevelEditor.instance.uploadNode.transform.localScale = Vector2.zero;
        }
        yield return null;
    }

    /// <summary>
    /// This method will slide down the tutorial window
    /// </summary>
    /// <param name="curve"></param>
    /// <returns></returns>
    public IEnumerator ShowHideTutorial(AnimationCurve curve)
    {
        LevelEditor.instance.curvePerc = 0;
        LevelEditor.instance.curveTimer = 0;
        Vector2 startPos = new Vector2(0,0);
        Vector2 endPos = new Vector2(0,211.8f);
        // With the scale up curve the tutorial slides from y 211.8 down to 0 and is shown. Any
        // other curve slides it back up to 211.8 and hides it.
        if(curve == LevelEditor.instance.scaleUpCurve)
        {
            startPos = endPos;
            endPos = Vector2.zero;
        }

        while(LevelEditor.instance.curvePerc < 1)
        {
            LevelEditor.instance.curveTimer += Time.deltaTime;
            if(LevelEditor.instance.curveTimer >= LevelEditor.instance.curveRate)
            {
                LevelEditor.instance.curveTimer = LevelEditor.instance.curveRate;
            }
            LevelEditor.instance.curvePerc = LevelEditor.instance.curveTimer / LevelEditor.instance.curveRate;
            LevelEditor.instance.tutorialNode.localPosition = Vector2.LerpUnclamped(startPos, endPos,LevelEditor.instance.curvePerc);
            yield return null;
        }
        if(curve == LevelEditor.instance.scaleUpCurve)
        {
            LevelEditor.instance.tutorialOpen = true;
            // The open or closed state is saved right away, so the tutorial opens at Start only
            // while editorTutorialClosed is 0.
            SaveManager.instance.editorTutorialClosed = 0;
            PlatformScript.instance.Save();
        }else{
            LevelEditor.instance.tutorialOpen = false;
            SaveManager.instance.editorTutorialClosed = 1;
            PlatformScript.instance.Save();
        }
        yield return null;
    }
    
    /// <summary>
    /// This method copies the select object to a buffer.
    /// If you are copying a single object, or copying a group of object parsed into a parent, make a copy of all of it and store the copied
    /// object and its data into a copy storage struct and then store the copy storage struct into a list.
    /// </summary>
    /// <param name="cut"></param>
    public void CopySelection(bool cut)
    {
        // The previous copy buffer is destroyed before a new copy is taken. The copies are live
        // scene objects, and clearing the list without this would leave them hidden in the scene.
        for(int i = 0; i < LevelEditor.instance.copyStorages.Count; i++)
        {
            Destroy(LevelEditor.instance.copyStorages[i].savedObject);
        }
        LevelEditor.instance.copyStorages.Clear();
        // A new copy resets the paste count and the spawn offset, so later pastes count again from
        // this copy.
        LevelEditor.instance.amountOfPaste = 0;
        LevelEditor.instance.copySpawnOffset = Vector2.zero;
        // we are copying a single object
        if(LevelEditor.instance.groupParentNode.GetComponentsInChildren<Transform>().Length == 1)
        {
            if(LevelEditor.instance.selectedAssetData != null)
            {
                GameObject copiedObject = Instantiate(LevelEditor.instance.selectedAssetData.gameObject, LevelEditor.instance.selectedAssetData.transform.position , LevelEditor.instance.selectedAssetData.transform.rotation);
                CopyStorage copyStorage = new CopyStorage();
                copyStorage.savedData = copiedObject.GetComponent<AssetData>();
                copyStorage.savedObject = copiedObject;
                copyStorage.savedPos = copiedObject.transform.position;
                copyStorage.savedRot = copiedObject.transform.localRotation;
                // Position, rotation and scale are saved before the copy is shrunk to zero. Paste
                // needs the real scale back, while the zero scale hides the buffer copy in the
                // scene.
                copyStorage.savedScale = copiedObject.transform.localScale;
                copiedObject.transform.localScale = Vector2.zero;
                if(copiedObject.GetComponent<AssetData>().myIdViz != null)
                {
                    // The copy's ID visual is hidden too, since it would otherwise stay visible
                    // next to the shrunken copy.
                    copiedObject.GetComponent<AssetData>().myIdViz.transform.localScale = Vector3.zero;
                }
                LevelEditor.instance.copyStorages.Add(copyStorage);

                if(cut)
                {
                    // A cut object leaves listOfBoxes before it is destroyed, so layer toggles
                    // never reach a destroyed entry. Removal goes through the undo system so the
                    // cut can be reversed.
                    if(JasonManager.instance.listOfBoxes.Contains(LevelEditor.instance.selectedAssetData.gameObject))
                    {
                        JasonManager.instance.listOfBoxes.Remove(LevelEditor.instance.selectedAssetData.gameObject);
                    }
                    UndoManager.AddAndRunCommand(new DestroyObjectCommand(LevelEditor.instance.selectedAssetData.gameObject));
                    LevelEditor.instance.selectedAssetData = null;
                }
            }
        }else{
            // we are copying a group of objects
            Transform[] children = LevelEditor.instance.groupParentNode.GetComponentsInChildren<Transform>();
            for(int i = 0; i < children.Length; i++)
            {
                // Only direct children of the group node are copied. Nested objects come along
                // inside their parent's copy and would otherwise be duplicated.
                if(children[i] != LevelEditor.instance.groupParentNode.transform && children[i].parent == LevelEditor.instance.groupParentNode.transform)
                {
                    GameObject copiedObject = Instantiate(children[i].gameObject, children[i].position , children[i].rotation);
                    CopyStorage copyStorage = new CopyStorage();
                    copyStorage.savedData = copiedObject.GetComponent<AssetData>();
                    copyStorage.savedObject = copiedObject;
                    copyStorage.savedPos = copiedObject.transform.position;
                    copyStorage.savedRot = copiedObject.transform.rotation;
                    copyStorage.savedScale = copiedObject.transform.localScale;
                    copiedObject.transform.localScale = Vector2.zero;
                    // In a group, a child may lack AssetData, so the ID visual lookup checks for
                    // null first. savedData can then be null for that entry.
                    if(copiedObject.GetComponent<AssetData>() != null && copiedObject.GetComponent<AssetData>().myIdViz != null)
                    {
                        copiedObject.GetComponent<AssetData>().myIdViz.transform.localScale = Vector3.zero;
                    }
                    LevelEditor.instance.copyStorages.Add(copyStorage);
                }
            }

            if(cut)
            {
                // The cut loop visits every descendant, not only direct children. Each one is
                // unparented after its destroy command so the group node ends up empty.
                for(int i = 0; i < children.Length; i++)
                {
                    if(children[i] != LevelEditor.instance.groupParentNode.transform)
                    {
                        if(JasonManager.instance.listOfBoxes.Contains(children[i].gameObject))
                        {
                            JasonManager.instance.listOfBoxes.Remove(children[i].gameObject);
                        }
                        UndoManager.AddAndRunCommand(new DestroyObjectCommand(children[i].gameObject));
                        children[i].SetParent(null);
                    }
                }
                LevelEditor.instance.selectedAssetData = null;
            }
        }
    }

    /// <summary>
    /// This method is used to paste a copied object into the scene.
    /// When pasting, we need to ensure that we check the amount of times we are pasting, make sure to empty the
    /// group node so we don't paste into a pre exisitng node. We check each item in the copied list of objects,
    /// and set the scale of the object to what the copied object was, and create a spawn command on the copied object.
    /// After we create the list of spawn commands, we then group and run those commands in an undo style system.
    /// We then play sound, add selection to group and clear the list of pasted objects
    /// </summary>
    public void Paste()
    {
        // The group node is emptied first so the pasted objects form a fresh group and do not join
        // what was selected before.
        MouseInputManager.instance.EmptyGroudNode();
        MouseInputManager.instance.addNewObjectsToGroup = true;
        // amountOfPaste grows by one each paste and goes back to zero only on a new copy.
        LevelEditor.instance.amountOfPaste ++;
        if(LevelEditor.instance.amountOfPaste > 1)
            LevelEditor.instance.copySpawnOffset += new Vector2(1, -1);
        List<SpawnObjectCommand> spawnCommands = new List<SpawnObjectCommand>();
        for(int i = 0; i < LevelEditor.instance.copyStorages.Count; i ++)
        {
            // The buffer copy gets its real scale back only while its spawn command is built, so
            // the spawned object keeps that scale. It is then shrunk again, so the buffer stays
            // hidden and can be pasted again.
            LevelEditor.instance.copyStorages[i].savedObject.transform.localScale = LevelEditor.instance.copyStorages[i].savedScale;
            spawnCommands.Add(MouseInputManager.instance.CreateSpawnObjectCommand(LevelEditor.instance.copyStorages[i].savedObject, false, true, false));
            LevelEditor.instance.copyStorages[i].savedObject.transform.localScale = Vector2.zero;
        }
        // All spawns are wrapped in one GroupCommand, so a single undo removes the whole paste. An
        // empty buffer still adds an empty group command and plays the sound.
        UndoManager.AddAndRunCommand(new GroupCommand(spawnCommands.ToArray()));
        SoundEffectManager.instance.PlaySound(LevelEditor.instance.sfPlaceObject);
        // Objects spawned during this paste are gathered in pastedObjectsToBeAddedGroup while
        // addNewObjectsToGroup is true. They are selected as a group, and that list is cleared for
        // the next paste.
        MouseInputManager.instance.AddSelectionToGroup(MouseInputManager.instance.pastedObjectsToBeAddedGroup);
        MouseInputManager.instance.pastedObjectsToBeAddedGroup.Clear();
        MouseInputManager.instance.addNewObjectsToGroup = false;
    }

    /// <summary>
    /// This method tweens the camera when zooming in and out
    /// </summary>
    /// <returns></returns>
    public IEnumerator ZoomCamera()
    {
        // zoomBusy stays true for the whole tween and is cleared only when it ends.
        LevelEditor.instance.zoomBusy = true;
        LevelEditor.instance.timer = 0;
        LevelEditor.instance.perc = 0;
        // The zoom starts from the current orthographic size, not the previous zoom level, so a
        // new zoom picks up smoothly from wherever the camera is.
        float startZoom = LevelEditor.instance.myCam.orthographicSize;
        while(LevelEditor.instance.perc < 1)
        {
            LevelEditor.instance.timer += Time.deltaTime;
            if(LevelEditor.instance.timer >= LevelEditor.instance.rate)
            {
                LevelEditor.instance.timer = LevelEditor.instance.rate;
            }
            LevelEditor.instance.perc = LevelEditor.instance.timer / LevelEditor.instance.rate;
            // LerpUnclamped allows zoomCurve to overshoot the target size for a bounce. zoomIndex
            // must be a valid index into zoomLevels.
            LevelEditor.instance.myCam.orthographicSize = Mathf.LerpUnclamped(startZoom, LevelEditor.instance.zoomLevels[LevelEditor.instance.zoomIndex], LevelEditor.instance.zoomCurve.Evaluate(LevelEditor.instance.perc));
            yield return null;
        }
        LevelEditor.instance.zoomBusy = false;

    }

    /// <summary>
    /// This method changes object properties initial values.
    /// Note that if we make changes to value, we don't want to overwrite the list of
    /// values, we tend to add to the initial number and keep the max and min the same
    /// </summary>
    /// <param name="typeIndex"></param>
    /// <param name="value"></param>
    /// <param name="boolBtn"></param>
    public void PropertiesAdjustment(int typeIndex, float value, bool boolBtn = false)
    {
        // selectedAssetData must be set before this is called. Objects without object properties
        // ignore the adjustment entirely.
        if(LevelEditor.instance.selectedAssetData.useObjectProperties)
        {
            // slide window up if not already sliding up
            if(!LevelEditor.instance.propWindowIsOnScreen && LevelEditor.instance.editorMode == LevelEditor.EditorModes.none)
            {
                StartCoroutine(instance.PropertyObjectWindowCurve(LevelEditor.instance.scaleUpCurve, true));
            }

            // Scale, position and rotation change as GroupAdjustment changes a group; then id, value and sorting order.
            AssetData ad = LevelEditor.instance.selectedAssetData;
            if(typeIndex == 0) ad.transform.localScale += new Vector3(value, 0);
            if(typeIndex == 1) ad.transform.localScale += new Vector3(0, value);
            if(typeIndex == 2) ad.transform.position += new Vector3(value, 0);
            if(typeIndex == 3) ad.transform.position += new Vector3(0, value);
            if(typeIndex == 4) ad.transform.Rotate(0f, 0f, value);
            if(typeIndex == 5) ad.objValue[ad.myObjectId] += value;
            if(typeIndex == 6) ad.objectValue += value;
            if(typeIndex == 7)
            {
                ad.sortingIndex += (int)value;
                ad.GetComponent<SpriteRenderer>().sortingOrder = ad.sortingIndex;
            }

            // Property buttons
            if(typeIndex == 8)
            {
                if(boolBtn)
                {
                    GroupObjectBool(0);
                }else{
                    GroupObjectValue(0, value);
                    SetMinMaxObjectValues(0);
                    
                }
                LevelEditor.instance.ConnectionsUpdate();

                // customPropertyEvent is only checked for a count above zero, so it needs at least
                // as many entries as the slot index being changed.
                if(LevelEditor.instance.selectedAssetData.customPropertyEvent.Count > 0)
                {
                    if(LevelEditor.instance.selectedAssetData.customPropertyEvent[0])
                    {
                        CheckPropertyChangeEvent();
                    }
                }
            }
            if(typeIndex == 9)
            {
                if(boolBtn)
                {
                    GroupObjectBool(1);
                }else{
                    GroupObjectValue(1, value);
                    SetMinMaxObjectValues(1);
                }
                LevelEditor.instance.ConnectionsUpdate();
                if(LevelEditor.instance.selectedAssetData.customPropertyEvent.Count > 0)
                {
                    if(LevelEditor.instance.selectedAssetData.customPropertyEvent[1])
                    {
                        CheckPropertyChangeEvent();
                    }
                }
            }
            if(typeIndex == 10)
            {
                if(boolBtn)
                {
                    GroupObjectBool(2);
                }else{
                    GroupObjectValue(2, value);
                    SetMinMaxObjectValues(2);
                }
                LevelEditor.instance.ConnectionsUpdate();
                if(LevelEditor.instance.selectedAssetData.customPropertyEvent.Count > 0)
                {
                    
                    if(LevelEditor.instance.selectedAssetData.customPropertyEvent[2])
                    {
                        CheckPropertyChangeEvent();
                    }
                }
            }
            if(typeIndex == 11)
            {
                if(boolBtn)
                {
                    GroupObjectBool(3);
                }else{
                    GroupObjectValue(3, value);
                    SetMinMaxObjectValues(3);
                }
                LevelEditor.instance.ConnectionsUpdate();
                if(LevelEditor.instance.selectedAssetData.customPropertyEvent.Count > 0)
                {
                    if(LevelEditor.instance.selectedAssetData.customPropertyEvent[3])
                    {
                        CheckPropertyChangeEvent();
                    }
                }
            }
            if(typeIndex == 12)
            {
                if(boolBtn)
                {
                    GroupObjectBool(4);
                }else{
                    GroupObjectValue(4, value);
                    SetMinMaxObjectValues(4);
                }
                LevelEditor.instance.ConnectionsUpdate();
                if(LevelEditor.instance.selectedAssetData.customPropertyEvent.Count > 0)
                {
                    
                    if(LevelEditor.instance.selectedAssetData.customPropertyEvent[4])
                    {
                        CheckPropertyChangeEvent();
                    }

                }}

            // Update text, no matter what is changed, we want to update the values on the object properties window
            for(int i = 0; i < LevelEditor.instance.selectedAssetData.objString.Count; i++)
            {
                LevelEditor.instance.objectProperties.objRows[i].propText.text = LevelEditor.instance.selectedAssetData.objString[i].ToString();
                LevelEditor.instance.objectProperties.objRows[i].propValue = LevelEditor.instance.selectedAssetData.objValue[i];
                LevelEditor.instance.objectProperties.objRows[i].posButton.myValue = LevelEditor.instance.selectedAssetData.objButtonPositiveValue[i];
                LevelEditor.instance.objectProperties.objRows[i].negButton.myValue = LevelEditor.instance.selectedAssetData.objButtonNegativeValue[i];
                LevelEditor.instance.objectProperties.objRows[i].isBool = LevelEditor.instance.selectedAssetData.objBool[i];
            }
        }
    }

    /// <summary>
    /// This method checks if an editor object has a eventTrigger and checks and plays the sound
    /// </summary>
    private void CheckPropertyChangeEvent()
    {
        // Only objects that carry an EventAudioTrigger make a sound when a property changes. Other
        // objects change silently.
        if(LevelEditor.instance.selectedAssetData.GetComponent<EventAudioTrigger>() != null)
        {
            LevelEditor.instance.selectedAssetData.GetComponent<EventAudioTrigger>().EditorPlaySound();
        }
    }

    /// <summary>
    /// This method is used to increment a sing specific objects property window.
    /// </summary>
    /// <param name="ad"></param>
    /// <param name="objIndex"></param>
    /// <param name="value"></param>
    private void SingleObjectValue(AssetData ad, int objIndex, float value)
    {
        // The value is added with no clamp. Callers must clamp it afterwards if a range applies.
        ad.objValue[objIndex] += value;
    }

    /// <summary>
    /// This method is used to check if group has same assets or not, if not the same, just increment a single object.
    /// Otherwise we increment every object in the group.
    /// </summary>
    /// <param name="objIndex"></param>
    /// <param name="value"></param>
    private void GroupObjectValue(int objIndex, float value)
    {
        // If not all the same assets, just use single object adjustment
        if(!LevelEditor.instance.allGroupSelectedAreSameAsset)
        {
            LevelEditor.instance.selectedAssetData.objValue[objIndex] += value;
        }else{
            // if the group is the same assets, we need to get all the AssetData from the grouped assets and adjust all values
            if(LevelEditor.instance.groupParentNode.transform.gameObject.GetComponentsInChildren<Transform>().Length > 1)
            {
                AssetData[] listOfAssetData = LevelEditor.instance.groupParentNode.GetComponentsInChildren<AssetData>();
                for(int i = 0; i < listOfAssetData.Length; i++)
                {
                    // This compares an AssetData with the group node. Every AssetData under the
                    // node has the value added, including one on the node itself. An object
                    // without the slot index throws.
                    if(listOfAssetData[i] != LevelEditor.instance.groupParentNode)
                    {
                        listOfAssetData[i].objValue[objIndex] += value;
                    }
                }
            }
        }
    }

    /// <summary>
    /// This method is used to check if group is all the same assets or not, if not the same, just toggle a single object
    /// Otherwise we toggle every object in the group.
    /// </summary>
    /// <param name="objIndex"></param>
    private void GroupObjectBool(int objIndex)
    {
        // If not all the same assets, just use single object adjustment
        if(!LevelEditor.instance.allGroupSelectedAreSameAsset)
        {
            // Any nonzero value counts as on. Toggling 0.5 gives 0, and toggling 0 gives 1.
            if(LevelEditor.instance.selectedAssetData.objValue[objIndex] == 0)
            {
                LevelEditor.instance.selectedAssetData.objValue[objIndex] = 1;
            }else{
                LevelEditor.instance.selectedAssetData.objValue[objIndex] = 0;
            }
        }else{
            // if the group is the same assets, we need to get all the AssetData from the grouped assets and adjust all values
            if(LevelEditor.instance.groupParentNode.transform.gameObject.GetComponentsInChildren<Transform>().Length > 1)
            {
                AssetData[] listOfAssetData = LevelEditor.instance.groupParentNode.GetComponentsInChildren<AssetData>();
                for(int i = 0; i < listOfAssetData.Length; i++)
                {
                    if(listOfAssetData[i] != LevelEditor.instance.groupParentNode)
                    {
                        // Each member is flipped from its own value, so a group with mixed on and
                        // off members stays mixed, only inverted.
                        if(listOfAssetData[i].objValue[objIndex] == 0)
                        {
                            listOfAssetData[i].objValue[objIndex] = 1;
                        }else{
                            listOfAssetData[i].objValue[objIndex] = 0;
                        }
                    }
                }
            }
        }
    }

        /// <summary>
    /// This method is used to set max and min object values
    /// </summary>
    /// <param name="index"></param>
    private void SetMinMaxObjectValues(int index)
    {
        // This part is to make sure we don't get values higher than the max or lower than the min.
        if(LevelEditor.instance.selectedAssetData.objValue[index] > LevelEditor.instance.selectedAssetData.objMax[index])
        {
            LevelEditor.instance.selectedAssetData.objValue[index] = LevelEditor.instance.selectedAssetData.objMax[index];
        }else if(LevelEditor.instance.selectedAssetData.objValue[index] < LevelEditor.instance.selectedAssetData.objMin[index])
        {
            LevelEditor.instance.selectedAssetData.objValue[index] = LevelEditor.instance.selectedAssetData.objMin[index];
        }

        // Check if we are dealing with a group of all same assets, and then set all those assets within the group to the same values
        if(LevelEditor.instance.allGroupSelectedAreSameAsset)
        {
            // Each grouped asset is clamped against its own min and max, since GroupObjectValue
            // changed all of them.
            if(LevelEditor.instance.groupParentNode.transform.gameObject.GetComponentsInChildren<Transform>().Length > 1)
            {
                AssetData[] listOfAssetData = LevelEditor.instance.groupParentNode.GetComponentsInChildren<AssetData>();
                for(int i = 0; i < listOfAssetData.Length; i++)
                {
                    if(listOfAssetData[i] != LevelEditor.instance.groupParentNode)
                    {
                        if(listOfAssetData[i].objValue[index] > listOfAssetData[i].objMax[index])
                        {
                            listOfAssetData[i].objValue[index] = listOfAssetData[i].objMax[index];
                        }else if(listOfAssetData[i].objValue[index] < listOfAssetData[i].objMin[index])
                        {
                            listOfAssetData[i].objValue[index] = listOfAssetData[i].objMin[index];
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// This method calls JasonManager to get a list of available levels in StreamingAssets, then use that list
    /// to spawn in buttons for each level. We set the text of the button to the level name
    /// </summary>
    public IEnumerator GetListOfAvailableLevels()
    {
        List<string> levels = JasonManager.instance.listOfLevelsInFolder();
        
        
        Vector2 startPos = LevelEditor.instance.levelBoxStartPos;
        LevelEditor.instance.yList = 0;
        SoundEffectManager.instance.PlaySound(LevelEditor.instance.sfOpenUiBox);
        
        for(int i = 0; i < levels.Count; i++)
        {
            // An entry named Outfits in the level folder is not a level and gets no button.
            if(levels[i] != "Outfits")
            {
                GameObject loadedLevelBox;
                            loadedLevelBox = Instantiate(LevelEditor.instance.levelBoxPrefab, startPos , Quaternion.identity);
                            loadedLevelBox.transform.SetParent(LevelEditor.instance.levelContentNode);
                            loadedLevelBox.transform.localScale = Vector3.one;
                            loadedLevelBox.transform.localPosition = startPos;
                            loadedLevelBox.GetComponentInChildren<TextMeshProUGUI>().text = levels[i];
                            // Boxes stack 35 units apart in columns of 15. After the 15th box the
                            // next column starts 160 units to the right at the top, so box 16 sits
                            // at start x + 160 and start y.
                            startPos.y -= 35;
                            StartCoroutine(loadedLevelBox.GetComponent<EditorUiButton>().ScaleMe(loadedLevelBox.GetComponent<EditorUiButton>().openCurve));
                            LevelEditor.instance.listOfLoadLevelBoxes.Add (loadedLevelBox);
                            LevelEditor.instance.yList ++;
                            // Check if we need to move to the right and reset the y spwan location
                            if(LevelEditor.instance.yList >= 15)
                            {
                                startPos.x += 160;
                                startPos.y = LevelEditor.instance.levelBoxStartPos.y;
                                LevelEditor.instance.yList = 0;
                            }

                // A 0.02 s pause between boxes makes them pop in one by one. 30 levels take about
                // 0.6 s.
                yield return new WaitForSeconds(.02f);
            }

        }
    }

    /// <summary>
    /// This method is used to group objects together into larger groups according to what kind of buttons is clicked.
    /// We update the group text with the amount of objects in that group, and set the group ui with all its current values.
    /// </summary>
    /// <param name="typeIndex"></param>
    /// <param name="value"></param>
    public void GroupAdjustment(int typeIndex, float value)
    {
        // With nothing selected, no change is made and the group labels are not refreshed.
        if(LevelEditor.instance.selectedAssetData == null)
        {
            return;
        }
        // width
        if(typeIndex == 0)
        {
            LevelEditor.instance.groupParentNode.transform.localScale = new Vector2(LevelEditor.instance.groupParentNode.transform.localScale.x + value, LevelEditor.instance.groupParentNode.transform.localScale.y );
        }
        // height
        if(typeIndex == 1)
        {
            LevelEditor.instance.groupParentNode.transform.localScale = new Vector2(LevelEditor.instance.groupParentNode.transform.localScale.x, LevelEditor.instance.groupParentNode.transform.localScale.y + value );
            // Only the height path stores the new scale in targetScale.
            LevelEditor.instance.groupParentNode.targetScale = LevelEditor.instance.groupParentNode.transform.localScale;
        }
        // xpos
        if(typeIndex == 2)
        {
            LevelEditor.instance.groupParentNode.transform.position = new Vector2(LevelEditor.instance.groupParentNode.transform.position.x + value, LevelEditor.instance.groupParentNode.transform.position.y);
        }
        // ypos
        if(typeIndex == 3)
        {
            LevelEditor.instance.groupParentNode.transform.position = new Vector2(LevelEditor.instance.groupParentNode.transform.position.x, LevelEditor.instance.groupParentNode.transform.position.y + value);
        }
        // rotation
        if(typeIndex == 4)
        {
            LevelEditor.instance.groupParentNode.transform.Rotate(0f,0f,value);
        }
        // The minus one leaves out the group node itself, which GetComponentsInChildren always
        // returns.
        int howManyObjects = LevelEditor.instance.groupParentNode.GetComponentsInChildren<Transform>().Length - 1;
        LevelEditor.instance.groupObjectText.text = "Selected Objects: " + howManyObjects;
        LevelEditor.instance.groupScaleXText.text = LevelEditor.instance.groupParentNode.transform.localScale.x.ToString("F2");
        LevelEditor.instance.groupScaleYText.text = LevelEditor.instance.groupParentNode.transform.localScale.y.ToString("F2");
        // This shows the z component of the rotation quaternion, not an angle in degrees.
        LevelEditor.instance.groupRotationText.text = LevelEditor.instance.groupParentNode.transform.rotation.z.ToString("F2");
        LevelEditor.instance.groupPosXText.text = LevelEditor.instance.groupParentNode.transform.position.x.ToString("F2");
        LevelEditor.instance.groupPosYText.text = LevelEditor.instance.groupParentNode.transform.position.y.ToString("F2");

        // remove all objects, delete group node and close group window
        if(typeIndex == -1)
        {
            // The children include the group node itself, so every entry, the node too, must have
            // a SpriteRenderer. Detaching resets each colour to white and leaves the objects at
            // their world positions.
            Transform[] children = LevelEditor.instance.groupParentNode.GetComponentsInChildren<Transform>();
            foreach(Transform child in children)
            {
                child.GetComponent<SpriteRenderer>().color = Color.white;
                child.SetParent(null);
            }
            // The empty node is reset to the origin with identity scale and rotation, so the next
            // group starts from a neutral transform.
            LevelEditor.instance.groupParentNode.transform.position = Vector2.zero;
            LevelEditor.instance.groupParentNode.transform.localScale = Vector2.one;
            LevelEditor.instance.groupParentNode.transform.rotation = Quaternion.Euler(0,0,0);

            if(LevelEditor.instance.groupWindowOpen)
            {
                StartCoroutine(instance.GroupWindowCurve(LevelEditor.instance.scaleDownCurve));
            }
        }
    }

    /// <summary>
    /// This method toggles all the layers collisions and changes their colors slighlty to show that its off
    /// </summary>
    /// <param name="tabIndex"></param>
    /// <param name="enable"></param>
    public void ToggleCollisionOnLayer(int tabIndex, bool enable)
    {
        for(int i = 0; i < JasonManager.instance.listOfBoxes.Count; i++)
        {
            // Every entry in listOfBoxes must have AssetData, a Collider2D and a SpriteRenderer.
            // Boxes on other tab indices are left as they are.
            if(JasonManager.instance.listOfBoxes[i].GetComponent<AssetData>().tabIndex == tabIndex)
            {
                JasonManager.instance.listOfBoxes[i].GetComponent<Collider2D>().enabled = enable;
                if(enable)
                {
                    JasonManager.instance.listOfBoxes[i].GetComponent<SpriteRenderer>().color = Color.white;
                }else{
                    // Disabled objects get toggleColor so a locked layer can be told apart.
                    // Enabling resets to pure white, which drops any other tint.
                    JasonManager.instance.listOfBoxes[i].GetComponent<SpriteRenderer>().color = LevelEditor.instance.toggleColor;
                }
            }
        }
    }

    /// <summary>
    /// This method will toggle the collision of a single object and change its color
    /// </summary>
    /// <param name="enable"></param>
    /// <param name="myObject"></param>
    public void ToggleCollisionOnObject(bool enable, GameObject myObject)
    {
        // The object must carry both a Collider2D and a SpriteRenderer.
        myObject.GetComponent<Collider2D>().enabled = enable;
        if(enable)
        {
            myObject.GetComponent<SpriteRenderer>().color = Color.white;
        }else{
            myObject.GetComponent<SpriteRenderer>().color = LevelEditor.instance.toggleColor;
        }
    }

}
