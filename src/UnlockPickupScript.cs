/*
 * Drives a cosmetic unlock pickup. In play mode it reads its item id from AssetData, shows the
 * matching sprite from the cosmetic lists, and hides itself if that item is already unlocked. When
 * a layer 9 object touches it, it records the id as picked up, plays a sound once, and then
 * follows that object.
 */
using UnityEngine;

public class UnlockPickupScript : MonoBehaviour
{
    AssetData ad;
    public int itemUnlockId;
    public Transform childArt;

    public AnimationCurve vertCurve;

    public Vector2 offset;
    public Transform targetObject;
    bool playedSound;

    [Header("Audio")]
    public AudioFiles touchPlayerSfx;
    private void Start()
    {
        ad = GetComponent<AssetData>();
        // Inside the level editor none of this runs, so the serialized id and art are left as they
        // are.
        if (LevelEditor.instance == null)
        {
            itemUnlockId = (int)ad.objValue[0];
            // All four lists are searched in turn. If an id appears in more than one list, the
            // sprite from the last matching list is used.
            for (int i = 0; i < CosmeticHolder.instance.faceItems.Count; i++)
            {
                if (itemUnlockId == CosmeticHolder.instance.faceItems[i].itemId)
                {
                    childArt.GetComponent<SpriteRenderer>().sprite = CosmeticHolder.instance.faceItems[i].itemSprite;
                }
            }
            for (int i = 0; i < CosmeticHolder.instance.legSprites.Count; i++)
            {
                if (itemUnlockId == CosmeticHolder.instance.legSprites[i].itemId)
                {
                    childArt.GetComponent<SpriteRenderer>().sprite = CosmeticHolder.instance.legSprites[i].itemSprite;
                }
            }
            for (int i = 0; i < CosmeticHolder.instance.boxSprites.Count; i++)
            {
                if (itemUnlockId == CosmeticHolder.instance.boxSprites[i].itemId)
                {
                    childArt.GetComponent<SpriteRenderer>().sprite = CosmeticHolder.instance.boxSprites[i].itemSprite;
                }
            }
            for (int i = 0; i < CosmeticHolder.instance.hatSprites.Count; i++)
            {
                if (itemUnlockId == CosmeticHolder.instance.hatSprites[i].itemId)
                {
                    childArt.GetComponent<SpriteRenderer>().sprite = CosmeticHolder.instance.hatSprites[i].itemSprite;
                }
            }
            // The check uses unlockedItems, not listOfPickedUpUnlocks, so an item that was picked
            // up but not yet unlocked still appears.
            if (SaveManager.instance.unlockedItems.Contains(itemUnlockId))
            {
                gameObject.SetActive(false);
            }
        }
    }

    private void LateUpdate()
    {
        if (targetObject != null)
        {
            Vector2 targetPos = new Vector2(targetObject.position.x + offset.x, targetObject.position.y + offset.y);
            // Lerp moves 3 × deltaTime of the remaining gap each frame. At 60 fps that is 5% per
            // frame, so the pickup trails behind its target plus offset.
            transform.position = Vector2.Lerp(transform.position, targetPos, 3 * Time.deltaTime);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 9)
        {
            // The id is added once, so touching the pickup again does not create duplicates.
            if (!SaveManager.instance.listOfPickedUpUnlocks.Contains(itemUnlockId))
            {
                SaveManager.instance.listOfPickedUpUnlocks.Add(itemUnlockId);
            }
            // playedSound keeps the sound to the first touch, although targetObject is replaced by
            // whichever layer 9 object touched it last.
            if (!playedSound)
            {
                SoundEffectManager.instance.PlaySound(touchPlayerSfx);
                playedSound = true;
            }
            targetObject = other.transform;
        }
    }
}
