// The scene "LevelEditor": the editor's managers and camera, and on its canvas the toolbar, the file menu, the palette
// tabs and slots, the object, group and level property windows, the popups and the level list. The canvas's origin is
// the screen's centre pixel (960, 540); the camera starts at 20 screen pixels a world unit.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Type = EditorUiButton.UiButtonTypes;
using Prop = PropertyUiButton.PropertyTypes;

/// <summary>
/// Builds the editor scene through Build; every helper below places objects at fixed canvas offsets
/// and hands them to the LevelEditor fields that need them.
/// </summary>
public static class LevelEditorScene
{
    /// <summary>
    /// Slots is the palette's slot count, laid out as Slots / SlotsAColumn = 2 columns of 10. Rows
    /// is the object window's property row count and indexes its five-entry props array, so it must
    /// not exceed 5.
    /// </summary>
    const int Slots = 20, SlotsAColumn = 10, Rows = 5;

    /// <summary>
    /// In the same order as the seven lists PaletteOrder walks. Each tab button's buttonValue is
    /// its index here, Terrain 0 to Foreground 6.
    /// </summary>
    static readonly string[] tabNames = { "Terrain", "Decoration", "Objects", "Triggers", "Vegetation", "Dev", "Foreground" };

    public static void Build()
    {
        Camera cam = Make.Camera();
        // The orthographic size is half the view's height in world units: 540 pixels above the
        // centre over 27 units gives 20 pixels a unit. 27 is also the middle of the seven zoom
        // levels.
        cam.orthographicSize = 27f;
        Transform canvas = Make.Object<Canvas>("Canvas").transform;
        Make.Object<JasonManager>("JasonManager");
        Make.Object<EditorExtras>("EditorExtras");
        Make.Object<MouseInputManager>("MouseInputManager");
        Make.Object<MatPreviewManager>("MatPreviewManager");
        // Reads the lists through AssetHolder.instance. LogoScene's managers create that
        // AssetHolder and fill it with Catalogue.Fill, so that scene has to be built before this
        // one.
        PaletteOrder(AssetHolder.instance);

        LevelEditor editor = Make.Object<LevelEditor>("LevelEditor");
        editor.camObject = cam.gameObject;
        editor.dataScript = ScriptableObject.CreateInstance<DataScript>();
        editor.scaleUpCurve = Make.Curve(0f, 1f);
        editor.scaleDownCurve = Make.Curve(1f, 0f);
        // The wheel's zoom levels, 5 apart around the camera's start.
        editor.zoomLevels.AddRange(new[] { 12f, 17f, 22f, 27f, 32f, 37f, 42f });
        editor.zoomCurve = Make.Curve(0f, 1f);
        editor.hoverColor = Color.white;
        editor.nonHoverColor = Color.gray;
        editor.toggleColor = new Color(1f, 1f, 1f, 0.4f);
        editor.groupColor = new Color(0.5f, 1f, 0.5f);
        editor.moveColor = new Color(0.5f, 0.7f, 1f);
        editor.deleteColor = new Color(1f, 0.5f, 0.5f);
        // The group parent node is an AssetData object with a SpriteRenderer of its own.
        editor.groupParentNode = Make.Object<AssetData>("GroupNode");
        editor.groupParentNode.gameObject.AddComponent<SpriteRenderer>();

        Toolbar(editor, canvas);
        FileMenu(editor, canvas);
        Palette(editor, canvas);
        // The level name sits centred near the top at y 450; the asset name and description sit at
        // x 500, 30 apart.
        editor.currentLevelNameText = Make.Text("LevelName", canvas, "", 0f, 450f);
        editor.assetNameText = Make.Text("AssetName", canvas, "", 500f, 450f);
        editor.assetDescText = Make.Text("AssetDescription", canvas, "", 500f, 420f);
        editor.modeFrameObj = Make.Object<Image>("ModeFrame", canvas).gameObject;
        // The mode node at y 400 holds the header at x -150 and the text at x 100, relative to the
        // node.
        editor.modeTextNode = Make.Object("Mode", canvas, 0f, 400f).transform;
        editor.modeHeaderText = Make.Text("ModeHeader", editor.modeTextNode, "", -150f, 0f);
        editor.modeText = Make.Text("ModeText", editor.modeTextNode, "", 100f, 0f);
        // Headers and strings pair by index: modeHeaders[1] "Move" goes with modeStrings[1], the
        // dragging hint.
        editor.modeHeaders = new[] { "Group", "Move", "Delete" };
        editor.modeStrings = new[] { "Click objects to add or take them out", "Drag objects; Q E turn, W A S D size", "Click objects to delete them" };

        ObjectWindow(editor, canvas);
        GroupWindow(editor, canvas);
        LevelWindow(editor, canvas);
        Popups(editor, canvas);
        LoadWindow(editor, canvas);
        Tutorial(editor, canvas);
        Make.Placeholders(editor);
    }

