/*
 * Drives one tile of the level editor's asset palette: the tile scales with a short hover
 * animation, and a press makes its asset the editor's selection and enters editor mode. Swap
 * shrinks the tile, clears it, refills its icon, name and description from the AssetHolder list
 * for the current tab, then grows it back. The tile's slot number is its position in the editor's
 * button list, and the asset it shows is the list entry whose assetOrder equals that slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EditorAssetButton : UiButton
{
    Image myImage;
    Sprite defaultImage;

    public int myIndex;
    float rate = .2f;


    public int realAssetIndex;

    [Header("Hover Variables")]
    public AnimationCurve hoverCurveX;
    public AnimationCurve hoverCurveY;
    float timer;
    float perc;

    [Header("Swap Asset")]
    public AnimationCurve scaleDownCurve;
    public AnimationCurve scaleUpCurve;
    float swapRate = .2f;
    float swapTimer;
    float swapPerc;

    private void Awake()
    {
        Image[] images = GetComponentsInChildren<Image>();
        // Needs at least two Image components in this hierarchy; the second one found is the icon,
        // and its starting sprite is kept as the blank-tile image.
        myImage = images[1];

        defaultImage = myImage.sprite;

        
    }

    // Start is called before the first frame update
    void Start()
    {
        // Starting timer at rate puts perc at 1, so the hover animation rests at its end pose
        // until the first hover.
        timer = rate;

        // The slot number is this button's position in the editor's list; if the button is absent,
        // myIndex keeps its serialized value.
        for (int i = 0; i < LevelEditor.instance.listOfAssetButtons.Count; i++)
        {
            if(LevelEditor.instance.listOfAssetButtons[i] == this)
            {
                myIndex = i;
            }
        }
    }

    public override void OnHoverEnter()
    {
        OnSetColor();
        // Restarts only after the previous hover animation has finished, so hovering again
        // mid-animation does not snap it back.
        if(perc == 1)
        {
            timer = 0;
            perc = 0;
        }
    }

    public override void OnPress()
    {
        LevelEditor.instance.latestAssetButton = this;
        // A blank tile has realAssetIndex -1, and that value is passed on as the selection
        // unchanged.
        LevelEditor.instance.selectedAssetIndex = realAssetIndex;
        MatPreviewManager.instance.OpenPreview();
        LevelEditor.instance.deleteMode = false;
        LevelEditor.instance.groupMode = false;
        LevelEditor.instance.moveMode = false;


        LevelEditor.instance.EnterEditorMode();
    }

    // Update is called once per frame
    void Update()
    {
        
        timer += Time.deltaTime;
        if (timer >= rate)
        {
            timer = rate;
        }
        perc = timer / rate;

        // Writes the scale every frame; while Swap runs, its coroutine resumes after Update, so
        // the coroutine's scale is the one that shows.
        transform.localScale = new Vector2(hoverCurveX.Evaluate(perc), hoverCurveY.Evaluate(perc));
    }

    /// <summary>
    /// Replaces the base colour handling with no action, so hovering only drives the scale.
    /// </summary>
    public override void OnSetColor()
    {
       
    }

    public IEnumerator Swap()
    {
        swapTimer = 0;
        swapPerc = 0;
        
        while (swapPerc < 1)
        {
            swapTimer += Time.deltaTime;
            if (swapTimer >= swapRate)
            {
                swapTimer = swapRate;
            }
            swapPerc = swapTimer / swapRate;

            transform.localScale = new Vector2(scaleDownCurve.Evaluate(swapPerc), scaleDownCurve.Evaluate(swapPerc));

            yield return null;
        }

        //then, swap info
        buttonName = "";
        // The tile is reset first, so it stays blank with realAssetIndex -1 when the current tab
        // has no asset for this slot.
        buttonDesc = "";
        myImage.sprite = defaultImage;
        realAssetIndex = -1;

        // tabIndex 0 to 6 each pick one AssetHolder list; e.g. on tab 2 with five objectObjects,
        // slot 3 is filled and slot 7 stays blank.
        if(LevelEditor.instance.tabIndex == 0 && myIndex < AssetHolder.instance.terrainObjects.Count)
        {
            FindMyObject(AssetHolder.instance.terrainObjects);
        }

        if (LevelEditor.instance.tabIndex == 1 && myIndex < AssetHolder.instance.decorationObjects.Count)
        {
            FindMyObject(AssetHolder.instance.decorationObjects);
        }

        if (LevelEditor.instance.tabIndex == 2 && myIndex < AssetHolder.instance.objectObjects.Count)
        {
            FindMyObject(AssetHolder.instance.objectObjects);
        }

        if (LevelEditor.instance.tabIndex == 3 && myIndex < AssetHolder.instance.triggerObjects.Count)
        {
            FindMyObject(AssetHolder.instance.triggerObjects);
        }

        if (LevelEditor.instance.tabIndex == 4 && myIndex < AssetHolder.instance.vegetationObjects.Count)
        {
            FindMyObject(AssetHolder.instance.vegetationObjects);
        }

        if (LevelEditor.instance.tabIndex == 5 && myIndex < AssetHolder.instance.devObjects.Count)
        {
            FindMyObject(AssetHolder.instance.devObjects);
        }

        if (LevelEditor.instance.tabIndex == 6 && myIndex < AssetHolder.instance.foregroundObjects.Count)
        {
            FindMyObject(AssetHolder.instance.foregroundObjects);
        }

        swapTimer = 0;
        swapPerc = 0;

        while (swapPerc < 1)
        {
            swapTimer += Time.deltaTime;
            if (swapTimer >= swapRate)
            {
                swapTimer = swapRate;
            }
            swapPerc = swapTimer / swapRate;

            transform.localScale = new Vector2(scaleUpCurve.Evaluate(swapPerc), scaleUpCurve.Evaluate(swapPerc));

            yield return null;
        }
    }

    void FindMyObject(List<GameObject> listOfObjects)
    {
        for (int i = 0; i < listOfObjects.Count; i++)
        {
            // Matches on assetOrder rather than list position, and the last match wins; e.g. a
            // list [A order 1, B order 0] gives slot 0 asset B with realAssetIndex 1. Every entry
            // must carry AssetData.
            if(listOfObjects[i].GetComponent<AssetData>().assetOrder == myIndex)
            {
                myImage.sprite = listOfObjects[i].GetComponent<AssetData>().assetSprite;
                buttonName = listOfObjects[i].GetComponent<AssetData>().assetName;
                buttonDesc = listOfObjects[i].GetComponent<AssetData>().assetEditorDescription;
                realAssetIndex = i;
            }
        }
    }
}
