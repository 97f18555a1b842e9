using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level editor's mouse. It hovers and presses the editor buttons under the cursor, and in the
/// world it places the picked palette asset, selects, drags (move mode), groups (group mode) and
/// deletes (delete mode) level objects, each change through an undo command. Its wheel zooms the
/// camera.
/// </summary>
public class MouseInputManager : MonoBehaviour
{
    public static MouseInputManager instance;

    public UiButton currentHoverButton;

    /// <summary>
    /// While true, every object a SpawnObjectCommand creates is collected in
    /// pastedObjectsToBeAddedGroup, so a paste can be selected as one group.
    /// </summary>
    public bool addNewObjectsToGroup;
    public List<GameObject> pastedObjectsToBeAddedGroup = new List<GameObject>();

    /// <summary>
    /// Sorting order given to decoration and vegetation objects placed from the palette.
    /// </summary>
    public int sortingOrderIndex;

    /// <summary>
    /// Step that placed and dragged objects snap to in grid mode.
    /// </summary>
    public float gridSize = 1f;

    private Transform dragObject;
    private Vector3 dragOffset;
    private Vector3 dragStartPos;
    private Vector2 panFrom;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        Vector2 mousePos = MouseWorldPosition();
        Pan(mousePos);

        // A drag runs until the button is released, wherever the cursor goes meanwhile.
        if (dragObject != null)
        {
            Drag(mousePos);
            return;
        }

        HoverButtons();

        // An open popup blocks the keys and the world, and buttons take the click.
        if (LevelEditor.instance.stopScrolling)
        {
            return;
        }

        Zoom();

