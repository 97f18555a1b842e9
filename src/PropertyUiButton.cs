/*
 * A property-panel button for the level editor. OnPress maps its propertyType to an edit on the
 * selected object, on the selection group, or on level-wide settings, using myValue as the step or
 * value. Most cases forward to EditorExtras with a numeric slot, while level settings are changed
 * and clamped directly on LevelEditor.instance. For bool buttons, Update keeps the on/off sprite
 * in line with the selected object's value every frame; SetColor paints hover colors for the other
 * buttons. The open/close curves drive the ScaleMe coroutine, and the hover curves drive
 * ScaleOnHover.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PropertyUiButton : UiButton
{
    /// <summary>
    /// Unity serializes enum fields by their number, so renumbering an entry changes what existing
    /// buttons do. The slot numbers sent to EditorExtras are chosen in OnPress, not taken from
    /// these values.
    /// </summary>
    public enum PropertyTypes
    {
        none = 0,
        xScale = 1,
        yScale = 2,
        xPosition = 3,
        yPosition = 4,
        rotation = 5,
        editObject = 6,
        id = 7,
        groupScaleX = 8,
        groupScaleY = 9,
        groupPositionX = 10,
        groupPositionY = 11,
        groupRotation= 12,
        value =13,
        sortingOrder = 14,
        deleteObject = 15,
        sortingOrderQuick = 16,
        toggleCollision = 17,
        objPropOne = 18,
        objPropTwo = 19,
        objPropThree = 20,
        objPropFour = 21,
        objPropFive = 22,
        lvlPropMusic = 23,
        lvlPropMood = 24,
        xLvlPropParallax = 25,
        yLvlPropParallax = 26,
        lvlGameMode = 27
    }
    public PropertyTypes propertyType;
    /// <summary>
    /// The signed step or value passed with each press. Level-setting buttons cast it to int, so a
    /// fractional step such as 0.5 adds nothing there.
    /// </summary>
    public float myValue;
    /// <summary>
    /// Marks a button that shows an on/off sprite instead of hover colors. Update, SetColor and the
    /// objProp cases all branch on this flag.
    /// </summary>
    public bool boolButton;
    public bool ignoreColorChange;
    /// <summary>
    /// Indexes 0 and 1 are the two states chosen by SwapBool, so the array needs at least two
    /// sprites.
    /// </summary>
    public Sprite[] onOffSprite;
    private UnityEngine.UI.Image myImage;
    private TMPro.TextMeshProUGUI myText;
    /// <summary>
    /// The index into LevelEditor.instance.parallaxLayers that the parallax buttons edit.
    /// </summary>
    public int parallaxButtonIndex;

    [Header("Hover Variables")]
    public AnimationCurve hoverCurveX;
    public AnimationCurve hoverCurveY;
    /// <summary>
    /// Seconds the hover curves take to run from 0 to 1. timer holds the elapsed part and perc
    /// holds the fraction.
    /// </summary>
    private float rate = 0.2f;
    float timer = 0;
    float perc;

    [Header("OpenClose Variables")]
    public AnimationCurve openCurve;
    public AnimationCurve closeCurve;
    /// <summary>
    /// Seconds a ScaleMe run lasts. openTimer and openPerc track its progress.
    /// </summary>
    private float openRate = 0.2f;
    private float openTimer = 0;
    private float openPerc;

    private void Awake()
    {
        myImage = GetComponent<UnityEngine.UI.Image>();
        // myText stays null on buttons without a TextMeshPro child.
        if(GetComponentInChildren<TMPro.TextMeshProUGUI>() != null)
        {
            myText = GetComponentInChildren<TMPro.TextMeshProUGUI>();
        }
    }

    /// <summary>
    /// Sets the sprite for bool slot boolIndex of the selection. A value of exactly 0 picks sprite
    /// 0 and any other value picks sprite 1, with invertedBool swapping the two; for example, value
    /// 1 with invertedBool set shows sprite 0. Nothing changes if objBool does not mark the slot as
    /// a bool.
    /// </summary>
    private void SwapBool(int boolIndex)
    {
        if(LevelEditor.instance.selectedAssetData.objBool[boolIndex])
        {
            if(LevelEditor.instance.selectedAssetData.objValue[boolIndex] == 0)
            {
                if(LevelEditor.instance.selectedAssetData.invertedBool[boolIndex])
                    myImage.sprite = onOffSprite[1];
                else 
                    myImage.sprite = onOffSprite[0];
            }
            else
            {
                if (LevelEditor.instance.selectedAssetData.invertedBool[boolIndex])
                    myImage.sprite = onOffSprite[0];
                else 
                    myImage.sprite = onOffSprite[1];
            }
        }
    }
    private void Update()
    {
        // Runs only while a selected object uses object properties, and only on bool buttons. The
        // five objProp types map to bool slots 0 through 4.
        if(LevelEditor.instance.selectedAssetData != null && LevelEditor.instance.selectedAssetData.useObjectProperties && boolButton)
        {
            switch(propertyType)
            {
                case PropertyTypes.objPropOne:
                    SwapBool(0);
                    break;
                case PropertyTypes.objPropTwo:
                    SwapBool(1);
                    break;
                case PropertyTypes.objPropThree:
                    SwapBool(2);
                    break;
                case PropertyTypes.objPropFour:
                    SwapBool(3);
                    break;
                case PropertyTypes.objPropFive:
                    SwapBool(4);
                    break;
            }
        }
    }

    /// <summary>
    /// Dispatches on propertyType. The first argument of PropertiesAdjustment and GroupAdjustment
    /// is a slot number chosen here: xScale is 0 and the five objProp types are 8 through 12. These
    /// numbers must stay in line with what EditorExtras expects. Types without a case, such as
    /// none, do nothing.
    /// </summary>
    public override void OnPress()
    {
        switch (propertyType)
        {
            case PropertyTypes.xScale:
            {
                EditorExtras.instance.PropertiesAdjustment(0, myValue);
                break;
            }
            case PropertyTypes.yScale:
            {
                EditorExtras.instance.PropertiesAdjustment(1, myValue);
                break;
            }
            case PropertyTypes.xPosition:
            {
                EditorExtras.instance.PropertiesAdjustment(2, myValue);
                break;
            }
            case PropertyTypes.yPosition:
            {
                EditorExtras.instance.PropertiesAdjustment(3, myValue);
                break;
            }
            case PropertyTypes.rotation:
            {
                EditorExtras.instance.PropertiesAdjustment(4, myValue);
                break;
            }
            case PropertyTypes.editObject:
            {
                MouseInputManager.instance.MirrorGhostToSelectedAndRemove();
                break;
            }
            case PropertyTypes.id:
            {
                EditorExtras.instance.PropertiesAdjustment(5, myValue);
                break;
            }
            case PropertyTypes.value:
            {
                EditorExtras.instance.PropertiesAdjustment(6, myValue);
                break;
            }
            case PropertyTypes.groupScaleX:
            {
                EditorExtras.instance.GroupAdjustment(0, myValue);
                break;
            }
            case PropertyTypes.groupScaleY:
            {
                EditorExtras.instance.GroupAdjustment(1, myValue);
                break;
            }
            case PropertyTypes.groupPositionX:
            {
                EditorExtras.instance.GroupAdjustment(2, myValue);
                break;
            }
            case PropertyTypes.groupPositionY:
            {
                EditorExtras.instance.GroupAdjustment(3, myValue);
                break;
            }
            case PropertyTypes.groupRotation:
            {
                EditorExtras.instance.GroupAdjustment(4, myValue);
                break;
            }
            case PropertyTypes.sortingOrder:
            {
                EditorExtras.instance.PropertiesAdjustment(7, myValue);
                break;
            }
            case PropertyTypes.deleteObject:
            {
                // Deleting needs a selection; with none, the press does nothing.
                if (LevelEditor.instance.selectedAssetData != null)
                    MouseInputManager.instance.EditorDeleteObject(LevelEditor.instance.selectedAssetData.gameObject);
                break;
            }
            case PropertyTypes.sortingOrderQuick:
            {
                    // The sorting order is cast to int, so myValue 3.0 gives 3, while the label
                    // shows myValue's own float text.
                    MouseInputManager.instance.sortingOrderIndex = (int)myValue;
                    LevelEditor.instance.currentSortingOrderText.text = myValue.ToString();
                break;
            }
            case PropertyTypes.toggleCollision:
            {
                // Flips whatever state the selection's Collider2D has now; no selection or no
                // Collider2D, nothing to flip.
                if (LevelEditor.instance.selectedAssetData == null || LevelEditor.instance.selectedAssetData.GetComponent<Collider2D>() == null)
                    break;
                bool isOn = LevelEditor.instance.selectedAssetData.gameObject.GetComponent<Collider2D>().enabled;
                EditorExtras.instance.ToggleCollisionOnObject(!isOn, LevelEditor.instance.selectedAssetData.gameObject);
                    break;
            }
            case PropertyTypes.objPropOne:
            {
                // The third argument tells EditorExtras whether the press comes from a bool
                // button; the value is passed either way.
                if (boolButton)
                    EditorExtras.instance.PropertiesAdjustment(8, myValue, true);
                else
                    EditorExtras.instance.PropertiesAdjustment(8, myValue, false);
                // The connection refresh runs 0.1 s later, called by method name through Invoke.
                // Renaming FindButtonConnections therefore breaks it without a compile error. The
                // other four objProp cases do the same.
                Invoke("FindButtonConnections", 0.1f);
                break;
            }
            case PropertyTypes.objPropTwo:
            {
                if (boolButton)
                    EditorExtras.instance.PropertiesAdjustment(9, myValue, true);
                else
                    EditorExtras.instance.PropertiesAdjustment(9, myValue, false);
                    Invoke("FindButtonConnections", 0.1f);
                    break;
            }
            case PropertyTypes.objPropThree:
            {
                if (boolButton)
                    EditorExtras.instance.PropertiesAdjustment(10, myValue, true);
                else
                    EditorExtras.instance.PropertiesAdjustment(10, myValue, false);
                    Invoke("FindButtonConnections", 0.1f);
                    break;
            }
            case PropertyTypes.objPropFour:
            {
                if (boolButton)
                    EditorExtras.instance.PropertiesAdjustment(11, myValue, true);
                else
                    EditorExtras.instance.PropertiesAdjustment(11, myValue, false);
                    Invoke("FindButtonConnections", 0.1f);
                    break;
            }
            case PropertyTypes.objPropFive:
            {
                if (boolButton)
                    EditorExtras.instance.PropertiesAdjustment(12, myValue, true);
                else
                    EditorExtras.instance.PropertiesAdjustment(12, myValue, false);
                    Invoke("FindButtonConnections", 0.1f);
                    break;
            }
            case PropertyTypes.lvlPropMusic:
            {
                    // Step, then clamp to 0 through 7. For example, music at 7 with myValue +1
                    // becomes 8 and is pulled back to 7.
                    LevelEditor.instance.levelMusic += (int)myValue;
                    if (LevelEditor.instance.levelMusic > 7)
                        LevelEditor.instance.levelMusic = 7;
                    if (LevelEditor.instance.levelMusic < 0)
                        LevelEditor.instance.levelMusic = 0;
                    break;
            }
            case PropertyTypes.lvlGameMode:
            {
                    // Step, then clamp to 0 through 2.
                    LevelEditor.instance.lvlGameMode += (int)myValue;
                    if (LevelEditor.instance.lvlGameMode > 2)
                        LevelEditor.instance.lvlGameMode = 2;
                    if (LevelEditor.instance.lvlGameMode < 0)
                        LevelEditor.instance.lvlGameMode = 0;
                    break;
            }
            case PropertyTypes.lvlPropMood:
            {
                    // Step, then clamp to 0 through 4.
                    LevelEditor.instance.levelMood += (int)myValue;
                    if (LevelEditor.instance.levelMood > 4)
                        LevelEditor.instance.levelMood = 4;
                    if (LevelEditor.instance.levelMood < 0)
                        LevelEditor.instance.levelMood = 0;
                    break;
            }
            case PropertyTypes.xLvlPropParallax:
            {
                    // layer is a copy of the Vector2, so the change reaches parallaxLayers only
                    // through the write-back below.
                    Vector2 layer = LevelEditor.instance.parallaxLayers[parallaxButtonIndex];
                    // A step toward zero that starts within 0.15 of zero snaps to exactly 0
                    // instead of crossing it. For example, x at 0.1 with myValue -0.2 gives 0, not
                    // -0.1, while x at 0.5 with -0.2 gives 0.3.
                    if (layer.x > 0 && layer.x < 0.15 && myValue < 0)
                        layer.x = 0;
                    else if (layer.x < 0 && layer.x > -0.15 && myValue > 0)
                        layer.x = 0;
                    else
                        layer.x += myValue;


                    LevelEditor.instance.parallaxLayers[parallaxButtonIndex] = layer;
                break;
            }
            case PropertyTypes.yLvlPropParallax:
            {
                    // The same snapping rule as the x case, applied to y and written back the same
                    // way.
                    Vector2 layer = LevelEditor.instance.parallaxLayers[parallaxButtonIndex];
                    if (layer.y > 0 && layer.y < 0.15 && myValue < 0)
                        layer.y = 0;
                    else if (layer.y < 0 && layer.y > -0.15 && myValue > 0)
                        layer.y = 0;
                    else
                        layer.y += myValue;

                    LevelEditor.instance.parallaxLayers[parallaxButtonIndex] = layer;
                    break;
            }
        }
    }

    /// <summary>
    /// timer is clamped at rate, so perc runs from 0 to 1 and then holds. With rate 0.2, 0.1 s in
    /// gives perc 0.5, and the two curves set x and y scale separately. This method does not reset
    /// timer, so once full the scale stays at the curves' end values.
    /// </summary>
    private void ScaleOnHover()
    {
        timer += Time.deltaTime;
        if (timer >= rate)
            timer = rate;

        perc = timer / rate;

        transform.localScale = new Vector2(hoverCurveX.Evaluate(perc), hoverCurveY.Evaluate(perc));
    }

    /// <summary>
    /// SetColor runs 0.05 s later, so it reads currentHoverButton as it stands then. Like
    /// FindButtonConnections, it is invoked by name.
    /// </summary>
    public override void OnSetColor()
    {
        Invoke("SetColor", 0.05f);
    }

    private void SetColor()
    {
        // Bool buttons get their look from sprites, and buttons flagged ignoreColorChange keep
        // their color.
        if (boolButton || ignoreColorChange)
            return;

        if (MouseInputManager.instance.currentHoverButton == this && MouseInputManager.instance.currentHoverButton != null)
            myImage.color = LevelEditor.instance.hoverColor;
        else
            myImage.color = LevelEditor.instance.nonHoverColor;
    }

    /// <summary>
    /// A coroutine that scales both axes with the same curve over openRate, ending after the frame
    /// where openPerc reaches 1; start it with StartCoroutine. openTimer and openPerc are fields,
    /// so starting it again resets the progress of any run still going.
    /// </summary>
    public IEnumerator ScaleMe(AnimationCurve curve)
    {
        openTimer = 0;
        openPerc = 0;

        while(openPerc < 1)
        {
            openTimer += Time.deltaTime;
            if (openTimer >= openRate)
                openTimer = openRate;

            openPerc = openTimer / openRate;

            transform.localScale = new Vector2(curve.Evaluate(openPerc), curve.Evaluate(openPerc));
            yield return null;
        }
    }
    /// <summary>
    /// Invoked by name from the objProp cases after an edit.
    /// </summary>
    private void FindButtonConnections()
    {
        LevelEditor.instance.UpdateAllConnections();
    }
}