    // A prefab's palette slot is its place in its tab's list.
    static void PaletteOrder(AssetHolder holder)
    {
        // Each prefab must carry an AssetData, or GetComponent returns null and the assignment
        // throws. Numbering restarts at 0 in every list, so the third prefab in decorationObjects
        // gets assetOrder 2.
        foreach (var list in new[] { holder.terrainObjects, holder.decorationObjects, holder.objectObjects, holder.triggerObjects,
            holder.vegetationObjects, holder.devObjects, holder.foregroundObjects })
            for (int i = 0; i < list.Count; i++) list[i].GetComponent<AssetData>().assetOrder = i;
    }

    // A button of the given size with its label; its Image gives it the RectTransform the mouse is tested against.
    static T Button<T>(string name, Transform parent, float x, float y, string label, float width = 90f, float height = 40f) where T : UiButton
    {
        Image image = Make.Object<Image>(name, parent, x, y);
        image.rectTransform.sizeDelta = new Vector2(width, height);
        // An empty label adds no text child, as for slots and toggles, but buttonName is still set
        // to it.
        if (label != "") Make.Text(name + "Text", image.transform, label);
        T button = image.gameObject.AddComponent<T>();
        button.buttonName = label;
        return button;
    }

    static EditorUiButton Tool(Type type, Transform parent, float x, float y, string label, string name = null)
    {
        // The object is named after the button type unless a name is given; Toolbar's Find calls
        // rely on names such as "toggleGrid".
        EditorUiButton button = Button<EditorUiButton>(name ?? type.ToString(), parent, x, y, label);
        button.uiButtonType = type;
        // Both hover axes share one curve, going from 1.1 to 1.
        button.hoverCurveX = button.hoverCurveY = Make.Curve(1.1f, 1f);
        button.openCurve = Make.Curve(0f, 1f);
        button.closeCurve = Make.Curve(1f, 0f);
        return button;
    }

    static PropertyUiButton Property(Prop type, float value, Transform parent, float x, float y)
    {
        // The sign of value picks the name suffix and the label, so Prop.xScale with -0.5 becomes
        // "xScale-" labelled "-". A value of 0 counts as "+". Each of these buttons is 40 by 30.
        PropertyUiButton button = Button<PropertyUiButton>(type + (value < 0f ? "-" : "+"), parent, x, y, value < 0f ? "-" : "+", 40f, 30f);
        button.propertyType = type;
        button.myValue = value;
        return button;
    }

