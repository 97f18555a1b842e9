/*
 * Defines a cosmetic item asset: its id, type, unlock rules and cost, and voice clips. Box, leg
 * and hat items use a sprite and material, and face items use a list of face sprites.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class Item : ScriptableObject
{
    public enum ItemTypes
    {
        leg,
        face,
        box,
        hat,
        ui
    }

    public int itemId;

    public bool alwaysUnlocked;

    public bool rare;

    public bool hiddenIfNowOwned;

    public Sprite setIcon;

    public ItemTypes itemType;

    public bool canBeUnlocked = true;

    public int unlockCost = 1;

    public AudioFiles jumpVoices;

    public AudioFiles hardLandVoices;

    public GameObject beard;

    [Header("Box/Leg/Hat")]
    public Sprite itemSprite;

    public Material itemMat;

    [TextArea]
    public string description;

    [Header("Face")]
    public List<Sprite> faceSprites = new List<Sprite>();
}
