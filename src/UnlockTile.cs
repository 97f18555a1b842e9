/*
 * Drives one tile of an unlock menu. It shows the cosmetic item at its index in the current tab's
 * list, tints it grey or white by unlock state, and shows the rare and set markers. Swap and
 * SwapDown are coroutines that shrink the tile, change or clear its picture, then grow it back,
 * with each phase lasting swapRate seconds. Update keeps the markers in line with myItem every
 * frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnlockTile : MonoBehaviour
{
    private float swapTimer;

    private float swapPerc;

    public AnimationCurve scaleDownCurve;

    public AnimationCurve scaleUpCurve;

    /// <summary>
    /// At 60 fps, 0.1 s is about six frames per shrink or grow phase.
    /// </summary>
    private float swapRate = .1f;
    public Image myImage;
    public int myIndex;
    public UnlockMenu myMenu;
    Image selfImage;
    public bool unlocked;
    public Item myItem;
    public GameObject rareObj;
    public Image setIcon;

    // Start is called before the first frame update
    void Start()
    {
        // Moves the rare marker and set icon up to the tile's parent, placing the marker first
        // among siblings and the icon last. This makes them draw behind and in front of the tiles.
        setIcon.transform.SetParent(transform.parent);
        setIcon.transform.SetAsLastSibling();
        rareObj.transform.SetParent(transform.parent);
        rareObj.transform.SetAsFirstSibling();
        rareObj.SetActive(false);
        setIcon.gameObject.SetActive(false);

        selfImage = GetComponent<Image>();

        // myImage ends up as the last Image, in GetComponentsInChildren order, that passes the
        // check.
        Image[] allImages = GetComponentsInChildren<Image>();
        for (int i = 0; i < allImages.Length; i++)
        {
            if(allImages[i].gameObject != rareObj || allImages[i].gameObject != setIcon.gameObject)
                myImage = allImages[i];
        }

        // Records this tile's position in the menu's navigation list as its starting index.
        for(int i = 0; i < myMenu.navList.Count; i++)
        {
            if (myMenu.navList[i] == this)
                myIndex = i;
        }
    }

    private void Update()
    {
        if(myItem != null)
        {
            // The markers follow myItem: the rare marker shows when the item is rare, and the set
            // icon shows only when the item has one.
            rareObj.SetActive(myItem.rare);
            if (myItem.setIcon != null)
            {
                setIcon.gameObject.SetActive(true);
                setIcon.sprite = myItem.setIcon;
            }
            else
            {
                setIcon.gameObject.SetActive(false);
            }
        }
        else
        {
            rareObj.SetActive(false);
            setIcon.gameObject.SetActive(false);
        }

        if(myImage.sprite != null)
        {
            // Set once the image holds a sprite, so item art keeps its proportions inside the
            // tile.
            myImage.preserveAspect = true;
        }
    }

    public IEnumerator SwapDown()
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

        // The picture is hidden between the two phases, so the tile grows back empty.
        myImage.transform.localScale = Vector2.zero;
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

    public IEnumerator Swap(int myNewIndex)
    {
        swapTimer = 0;
        swapPerc = 0;
        while (swapPerc < 1)
        {
            swapTimer += Time.deltaTime;
            if(swapTimer >= swapRate)
            {
                swapTimer = swapRate;
            }
            swapPerc = swapTimer / swapRate;

            transform.localScale = new Vector2(scaleDownCurve.Evaluate(swapPerc), scaleDownCurve.Evaluate(swapPerc));
            yield return null;
        }

        // Adopts the new index and resets the tint and the unlocked flag before the lookup. A tile
        // with no matching item is therefore left white and unlocked.
        myIndex = myNewIndex;
        myImage.transform.localScale = Vector2.zero;
        myImage.color = Color.white;
        selfImage.color = Color.white;
        unlocked = true;


        // Tabs 0 to 4 select the leg, face, box, hat and UI lists. An index beyond the chosen list
        // clears myItem and leaves the picture at zero scale.
        if (myMenu.tabIndex == 0 && myIndex < CosmeticHolder.instance.legSprites.Count)
        {
            FindMyObject(CosmeticHolder.instance.legSprites);
        }
        else if(myMenu.tabIndex == 1 && myIndex < CosmeticHolder.instance.faceItems.Count)
        {
            FindMyObject(CosmeticHolder.instance.faceItems);
        }
        else if(myMenu.tabIndex == 2 && myIndex < CosmeticHolder.instance.boxSprites.Count)
        {
            FindMyObject(CosmeticHolder.instance.boxSprites);
        }
        else if(myMenu.tabIndex == 3 && myIndex < CosmeticHolder.instance.hatSprites.Count)
        {
            FindMyObject(CosmeticHolder.instance.hatSprites);
        }
        else if(myMenu.tabIndex == 4 && myIndex < CosmeticHolder.instance.uiSprites.Count)
        {
            FindMyObject(CosmeticHolder.instance.uiSprites);
        }
        else
        {
            myItem = null;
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

    /// <summary>
    /// Returns true when the current tab's list has an entry at itemIndex whose hiddenIfNowOwned
    /// flag is false. Otherwise it adds one to index and returns false.
    /// </summary>
    bool CanShowItem(int itemIndex)
    {
        Debug.LogFormat("My index is {0} and my tab is {1}", itemIndex, myMenu.tabIndex);
        if (myMenu.tabIndex == 0 && itemIndex < CosmeticHolder.instance.legSprites.Count && !CosmeticHolder.instance.legSprites[itemIndex].hiddenIfNowOwned)
        {
            Debug.Log("RETURN ING TRUE");
            return true;
        }
        else if (myMenu.tabIndex == 1 && itemIndex < CosmeticHolder.instance.faceItems.Count && !CosmeticHolder.instance.faceItems[itemIndex].hiddenIfNowOwned)
        {
            return true;
        }
        else if (myMenu.tabIndex == 2 && itemIndex < CosmeticHolder.instance.boxSprites.Count && !CosmeticHolder.instance.boxSprites[itemIndex].hiddenIfNowOwned)
        {
            return true;
        }
        else if (myMenu.tabIndex == 3 && itemIndex < CosmeticHolder.instance.hatSprites.Count && !CosmeticHolder.instance.hatSprites[itemIndex].hiddenIfNowOwned)
        {
            return true;
        }
        else if (myMenu.tabIndex == 4 && itemIndex < CosmeticHolder.instance.uiSprites.Count && !CosmeticHolder.instance.uiSprites[itemIndex].hiddenIfNowOwned)
        {
            return true;
        }
        index++;
        return false;
    }
    int index;

    void FindMyObject(List<Item> listOfObjects)
    {
        for (int i = 0; i < listOfObjects.Count; i++)
        {
            // Only the entry at myIndex is used: it is shown at full scale and recorded in myItem.
            if (myIndex == i)
            {
                myImage.sprite = listOfObjects[i].itemSprite;
                myImage.transform.localScale = Vector2.one;
                myItem = listOfObjects[i];
                if(!SaveManager.instance.unlockedItems.Contains(listOfObjects[myIndex].itemId))
                {
                    myImage.color = Color.grey;
                    selfImage.color = Color.grey;
                    unlocked = false;
                }
                // Runs after the grey check, so alwaysUnlocked items end up white even when they
                // are not in the saved unlocks.
                if (SaveManager.instance.unlockedItems.Contains(listOfObjects[myIndex].itemId) || listOfObjects[myIndex].alwaysUnlocked)
                {
                    myImage.color = Color.white;
                    selfImage.color = Color.white;
                    unlocked = true;
                }
            }
        }
    }
}