    // One row of buttons along the top; the layer toggles' labels are the lock texts EditorExtras writes.
    static void Toolbar(LevelEditor editor, Transform canvas)
    {
        // The bar sits at y 500, 40 below the top edge, and its buttons are placed relative to it.
        Transform bar = Make.Object("Toolbar", canvas, 0f, 500f).transform;
        Type[] types = { Type.file, Type.testLevel, Type.testLevelCustomSpawn, Type.undo, Type.redo, Type.moveMode, Type.groupMode,
            Type.destroySelection, Type.copySelection, Type.toggleCollision, Type.lvlProp, Type.toggleGrid, Type.toggleTerrainLayer,
            Type.toggleDecorationLayer, Type.toggleVegetationLayer, Type.toggleForeground, Type.toggleTrigger, Type.tutorialCross,
            Type.openLeaveEditorWindow };
        string[] labels = { "File", "Test", "Test here", "Undo", "Redo", "Move", "Group", "Delete", "Copy", "Collision", "Level", "Grid",
            "Lock Terrain", "Lock Decoration", "Lock Vegetation", "Foreground", "Triggers", "Help", "Leave" };
        // types and labels pair by index and must stay the same length (19 each); the label at i
        // is shown on the button of type i.
        for (int i = 0; i < types.Length; i++)
        {
            // x runs -900 + 100 i, so File sits at -900 and Leave (i 18) at 900, with 10 between
            // the 90-wide buttons. The tutorialCross button here is named "Help", which keeps its
            // name apart from the tutorial's own cross.
            EditorUiButton button = Tool(types[i], bar, -900f + 100f * i, 0f, labels[i], types[i] == Type.tutorialCross ? "Help" : null);
            // Every toggle type except toggleCollision gets an Eye child 25 below its centre:
            // grid, the three layers, foreground and triggers, six in all.
            if (types[i].ToString().StartsWith("toggle") && types[i] != Type.toggleCollision) button.eyeObject = Make.Object("Eye", button.transform, 0f, -25f);
        }
        // Find works because Tool named each button after its type, and the TextMeshProUGUI found
        // is the label Button made as that button's child.
        editor.gridText = bar.Find("toggleGrid").GetComponentInChildren<TextMeshProUGUI>();
        editor.terrainLockText = bar.Find("toggleTerrainLayer").GetComponentInChildren<TextMeshProUGUI>();
        editor.decorLockText = bar.Find("toggleDecorationLayer").GetComponentInChildren<TextMeshProUGUI>();
        editor.vegetationLockText = bar.Find("toggleVegetationLayer").GetComponentInChildren<TextMeshProUGUI>();
    }

    // The file tabs drop down under File; they start hidden.
    static void FileMenu(LevelEditor editor, Transform canvas)
    {
        Type[] types = { Type.fileTabSave, Type.fileTabLoad, Type.fileTabNew, Type.renameLevel, Type.deleteLevelPopup };
        string[] labels = { "Save", "Load", "New", "Rename", "Delete" };
        // The tabs stack down from y 440, 60 under the File button at (-900, 500), then 50 apart:
        // Save 440, Load 390, New 340, Rename 290, Delete 240.
        for (int i = 0; i < types.Length; i++) editor.fileTabs.Add(Tool(types[i], canvas, -900f, 440f - 50f * i, labels[i]));
    }

    // The tabs down the left side, the slots beside them in two columns (enough for the longest list), the variant
    // preview under the slots, and the sorting order choice the decoration and vegetation tabs show.
    static void Palette(LevelEditor editor, Transform canvas)
    {
        for (int i = 0; i < tabNames.Length; i++)
        {
            // The tabs run down from y 150 in steps of 50, Terrain at 150 to Foreground at -150,
            // each named "Tab" plus its name.
            EditorUiButton tab = Tool(Type.tab, canvas, -900f, 150f - 50f * i, tabNames[i], "Tab" + tabNames[i]);
            tab.buttonValue = i;
            editor.tabs.Add(tab);
        }
        for (int i = 0; i < Slots; i++)
        {
            // Integer division picks the column and the remainder the row. Slot 13 is in column 1
            // at x -680 and row 3 at y 220. Slots get no label.
            EditorAssetButton slot = Button<EditorAssetButton>("Slot" + i, canvas, -790f + 110f * (i / SlotsAColumn), 400f - 60f * (i % SlotsAColumn), "", 100f, 50f);
            Make.Object<Image>("Icon", slot.transform);
            slot.hoverCurveX = slot.hoverCurveY = Make.Curve(1.1f, 1f);
            slot.scaleDownCurve = Make.Curve(1f, 0f);
            slot.scaleUpCurve = Make.Curve(0f, 1f);
            editor.listOfAssetButtons.Add(slot);
        }
        editor.matSwapNode = Make.Object("VariantPreview", canvas, -790f, -250f).transform;
        editor.matSwapImage = Make.Object<Image>("VariantImage", editor.matSwapNode);

        editor.sortingNode = Make.Object("Sorting", canvas, -570f, 0f);
        // Zero scale hides the sorting node; its text at y 450 starts at "0".
        editor.sortingNode.transform.localScale = Vector3.zero;
        editor.currentSortingOrderText = Make.Text("SortingOrder", editor.sortingNode.transform, "0", 0f, 450f);
        // Three quick choices, 0, 5 and 10, named Order0, Order5 and Order10 and placed at y 400,
        // 350 and 300.
        for (int i = 0; i < 3; i++)
        {
            PropertyUiButton order = Button<PropertyUiButton>("Order" + i * 5, editor.sortingNode.transform, 0f, 400f - 50f * i, (i * 5).ToString(), 60f, 40f);
            order.propertyType = Prop.sortingOrderQuick;
            order.myValue = i * 5;
        }
    }

