/*
 * Plays an array of sprites as a frame animation on a SpriteRenderer, a UI Image or both. It
 * advances one frame each time more than newFrameDelay seconds have built up. Past the last frame
 * it loops, holds the last frame or hides the object, depending on its flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneClipSpriteAnimationScript : MonoBehaviour
{

    SpriteRenderer mySprite;

    Image myImage;

    public Sprite[] sprites;

    float timer;
    public float newFrameDelay = .1f;
    int index;
    public int startSprite;

    public bool oneTime;
    public bool stopOnLastFrame;

    public bool randomStartFrame;

    bool stopCounting;

    // Start is called before the first frame update
    void Start()
    {
        if(GetComponent<SpriteRenderer>() != null)
        {
            mySprite = GetComponent<SpriteRenderer>();
        }
        if(GetComponent<Image>() != null)
        {
            myImage = GetComponent<Image>();
        }
        if(randomStartFrame)
        {
            // The int overload excludes the maximum, so the random start can be any frame except
            // the last.
            startSprite = Random.Range(0, sprites.Length - 1);
        }
        index = startSprite;
    }

    // Update is called once per frame
    void Update()
    {
        if(!stopCounting)
        {
            timer += Time.deltaTime;

            if (timer > newFrameDelay)
            {
                index++;
                // With both flags set, the last frame is kept and the object is also deactivated.
                if (index > sprites.Length - 1)
                {
                    if(stopOnLastFrame)
                    {
                        stopCounting = true;
                        index = sprites.Length - 1;
                    }

                    if (!oneTime && !stopOnLastFrame)
                    {
                        index = 0;
                    }
                    else if(oneTime)
                    {
                        index = sprites.Length - 1;
                        gameObject.SetActive(false);
                    }
                }
                UpdateSprite();
                timer = 0;
            }
        }
    }

    public void SetIndexToLastFrame()
    {
        index = sprites.Length - 1;
    }

    /// <summary>
    /// Restarts from frame 0 and clears the stop flag, so an animation held on its last frame plays
    /// again.
    /// </summary>
    public void ResetMe()
    {
        index = 0;
        stopCounting = false;
        UpdateSprite();
        timer = 0;
    }

    void UpdateSprite()
    {
        if (mySprite != null)
        {
            mySprite.sprite = sprites[index];
        }
        if(myImage != null)
        {
            myImage.sprite = sprites[index];
        }
    }
}
