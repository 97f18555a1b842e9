/*
 * Runs the level editor's material-swap preview. When the selected asset carries a MatSwapPreview,
 * its sprite-variant component is found and Z/X step an index through that sprite list. The chosen
 * sprite is shown in the editor's preview image and kept as ghostSprite. OpenPreview depends on
 * CheckPreview, which clears state, finds the prefab through the current tab and the selected
 * button, and caches components through FindExtraComponent. SetSprite then stores the index in a
 * placed object's objValue slot.
 */
using UnityEngine;

public class MatPreviewManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and reached by other scripts as the single manager. If more than one exists,
    /// the last Awake wins.
    /// </summary>
    public static MatPreviewManager instance;

    bool opened;
    public GrassPlacer grass;
    public SignScript sign;
    public ObjectMaterialSwapper swapper;
    public ForegroundScript foreground;
    AssetData ad;
    int objIndex;
    /// <summary>
    /// fakeIndex is the shown position in the variant sprite list. maxIndex is the highest position
    /// it may reach and is recomputed each frame in Update.
    /// </summary>
    public int fakeIndex;
    public int maxIndex;
    public Sprite ghostSprite;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // The preview node is hidden by scaling it to zero, not by deactivating it, and it starts
        // hidden.
        LevelEditor.instance.matSwapNode.localScale = Vector2.zero;
    }

    public void OpenPreview()
    {
        // A failed check also closes the preview, so a preview left from an earlier selection does
        // not stay on screen.
        if (!CheckPreview())
        {
            ClosePreview();
            return;
        }

        LevelEditor.instance.matSwapNode.localScale = Vector2.one;
        opened = true;
    }

    public void ClosePreview()
    {
        LevelEditor.instance.matSwapNode.localScale = Vector2.zero;
        opened = false;
        fakeIndex = 0;
        maxIndex = 0;
        NullStuff();
    }

    void Update()
    {
        // Nothing is stepped or shown while selectedAssetIndex is -1.
        if (LevelEditor.instance.selectedAssetIndex == -1)
            return;

        if (LevelEditor.instance.matSwapImage.sprite != null)
            LevelEditor.instance.matSwapImage.preserveAspect = true;


        // Stepping is blocked while Left Shift is held. The index stays between 0 and maxIndex, so
        // with maxIndex 3 and fakeIndex 3 a press of X does nothing. After a reset, maxIndex is 0
        // until this Update has run once, so a key press on that first frame is ignored.
        if (Input.GetKeyDown(KeyCode.X) && !Input.GetKey(KeyCode.LeftShift) && fakeIndex < maxIndex)
            fakeIndex += 1;
        if (Input.GetKeyDown(KeyCode.Z) && !Input.GetKey(KeyCode.LeftShift) && fakeIndex > 0)
            fakeIndex -= 1;

        // maxIndex is set after indexing, to the shortest list's end, so fakeIndex stays inside every
        // list; with several variant components on one asset, the last block here decides the shown sprite.
        if (grass != null || sign != null || swapper != null || foreground != null)
            maxIndex = int.MaxValue;
        if (grass != null)
        {
            LevelEditor.instance.matSwapImage.sprite = grass.grassSprites[fakeIndex];
            // Example: 4 grass sprites give Min(int.MaxValue, 3) = 3, so fakeIndex can go from 0
            // to 3.
            maxIndex = Mathf.Min(maxIndex, grass.grassSprites.Count - 1);
            ghostSprite = LevelEditor.instance.matSwapImage.sprite;
        }
        if (sign != null)
        {
            LevelEditor.instance.matSwapImage.sprite = sign.signSprites[fakeIndex];
            maxIndex = Mathf.Min(maxIndex, sign.signSprites.Count - 1);
            ghostSprite = LevelEditor.instance.matSwapImage.sprite;
        }
        if (swapper != null)
        {
            LevelEditor.instance.matSwapImage.sprite = swapper.spriteList[fakeIndex];
            maxIndex = Mathf.Min(maxIndex, swapper.spriteList.Count - 1);
            ghostSprite = LevelEditor.instance.matSwapImage.sprite;
        }
        if (foreground != null)
        {
            LevelEditor.instance.matSwapImage.sprite = foreground.mySprites[fakeIndex];
            maxIndex = Mathf.Min(maxIndex, foreground.mySprites.Count - 1);
            ghostSprite = LevelEditor.instance.matSwapImage.sprite;
        }
    }

    /// <summary>
    /// With every component null, Update skips all sprite blocks and maxIndex stays 0.
    /// </summary>
    void NullStuff()
    {
        grass = null;
        sign = null;
        swapper = null;
        foreground = null;
        ad = null;
        ghostSprite = null;
        fakeIndex = 0;
        maxIndex = 0;
    }

    public bool CheckPreview()
    {
        NullStuff();

        if (LevelEditor.instance.latestAssetButton.buttonName == "")
            return false;

        // Only tabs 4, 0, 1 and 6 can preview. Other tabs fall through to false. The button's
        // position i indexes the tab's asset list. The first matching button whose prefab has a
        // MatSwapPreview returns true; a match without one lets the scan go on.
        if (LevelEditor.instance.tabIndex == 4)
        {
            for (int i = 0; i < LevelEditor.instance.listOfAssetButtons.Count; i++)
            {
                if (LevelEditor.instance.listOfAssetButtons[i].myIndex == LevelEditor.instance.selectedAssetIndex)
                {
                    ad = AssetHolder.instance.vegetationObjects[i].GetComponent<AssetData>();
                    if (ad.GetComponent<MatSwapPreview>() != null)
                    {
                        FindExtraComponent();
                        return true;
                    }
                }
            }
        }
        if (LevelEditor.instance.tabIndex == 0)
        {
            for (int i = 0; i < LevelEditor.instance.listOfAssetButtons.Count; i++)
            {
                if (LevelEditor.instance.listOfAssetButtons[i].myIndex == LevelEditor.instance.selectedAssetIndex)
                {
                    ad = AssetHolder.instance.terrainObjects[i].GetComponent<AssetData>();
                    if (ad.GetComponent<MatSwapPreview>() != null)
                    {
                        FindExtraComponent();
                        return true;
                    }
                }
            }
        }
        if (LevelEditor.instance.tabIndex == 1)
        {
            for (int i = 0; i < LevelEditor.instance.listOfAssetButtons.Count; i++)
            {
                if (LevelEditor.instance.listOfAssetButtons[i].myIndex == LevelEditor.instance.selectedAssetIndex)
                {
                    ad = AssetHolder.instance.decorationObjects[i].GetComponent<AssetData>();
                    if (ad.GetComponent<MatSwapPreview>() != null)
                    {
                        FindExtraComponent();
                        return true;
                    }
                }
            }
        }
        if (LevelEditor.instance.tabIndex == 6)
        {
            for (int i = 0; i < LevelEditor.instance.listOfAssetButtons.Count; i++)
            {
                if (LevelEditor.instance.listOfAssetButtons[i].myIndex == LevelEditor.instance.selectedAssetIndex)
                {
                    ad = AssetHolder.instance.foregroundObjects[i].GetComponent<AssetData>();
                    if (ad.GetComponent<MatSwapPreview>() != null)
                    {
                        FindExtraComponent();
                        return true;
                    }
                }
            }
        }

        return false;
    }

    void FindExtraComponent()
    {
        objIndex = ad.GetComponent<MatSwapPreview>().objIndex;

        // Each component is checked on its own, so one asset can fill more than one field.
        if (ad.GetComponent<GrassPlacer>() != null)
            grass = ad.GetComponent<GrassPlacer>();
        if (ad.GetComponent<SignScript>() != null)
            sign = ad.GetComponent<SignScript>();
        if (ad.GetComponent<ObjectMaterialSwapper>() != null)
            swapper = ad.GetComponent<ObjectMaterialSwapper>();
        if (ad.GetComponent<ForegroundScript>() != null)
            foreground = ad.GetComponent<ForegroundScript>();
    }

    /// <summary>
    /// Saves the current fakeIndex into the object's objValue slot; when pasting, the index is
    /// first read back from the object's sprite, and the open preview's index is kept.
    /// </summary>
    public void SetSprite(GameObject go, bool beingPasted)
    {
        if (go.GetComponent<MatSwapPreview>() != null)
        {
            AssetData ad = go.GetComponent<AssetData>();
            int objIndex = ad.GetComponent<MatSwapPreview>().objIndex;
            // The preview's index is saved first because FindFakeIndex overwrites fakeIndex during
            // a paste.
            int previewIndex = fakeIndex;

            if (beingPasted)
                FindFakeIndex(go);

            // The index is written only when the object has at least one variant component.
            if (ad.GetComponent<GrassPlacer>() != null || ad.GetComponent<SignScript>() != null || ad.GetComponent<ObjectMaterialSwapper>() != null || ad.GetComponent<ForegroundScript>() != null)
                ad.objValue[objIndex] = fakeIndex;
            fakeIndex = previewIndex;
        }
    }

    /// <summary>
    /// Sets fakeIndex to the position of the renderer's current sprite in the variant list; if the
    /// sprite isn't in the list, fakeIndex keeps its previous value. The pasted object's components
    /// are held in locals, so the open preview's fields are left alone.
    /// </summary>
    void FindFakeIndex(GameObject go)
    {
        // If a sprite appears twice in a list, the last match wins, and a later component type
        // overwrites an index found by an earlier one.
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        AssetData ad = go.GetComponent<AssetData>();
        if (ad.GetComponent<GrassPlacer>() != null)
        {
            GrassPlacer grass = ad.GetComponent<GrassPlacer>();
            for (int i = 0; i < grass.grassSprites.Count; i++)
            {
                if (sr.sprite == grass.grassSprites[i])
                {
                    fakeIndex = i;
                }
            }
        }
        if (ad.GetComponent<SignScript>() != null)
        {
            SignScript sign = ad.GetComponent<SignScript>();
            for (int i = 0; i < sign.signSprites.Count; i++)
            {
                if (sr.sprite == sign.signSprites[i])
                {
                    fakeIndex = i;
                }
            }
        }
        if (ad.GetComponent<ObjectMaterialSwapper>() != null)
        {
            ObjectMaterialSwapper swapper = ad.GetComponent<ObjectMaterialSwapper>();
            for (int i = 0; i < swapper.spriteList.Count; i++)
            {
                if (sr.sprite == swapper.spriteList[i])
                {
                    fakeIndex = i;
                }
            }
        }
        if (ad.GetComponent<ForegroundScript>() != null)
        {
            ForegroundScript foreground = ad.GetComponent<ForegroundScript>();
            for (int i = 0; i < foreground.mySprites.Count; i++)
            {
                if (sr.sprite == foreground.mySprites[i])
                {
                    fakeIndex = i;
                }
            }
        }
    }
}