    // Rows of object properties (label, value with - and +, or a toggle), then the selected object's scale, place,
    // turn, id, value and sorting order, delete, apply the picked variant and collision. It rests below the screen
    // and slides up for an object with properties.
    static void ObjectWindow(LevelEditor editor, Transform canvas)
    {
        // The window's origin is at (70, -460), so its first row at -100 lands at canvas y -560,
        // under the bottom edge at -540.
        ObjectProperties window = Make.Object<ObjectProperties>("ObjectProperties", canvas, 70f, -460f);
        editor.objectPropWindowNode = window.gameObject;
        Transform t = window.transform;
        Prop[] props = { Prop.objPropOne, Prop.objPropTwo, Prop.objPropThree, Prop.objPropFour, Prop.objPropFive };
        // Row r sits at y -100 - 40 r, from -100 to -260, and props[r] ties that row's buttons to
        // one of the five object properties.
        for (int r = 0; r < Rows; r++)
        {
            float y = -100f - 40f * r;
            GameObject row = Make.Object("Row" + r, t, 0f, y);
            // Values holds the number with its - and + buttons, and Toggle holds the on/off
            // button; they are separate children of the row.
            GameObject values = Make.Object("Values", row.transform), toggle = Make.Object("Toggle", row.transform);
            ObjectRow objRow = new ObjectRow
            {
                propText = Make.Text("Property" + r, row.transform, "", -450f, 0f),
                valueText = Make.Text("Value" + r, values.transform, "", -300f, 0f),
                negButton = Property(props[r], -1f, values.transform, -360f, 0f),
                posButton = Property(props[r], 1f, values.transform, -240f, 0f),
            };
            // The toggle sits at x -300, the same place as the value text inside Values.
            PropertyUiButton onOff = Button<PropertyUiButton>(props[r] + "Toggle", toggle.transform, -300f, 0f, "", 40f, 30f);
            onOff.propertyType = props[r];
            onOff.boolButton = true;
            // Two sprites: index 0 is named Off and index 1 On.
            onOff.onOffSprite = new[] { new Sprite { name = "Off" }, new Sprite { name = "On" } };
            // Each of the four lists gains one entry a row, so index r in all of them refers to
            // the same row.
            window.objRows.Add(objRow);
            window.rowNodes.Add(row);
            window.valueRows.Add(values);
            window.boolRows.Add(toggle);
        }

        (Prop type, string label, float step)[] own = { (Prop.xScale, "Width", 0.5f), (Prop.yScale, "Height", 0.5f), (Prop.xPosition, "X", 1f),
            (Prop.yPosition, "Y", 1f), (Prop.rotation, "Turn", 15f), (Prop.id, "Id", 1f), (Prop.value, "Value", 1f), (Prop.sortingOrder, "Order", 1f) };
        for (int i = 0; i < own.Length; i++)
        {
            // The first four (Width, Height, X, Y) share column x 0 and the rest column x 250,
            // with i % 4 choosing the row. Value (i 6) lands at (250, -180), with its buttons at
            // 330 and 380.
            float x = i < 4 ? 0f : 250f, y = -100f - 40f * (i % 4);
            Make.Text(own[i].label + "Label", t, own[i].label, x, y);
            // The - button steps by minus the step and the + button by the step, so Turn changes
            // by 15 a press and Width by 0.5.
            Property(own[i].type, -own[i].step, t, x + 80f, y);
            Property(own[i].type, own[i].step, t, x + 130f, y);
        }
        // Only the property type is set on these three; their value stays unset.
        Button<PropertyUiButton>("DeleteObject", t, 550f, -100f, "Delete").propertyType = Prop.deleteObject;
        Button<PropertyUiButton>("ApplyVariant", t, 550f, -140f, "Variant").propertyType = Prop.editObject;
        Button<PropertyUiButton>("ObjectCollision", t, 550f, -180f, "Collision").propertyType = Prop.toggleCollision;
    }