        // Shift+Z undoes and Shift+X redoes; the palette preview leaves Z and X alone while Shift is held.
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.Z))
            UndoManager.Undo();
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.X))
            UndoManager.Redo();

        if (currentHoverButton != null)
        {
            return;
        }

        // Right click drops the picked palette asset, so the next click selects again.
        if (Input.GetMouseButtonDown(1) || LevelEditor.instance.rightClickDwn)
        {
            DropAsset();
        }

        if (Input.GetMouseButtonDown(0))
        {
            AssetData clicked = ObjectAt(mousePos);
            switch (LevelEditor.instance.editorMode)
            {
                case LevelEditor.EditorModes.none:
                    if (AssetPicked())
                        PlaceAsset();
                    else
                        Select(clicked);
                    break;
                case LevelEditor.EditorModes.move:
                    if (clicked != null)
                        StartDrag(clicked, mousePos);
                    break;
                case LevelEditor.EditorModes.group:
                    if (clicked != null)
                        ToggleGroup(clicked);
                    break;
                case LevelEditor.EditorModes.delete:
                    if (clicked != null)
                        EditorDeleteObject(clicked.gameObject);
                    break;
            }
        }
    }

    /// <summary>
    /// The last found UiButton whose rect holds the cursor (later UI draws on top) becomes
    /// currentHoverButton; the one it replaces gets OnSetColor so it drops its hover colour.
    /// </summary>
    void HoverButtons()
    {
        UiButton hover = null;
        foreach (UiButton button in FindObjectsOfType<UiButton>())
        {
            if (RectTransformUtility.RectangleContainsScreenPoint(button.GetComponent<RectTransform>(), Input.mousePosition))
            {
                hover = button;
            }
        }

        if (hover != currentHoverButton)
        {
            UiButton oldButton = currentHoverButton;
            currentHoverButton = hover;
            if (oldButton != null)
                oldButton.OnSetColor();
            if (hover != null)
                hover.OnHoverEnter();
        }

        if (currentHoverButton != null)
        {
            if (Input.GetMouseButtonDown(0))
                currentHoverButton.OnPress();
            if (Input.GetMouseButtonUp(0) && currentHoverButton != null)
                currentHoverButton.OnRelease();
        }
    }

    /// <summary>
    /// The right stick moves the camera, and dragging with the middle button keeps the grabbed
    /// point under the cursor.
    /// </summary>
    void Pan(Vector2 mousePos)
    {
        Transform cam = LevelEditor.instance.camObject.transform;
        cam.position += new Vector3(LevelEditor.instance.hMove, LevelEditor.instance.vMove) * LevelEditor.instance.camMoveSpeed * Time.deltaTime;
        if (Input.GetMouseButtonDown(2))
            panFrom = mousePos;
        if (Input.GetMouseButton(2))
            cam.position += (Vector3)(panFrom - mousePos);
    }

    /// <summary>
    /// A wheel notch zooms to the next of the editor's zoom levels, up in and down out, one tween at
    /// a time. The next is the one past the camera's size, so a zoom kept from the last visit goes
    /// on from there.
    /// </summary>
    void Zoom()
    {
        float wheel = Input.mouseScrollDelta.y;
        if (wheel == 0f || LevelEditor.instance.zoomBusy)
            return;
        float size = LevelEditor.instance.myCam.orthographicSize;
        List<float> levels = LevelEditor.instance.zoomLevels;
        int index = wheel > 0f ? levels.FindLastIndex(z => z < size) : levels.FindIndex(z => z > size);
        if (index == -1)
            return;
        LevelEditor.instance.zoomIndex = index;
        StartCoroutine(EditorExtras.instance.ZoomCamera());
    }

    Vector2 MouseWorldPosition()
    {
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    Vector2 Snap(Vector2 pos)
    {
        return new Vector2(Mathf.Round(pos.x / gridSize) * gridSize, Mathf.Round(pos.y / gridSize) * gridSize);
    }

    /// <summary>
    /// The level object under the point; locked layers have their colliders off and are skipped.
    /// </summary>
    AssetData ObjectAt(Vector2 pos)
    {
        Collider2D col = Physics2D.OverlapPoint(pos);
        if (col == null)
            return null;
        AssetData ad = col.GetComponentInParent<AssetData>();
        if (ad == null || !JasonManager.instance.listOfBoxes.Contains(ad.gameObject))
            return null;
        return ad;
    }

    /// <summary>
    /// The same test MatPreviewManager uses: a palette button with an asset on it was pressed.
    /// </summary>
    bool AssetPicked()
    {
        return LevelEditor.instance.latestAssetButton != null && LevelEditor.instance.latestAssetButton.buttonName != "";
    }

    void DropAsset()
    {
        LevelEditor.instance.selectedAssetIndex = -1;
        LevelEditor.instance.latestAssetButton = null;
        MatPreviewManager.instance.ClosePreview();
    }

    List<GameObject> TabObjects(int tab)
    {
        switch (tab)
        {
            case 0: return AssetHolder.instance.terrainObjects;
            case 1: return AssetHolder.instance.decorationObjects;
            case 2: return AssetHolder.instance.objectObjects;
            case 3: return AssetHolder.instance.triggerObjects;
            case 4: return AssetHolder.instance.vegetationObjects;
            case 5: return AssetHolder.instance.devObjects;
            default: return AssetHolder.instance.foregroundObjects;
        }
    }

    void PlaceAsset()
    {
        GameObject asset = TabObjects(LevelEditor.instance.tabIndex)[LevelEditor.instance.selectedAssetIndex];
        // Decoration and vegetation take the order picked in the sorting panel those tabs show.
        bool setSortingOrder = LevelEditor.instance.tabIndex == 1 || LevelEditor.instance.tabIndex == 4;
        UndoManager.AddAndRunCommand(CreateSpawnObjectCommand(asset, setSortingOrder, false, LevelEditor.instance.gridMode));
        SoundEffectManager.instance.PlaySound(LevelEditor.instance.sfPlaceObject);
    }

    /// <summary>
    /// A pasted object is spawned where its buffer copy is, with the copy's tab, asset and look;
    /// a palette asset is spawned at the cursor with the current tab and picked variant.
    /// </summary>
    public SpawnObjectCommand CreateSpawnObjectCommand(GameObject pf, bool setSortingOrder, bool beingPasted, bool snapToGrid)
    {
        Vector2 pos = MouseWorldPosition();
        int tab = LevelEditor.instance.tabIndex;
        int asset = LevelEditor.instance.selectedAssetIndex;
        if (beingPasted)
        {
            pos = pf.transform.position;
            tab = pf.GetComponent<AssetData>().tabIndex;
            asset = pf.GetComponent<AssetData>().assetIndex;
        }
        if (snapToGrid)
        {
            pos = Snap(pos);
        }

        return new SpawnObjectCommand(pf, setSortingOrder, tab, asset, sortingOrderIndex, pos, pf.transform.rotation, pf.transform.localScale,
            (p, sort, t, a, order, spawnPos, rot, scale) => SpawnObject(p, sort, t, a, order, spawnPos, rot, scale, beingPasted));
    }

    GameObject SpawnObject(GameObject pf, bool setSortingOrder, int tabIndex, int assetIndex, int sortingOrder, Vector2 spawnPos, Quaternion rotation, Vector3 scale, bool beingPasted)
    {
        GameObject go = Instantiate(pf, spawnPos, rotation);
        go.transform.localScale = scale;
        AssetData ad = go.GetComponent<AssetData>();
        ad.tabIndex = tabIndex;
        ad.assetIndex = assetIndex;
        // As the level loaders do: 0 keeps the prefab's own sorting order.
        if (setSortingOrder)
        {
            ad.sortingIndex = sortingOrder;
            if (sortingOrder != 0 && go.GetComponent<SpriteRenderer>() != null)
                go.GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;
        }
        // A paste keeps the values its buffer copy cloned; reading the variant back from the root's
        // sprite would lose one shown on a child, as the grass's is.
        if (!beingPasted)
            MatPreviewManager.instance.SetSprite(go, false);
        return go;
    }

    /// <summary>
    /// Selects one object (or none) and shows its properties window when it has one.
    /// </summary>
    void Select(AssetData clicked)
    {
        EmptyGroudNode();
        LevelEditor.instance.selectedAssetData = clicked;
        if (clicked != null && clicked.useObjectProperties)
        {
            EditorExtras.instance.PropertiesAdjustment(-1, 0, false);
        }
        else if (LevelEditor.instance.propWindowIsOnScreen)
        {
            StartCoroutine(EditorExtras.instance.PropertyObjectWindowCurve(LevelEditor.instance.scaleDownCurve, false));
        }
    }

    /// <summary>
    /// Pressing a group member drags the whole group; any other object is selected and dragged
    /// alone.
    /// </summary>
    void StartDrag(AssetData clicked, Vector2 mousePos)
    {
        if (clicked.transform.parent == LevelEditor.instance.groupParentNode.transform)
        {
            dragObject = LevelEditor.instance.groupParentNode.transform;
        }
        else
        {
            EmptyGroudNode();
            LevelEditor.instance.selectedAssetData = clicked;
            dragObject = clicked.transform;
        }
        dragStartPos = dragObject.position;
        dragOffset = dragStartPos - (Vector3)mousePos;
    }

    void Drag(Vector2 mousePos)
    {
        Vector2 pos = (Vector3)mousePos + dragOffset;
        if (LevelEditor.instance.gridMode)
        {
            pos = Snap(pos);
        }
        dragObject.position = new Vector3(pos.x, pos.y, dragStartPos.z);

        if (!Input.GetMouseButton(0))
        {
            // One undo step for the whole drag, and none for a click that did not move. A group's
            // members move each on their own, so the step holds after the group is dissolved.
            Vector3 moved = dragObject.position - dragStartPos;
            if (moved != Vector3.zero)
            {
                List<Command> moves = new List<Command>();
                foreach (Transform t in dragObject == LevelEditor.instance.groupParentNode.transform ? (IEnumerable)dragObject : new[] { dragObject })
                    moves.Add(new MoveCommand(t.gameObject, t.position, t.position - moved));
                UndoManager.AddAndRunCommand(new GroupCommand(moves.ToArray()));
            }
            dragObject = null;
        }
    }

    void ToggleGroup(AssetData clicked)
    {
        if (clicked.transform.parent == LevelEditor.instance.groupParentNode.transform)
        {
            clicked.GetComponent<SpriteRenderer>().color = Color.white;
            clicked.transform.SetParent(null);
            EditorExtras.instance.GroupAdjustment(4, 0f);
        }
        else
        {
            AddSelectionToGroup(new List<GameObject> { clicked.gameObject });
        }
    }

    /// <summary>
    /// Parents the objects under the group node, tinted, and opens the group window. The last one
    /// becomes selectedAssetData, which the group code reads.
    /// </summary>
    public void AddSelectionToGroup(List<GameObject> objects)
    {
        if (objects.Count == 0)
            return;

        Transform node = LevelEditor.instance.groupParentNode.transform;
        for (int i = 0; i < objects.Count; i++)
        {
            // An empty group is pivoted on its first object, so group rotation and scale turn
            // around it.
            if (node.childCount == 0)
                node.position = objects[i].transform.position;
            objects[i].transform.SetParent(node);
            objects[i].GetComponent<SpriteRenderer>().color = LevelEditor.instance.groupColor;
            LevelEditor.instance.selectedAssetData = objects[i].GetComponent<AssetData>();
        }

        if (!LevelEditor.instance.groupWindowOpen)
        {
            StartCoroutine(EditorExtras.instance.GroupWindowCurve(LevelEditor.instance.scaleUpCurve));
        }
        // A zero turn only refreshes the group window's texts.
        EditorExtras.instance.GroupAdjustment(4, 0f);
    }

    /// <summary>
    /// Dissolves the group: members go back to the scene root untinted, the node is reset and the
    /// group window closes.
    /// </summary>
    public void EmptyGroudNode()
    {
        Transform node = LevelEditor.instance.groupParentNode.transform;
        while (node.childCount > 0)
        {
            Transform child = node.GetChild(0);
            child.GetComponent<SpriteRenderer>().color = Color.white;
            child.SetParent(null);
        }
        node.position = Vector2.zero;
        node.localScale = Vector3.one;
        node.rotation = Quaternion.identity;

        if (LevelEditor.instance.groupWindowOpen)
        {
            StartCoroutine(EditorExtras.instance.GroupWindowCurve(LevelEditor.instance.scaleDownCurve));
        }
    }

    /// <summary>
    /// Gives the selected object the variant picked in the palette preview, then drops the picked
    /// asset.
    /// </summary>
    public void MirrorGhostToSelectedAndRemove()
    {
        if (LevelEditor.instance.selectedAssetData != null)
        {
            MatPreviewManager.instance.SetSprite(LevelEditor.instance.selectedAssetData.gameObject, false);
        }
        DropAsset();
    }

    public void EditorDeleteObject(GameObject go)
    {
        go.GetComponent<AssetData>().DeleteInEditor();
        UndoManager.AddAndRunCommand(new DestroyObjectCommand(go));
        LevelEditor.instance.selectedAssetData = null;
        if (LevelEditor.instance.propWindowIsOnScreen)
        {
            StartCoroutine(EditorExtras.instance.PropertyObjectWindowCurve(LevelEditor.instance.scaleDownCurve, false));
        }
    }
}
