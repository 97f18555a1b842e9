/*
 * A collectible token that hides itself when an object on layer 9 touches it, flags the grab on
 * SaveManager and plays a sound. It starts inactive if the current level's id is already recorded
 * as grabbed.
 */
using UnityEngine;

public class TokenScript : MonoBehaviour
{
    AssetData ad;
    public AudioFiles pickupSfx;

    // Start is called before the first frame update
    void Start()
    {
        ad = GetComponent<AssetData>();

        if (LevelEditor.instance == null)
        {
            // Outside the editor, value 1 hides only the sprite, while the trigger still works.
            if((int)ad.objValue[1] == 1)
            {
                GetComponent<SpriteRenderer>().enabled = false;
            }
        }

        if (SaveManager.instance.currentHolder != null)
        {
            if(SaveManager.instance.tokensGrabbed.Contains(SaveManager.instance.currentHolder.levelId))
            {
                gameObject.SetActive(false);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 9)
        {
            SaveManager.instance.currentTokenGrabbed = true;
            SoundEffectManager.instance.PlaySound(pickupSfx);
            gameObject.SetActive(false);
        }
    }
}