    // The selected group's count, size, place and turn with their - and + buttons; hidden until a group is made.
    static void GroupWindow(LevelEditor editor, Transform canvas)
    {
        // Placed at (650, 250) and scaled to zero.
        editor.groupUiNode = Make.Object("GroupWindow", canvas, 650f, 250f);
        Transform t = editor.groupUiNode.transform;
        t.localScale = Vector3.zero;
        editor.groupObjectText = Make.Text("GroupObjects", t, "", 0f, 100f);
        (Prop type, string label, float step)[] rows = { (Prop.groupScaleX, "Width", 0.5f), (Prop.groupScaleY, "Height", 0.5f),
            (Prop.groupPositionX, "X", 1f), (Prop.groupPositionY, "Y", 1f), (Prop.groupRotation, "Turn", 15f) };
        TextMeshProUGUI[] values = new TextMeshProUGUI[rows.Length];
        // Rows sit at y 60, 20, -20, -60 and -100, with the label at x -150, the value at -50 and
        // the buttons at 50 and 110.
        for (int r = 0; r < rows.Length; r++)
        {
            float y = 60f - 40f * r;
            Make.Text("Group" + rows[r].label + "Label", t, rows[r].label, -150f, y);
            values[r] = Make.Text("Group" + rows[r].label, t, "", -50f, y);
            Property(rows[r].type, -rows[r].step, t, 50f, y);
            Property(rows[r].type, rows[r].step, t, 110f, y);
        }
        // The value texts are handed out by index, so values[0] is the Width row; reordering the
        // rows means reordering these assignments.
        editor.groupScaleXText = values[0];
        editor.groupScaleYText = values[1];
        editor.groupPosXText = values[2];
        editor.groupPosYText = values[3];
        editor.groupRotationText = values[4];
    }

