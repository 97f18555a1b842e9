// The cosmetic items (asset data): CosmeticHolder's lists, made in the first scene.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Cosmetics
{
    // The ids PlayerOutfit and UnlockMenu fall back to: box, face, hat, legs a/b/x/y, and the UI item.
    public static readonly int[] Defaults = { 19, 23, 31, 48, 56, 57, 58, 8 };

    // Not sold for tokens: given by an unlock code only, or found in play (the first level's unlock pickup, the time
    // trial's first clear).
    public const int CodeBox = 22, CodeLegs = 55, CodeFace = 26, CodeHat = 34, FoundBox = 27, FoundHat = 35;

    public static void Build()
    {
        CosmeticHolder holder = Make.Object<CosmeticHolder>("CosmeticHolder");
        // Legs 48..64: 64 is the rare one; the others not owned at first cost 1 to 3 tokens.
        for (int id = 48; id <= 64; id++)
            holder.legSprites.Add(New(id, Item.ItemTypes.leg, Array.IndexOf(Defaults, id) >= 0 || id == CodeLegs ? 0 : 1 + id % 3, id == 64));
        // Each other slot: the default, one for a token or two, a rare one, one a code gives (box and hat: and one found).
        holder.faceItems.AddRange(new[] { New(23, Item.ItemTypes.face), New(24, Item.ItemTypes.face, 1), New(25, Item.ItemTypes.face, 4, true), New(CodeFace, Item.ItemTypes.face) });
        holder.boxSprites.AddRange(new[] { New(19, Item.ItemTypes.box), New(20, Item.ItemTypes.box, 2), New(21, Item.ItemTypes.box, 4, true), New(CodeBox, Item.ItemTypes.box), New(FoundBox, Item.ItemTypes.box) });
        holder.hatSprites.AddRange(new[] { New(31, Item.ItemTypes.hat), New(32, Item.ItemTypes.hat, 1), New(33, Item.ItemTypes.hat, 3, true), New(CodeHat, Item.ItemTypes.hat), New(FoundHat, Item.ItemTypes.hat) });
        holder.uiSprites.Add(New(8, Item.ItemTypes.ui));
    }

    static Item New(int id, Item.ItemTypes type, int cost = 0, bool rare = false)
    {
        Item item = ScriptableObject.CreateInstance<Item>();
        item.name = type + " " + id + (rare ? " rare" : "");
        item.itemId = id;
        item.itemType = type;
        item.rare = rare;
        item.canBeUnlocked = cost > 0;
        item.unlockCost = cost;
        item.itemSprite = new Sprite { name = item.name };
        if (type == Item.ItemTypes.face)
        {
            foreach (string look in new[] { "", " push", " damage", " fall" }) item.faceSprites.Add(new Sprite { name = item.name + look });
            item.jumpVoices = Make.Sound(item.name + " jump");
            item.hardLandVoices = Make.Sound(item.name + " land");
        }
        return item;
    }

    // An item of the holder's lists, by id.
    public static Item Find(int id)
    {
        CosmeticHolder h = CosmeticHolder.instance;
        foreach (List<Item> list in new[] { h.legSprites, h.faceItems, h.boxSprites, h.hatSprites, h.uiSprites })
            foreach (Item item in list)
                if (item.itemId == id) return item;
        return null;
    }
}