    // Music, mood (with its background), game mode and each background layer's parallax; hidden until Level is pressed.
    static void LevelWindow(LevelEditor editor, Transform canvas)
    {
        editor.lvlPropNode = Make.Object("LevelWindow", canvas, 0f, 150f);
        Transform t = editor.lvlPropNode.transform;
        t.localScale = Vector3.zero;
        // Eight music names, "Song 1" to "Song 8", as many as the level songs LogoScene gives
        // MusicManager.
        for (int i = 0; i < 8; i++) editor.musicStrings.Add("Song " + (i + 1));
        editor.gameModeStrings.AddRange(new[] { "Normal", "Mode 1", "King of the Hill" });
        editor.bgSprites = new Sprite[5];
        for (int i = 0; i < 5; i++) editor.bgSprites[i] = new Sprite { name = "Background " + i };

        (Prop type, string label)[] rows = { (Prop.lvlPropMusic, "Music"), (Prop.lvlPropMood, "Mood"), (Prop.lvlGameMode, "Game mode") };
        TextMeshProUGUI[] values = new TextMeshProUGUI[rows.Length];
        // The Music, Mood and Game mode rows sit at y 100, 60 and 20, and their value texts are
        // handed out by index as in the group window.
        for (int r = 0; r < rows.Length; r++)
        {
            float y = 100f - 40f * r;
            Make.Text(rows[r].label + "Label", t, rows[r].label, -250f, y);
            values[r] = Make.Text(rows[r].label, t, "", -120f, y);
            Property(rows[r].type, -1f, t, -30f, y);
            Property(rows[r].type, 1f, t, 30f, y);
        }
        editor.lvlMusicText = values[0];
        editor.lvlMoodText = values[1];
        editor.lvlGameModeText = values[2];
        // The mood preview image sits at (150, 60), beside the mood row.
        editor.bgPreview = Make.Object<Image>("MoodPreview", t, 150f, 60f);

        // One row per parallax layer, from y -20 in steps of 40. Each layer starts at (0.5, 0.5)
        // in parallaxLayers, and the X and Y texts are added in the same order, so index i names
        // the same layer in all three lists.
        for (int i = 0; i < TestScene.ParallaxLayers; i++)
        {
            float y = -20f - 40f * i;
            editor.parallaxLayers.Add(new Vector2(0.5f, 0.5f));
            Make.Text("Layer" + (i + 1) + "Label", t, "Layer " + (i + 1), -250f, y);
            editor.xParaLayers.Add(Make.Text("Layer" + (i + 1) + "X", t, "", -120f, y));
            editor.yParaLayers.Add(Make.Text("Layer" + (i + 1) + "Y", t, "", 100f, y));
            // The X buttons sit at -30 and 30 beside the X text at -120, and the Y buttons at 170
            // and 230 beside the Y text at 100. parallaxButtonIndex tells each button which layer
            // it steps by 0.1.
            foreach ((Prop type, float x) in new[] { (Prop.xLvlPropParallax, -30f), (Prop.yLvlPropParallax, 170f) })
            {
                Property(type, -0.1f, t, x, y).parallaxButtonIndex = i;
                Property(type, 0.1f, t, x + 60f, y).parallaxButtonIndex = i;
            }
        }
    }

    // The save popup (name field and the refusal text), the leave popup and the delete popup, each hidden.
    static void Popups(LevelEditor editor, Transform canvas)
    {
        editor.savePopupNode = Popup("SavePopup", canvas, "Level name", Type.savePopupOk, "OK", Type.savePopupCancel, "Cancel");
        // The name field sits 20 above the popup's centre and the error text 20 below it, the text
        // hidden by zero scale.
        TMP_InputField field = Make.Object<TMP_InputField>("SaveName", editor.savePopupNode.transform, 0f, 20f);
        editor.savePopupInputNameText = Make.Text("SaveNameText", field.transform, "");
        // The field shows its input through the text made as its child.
        field.textComponent = editor.savePopupInputNameText;
        editor.savePopupErrorText = Make.Text("SaveError", editor.savePopupNode.transform, "That name can't be used", 0f, -20f);
        editor.savePopupErrorText.transform.localScale = Vector3.zero;
        editor.leavePopupNode = Popup("LeavePopup", canvas, "Leave the editor?", Type.leaveEditor, "Leave", Type.closeLeaveEditorWindow, "Stay");
        editor.deleteLevelPopupNode = Popup("DeletePopup", canvas, "Delete this level?", Type.fileTabDelete, "Delete", Type.closeDeleteLevelPopup, "Keep");
    }

    static GameObject Popup(string name, Transform canvas, string title, Type yes, string yesLabel, Type no, string noLabel)
    {
        // The title sits at y 60 and the answer buttons at y -70, yes at x -60 and no at 60. Zero
        // scale is set after the children are made.
        GameObject popup = Make.Object(name, canvas);
        Make.Text(name + "Title", popup.transform, title, 0f, 60f);
        Tool(yes, popup.transform, -60f, -70f, yesLabel);
        Tool(no, popup.transform, 60f, -70f, noLabel);
        popup.transform.localScale = Vector3.zero;
        return popup;
    }

    // The saved levels, one box each (from the level box prefab), in columns; hidden until Load is pressed.
    static void LoadWindow(LevelEditor editor, Transform canvas)
    {
        // The window is scaled to zero; its title and Close button sit at y 270.
        editor.loadLevelNode = Make.Object("LoadWindow", canvas).transform;
        editor.loadLevelNode.localScale = Vector3.zero;
        Make.Text("LoadTitle", editor.loadLevelNode, "Levels", 0f, 270f);
        Tool(Type.closeLoadLevel, editor.loadLevelNode, 450f, 270f, "Close");
        editor.levelContentNode = Make.Object("Levels", editor.loadLevelNode).transform;

        // The box is built once and kept in levelBoxPrefab. It gets its 150 by 30 Image, an empty
        // Name text and its button directly rather than through Button, so its buttonName is never
        // set.
        GameObject box = Engine.Prefab("LevelBox");
        Image image = box.AddComponent<Image>();
        image.rectTransform.sizeDelta = new Vector2(150f, 30f);
        Make.Text("Name", box.transform, "");
        EditorUiButton button = box.AddComponent<EditorUiButton>();
        button.uiButtonType = Type.fileLoadedLevelBox;
        button.hoverCurveX = button.hoverCurveY = Make.Curve(1.1f, 1f);
        button.openCurve = Make.Curve(0f, 1f);
        editor.levelBoxPrefab = box;
    }

    // The tutorial slides down from above the screen at the first visit; its cross and Help put it away or back.
    static void Tutorial(LevelEditor editor, Transform canvas)
    {
        // TutorialPlace sits at y 350 and the tutorial 211.8 above it, at canvas y 561.8, past the
        // top edge at 540.
        editor.tutorialNode = Make.Object("Tutorial", Make.Object("TutorialPlace", canvas, 0f, 350f).transform, 0f, 211.8f).transform;
        Make.Text("TutorialText", editor.tutorialNode, "Pick a tab and an asset, click to place; right click to select", 0f, 0f);
        // The cross sits 300 to the right of the text.
        Tool(Type.tutorialCross, editor.tutorialNode, 300f, 0f, "X");
    }

    // The level's objects as the editor keeps them (JasonManager's list): tab and asset, place, turn, size, the group
    // they are in, property values, and whether selected, tinted or without collision.
    public static void PrintObjects()
    {
        // Without a JasonManager instance, prints one line and returns.
        if (JasonManager.instance == null)
        {
            Console.WriteLine("  no level editor");
            return;
        }
        Console.WriteLine("  " + JasonManager.instance.listOfBoxes.Count + " objects");
        // Also reads LevelEditor.instance's selection; Build creates both managers.
        foreach (GameObject go in JasonManager.instance.listOfBoxes)
        {
            AssetData data = go.GetComponent<AssetData>();
            Transform t = go.transform;
            Color color = go.GetComponent<SpriteRenderer>().color;
            Collider2D collider = go.GetComponent<Collider2D>();
            // Position and scale are cast to Vector2, dropping z. lossyScale includes a group
            // parent's scale, and the parent's name marks the group. The turn uses "0.#" in the
            // invariant culture, so 90 prints "90" and 22.5 prints "22.5". Colour is printed only
            // when it is not white. A missing collider prints "no collider", a disabled one
            // "collision off", and an enabled one nothing.
            Console.WriteLine("  object " + go.name + " tab " + data.tabIndex + " asset " + data.assetIndex + " at " + (Vector2)t.position
                + " turn " + t.eulerAngles.z.ToString("0.#", CultureInfo.InvariantCulture) + " scale " + (Vector2)t.lossyScale
                + (t.parent != null ? " in " + t.parent.name : "")
                + (data.objValue.Count > 0 ? " values [" + string.Join(",", data.objValue.Select(v => v.ToString(CultureInfo.InvariantCulture))) + "]" : "")
                + (data == LevelEditor.instance.selectedAssetData ? " selected" : "")
                + (color != Color.white ? " colour " + color : "")
                + (collider == null ? " no collider" : collider.enabled ? "" : " collision off"));
        }
    }
}
