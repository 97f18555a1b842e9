/*
 * Dresses a player, or a playback figure, in its saved cosmetic items and drives the face sprite's
 * reactions during play. On Start, SetupItems reads this player's outfit ids from SaveManager and
 * swaps any id missing from unlockedItems for a fixed fallback id. It then looks each id up in
 * CosmeticHolder's lists to set sprites, materials, a beard prefab and the movement component's
 * voice clips. After that, TakeDamage, StartFalling and StopFalling change the face, and Update
 * restores the default face once faceBusy is clear and defaultFaceDelay has run out. Each face
 * change is also written into the RecordGameplay component's nextFrame when one is present.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerOutfit : MonoBehaviour
{
    /// <summary>
    /// Overwritten by SetupItems with the sprite of the matching box item.
    /// </summary>
    public Sprite bodyArt;
    /// <summary>
    /// SetupItems writes slots 0 to 3, so this list needs at least four renderers; Update toggles
    /// every entry.
    /// </summary>
    public List<SpriteRenderer> legSpriteRen = new List<SpriteRenderer>();
    public SpriteRenderer bodySprRen;
    public SpriteRenderer faceSprRen;
    public SpriteRenderer hatSprRen;

    [Space(10f)]
    public Sprite pushFace;
    public Sprite takeDamageFace;
    public Sprite fallFace;
    /// <summary>
    /// The face item's first sprite; Update and StopFalling both return to it.
    /// </summary>
    private Sprite defaultFace;
    private bool addedBlueEyes;
    private bool addedBandAid;

    /// <summary>
    /// Adds up the damage passed to TakeDamage, so it grows with every hit.
    /// </summary>
    private float health;
    [HideInInspector]
    public bool faceBusy;
    [HideInInspector]
    public bool falling;
    [HideInInspector]
    public bool reallyFalling;
    private float fallTimer;
    private float scaleTimer;
    private float scaleRate;
    /// <summary>
    /// Seconds that ScaleFace takes to run scaleCurve from 0 to 1.
    /// </summary>
    private float rate = 0.2f;

    [Header("Physics Material")]
    public PhysicsMaterial2D bounceMat;
    private BoxCollider2D boxCol;

    [Header("Scaling")]
    public AnimationCurve scaleCurve;
    public AnimationCurve fallCurve;
    private float timer;
    private float perc;

    [Header("Audio")]
    public AudioFiles takeDamageSfx;
    public AudioFiles fallSfx;

    [Header("Support")]
    public GameObject heartObject;
    private RecordGameplay recorder;

    /// <summary>
    /// Index into SaveManager.outfitDatas; it stays 0 when no PlayerMovement is attached.
    /// </summary>
    private int plIndex;

    [HideInInspector]
    public bool randomInEditor;

    private int faceInt;
    private int boxInt;
    private int legA;
    private int legB;
    private int legX;
    private int legY;
    private int hatInt;
    private float swapTimer;

    private void Start()
    {
        boxCol = GetComponent<BoxCollider2D>();
        recorder = GetComponent<RecordGameplay>();
        scaleRate = UnityEngine.Random.Range(0.3f, 0.5f);

        // Cosmetics are applied only here, once per Start.
        SetupItems();
    }

    private void SetupItems()
    {
        // The movement component's playerId selects which saved outfit is used.
        if (GetComponent<PlayerMovement>() != null)
        {
            plIndex = GetComponent<PlayerMovement>().playerId;
        }

        boxInt = SaveManager.instance.outfitDatas[plIndex].plBox;
        faceInt = SaveManager.instance.outfitDatas[plIndex].plFace;
        hatInt = SaveManager.instance.outfitDatas[plIndex].plHat;
        // The four leg ids come from plLegs slots 0 to 3 and later fill legSpriteRen slots 0 to 3
        // in the same order.
        int legA = SaveManager.instance.outfitDatas[plIndex].plLegs[0];
        int legB = SaveManager.instance.outfitDatas[plIndex].plLegs[1];
        int legX = SaveManager.instance.outfitDatas[plIndex].plLegs[2];
        int legY = SaveManager.instance.outfitDatas[plIndex].plLegs[3];

        // An id not found in unlockedItems is replaced by a fixed fallback id, so a locked item is
        // never shown.
        if (!SaveManager.instance.unlockedItems.Contains(boxInt))
        {
            boxInt = 19;
        }
        if (!SaveManager.instance.unlockedItems.Contains(faceInt))
        {
            faceInt = 23;
        }
        if (!SaveManager.instance.unlockedItems.Contains(hatInt))
        {
            hatInt = 31;
        }
        if (!SaveManager.instance.unlockedItems.Contains(legA))
        {
            legA = 48;
        }
        if (!SaveManager.instance.unlockedItems.Contains(legB))
        {
            legB = 56;
        }
        if (!SaveManager.instance.unlockedItems.Contains(legX))
        {
            legX = 57;
        }
        if (!SaveManager.instance.unlockedItems.Contains(legY))
        {
            legY = 58;
        }


        //Box
        for (int i = 0; i < CosmeticHolder.instance.boxSprites.Count; i++)
        {
            // This is a linear scan: if several entries share an id the last one wins, and if none
            // matches, the renderer keeps the sprite it already has.
            if (CosmeticHolder.instance.boxSprites[i].itemId == boxInt)
            {
                bodyArt = CosmeticHolder.instance.boxSprites[i].itemSprite;
                bodySprRen.sprite = bodyArt;

                bodySprRen.sharedMaterial = CosmeticHolder.instance.boxSprites[i].itemMat;
            }
        }

        //Face
        for (int i = 0; i < CosmeticHolder.instance.faceItems.Count; i++)
        {
            // This scan only spawns beards; the face sprites are set in a second scan further
            // down.
            if (faceInt == CosmeticHolder.instance.faceItems[i].itemId && CosmeticHolder.instance.faceItems[i].beard != null)
            {
                GameObject beard = Instantiate(CosmeticHolder.instance.faceItems[i].beard, transform.position, Quaternion.identity);
                // The beard becomes a child of the player, and each TailScript in it gets the
                // player's transform as its obj.
                beard.transform.SetParent(transform);

                foreach(TailScript tail in beard.GetComponentsInChildren<TailScript>())
                {
                    tail.obj = transform;
                }
            }
        }

        //legs
        for (int i = 0; i < CosmeticHolder.instance.legSprites.Count; i++)
        {
            // Each leg entry is checked against all four ids, so one item can fill several slots;
            // for example, when legA equals legB, both slot 0 and slot 1 get that sprite.
            if (CosmeticHolder.instance.legSprites[i].itemId == legA)
            {
                legSpriteRen[0].sprite = CosmeticHolder.instance.legSprites[i].itemSprite;
                legSpriteRen[0].sharedMaterial = CosmeticHolder.instance.legSprites[i].itemMat;
            }
            if (CosmeticHolder.instance.legSprites[i].itemId == legB)
            {
                legSpriteRen[1].sprite = CosmeticHolder.instance.legSprites[i].itemSprite;
                legSpriteRen[1].sharedMaterial = CosmeticHolder.instance.legSprites[i].itemMat;
            }
            if (CosmeticHolder.instance.legSprites[i].itemId == legX)
            {
                legSpriteRen[2].sprite = CosmeticHolder.instance.legSprites[i].itemSprite;
                legSpriteRen[2].sharedMaterial = CosmeticHolder.instance.legSprites[i].itemMat;
            }
            if (CosmeticHolder.instance.legSprites[i].itemId == legY)
            {
                legSpriteRen[3].sprite = CosmeticHolder.instance.legSprites[i].itemSprite;
                legSpriteRen[3].sharedMaterial = CosmeticHolder.instance.legSprites[i].itemMat;
            }
        }

        //face
        int voiceIndex = 0;
        for (int i = 0; i < CosmeticHolder.instance.faceItems.Count; i++)
        {
            if (CosmeticHolder.instance.faceItems[i].itemId == faceInt)
            {
                // faceSprites needs at least four entries, read in this order: default, push,
                // damage and fall.
                defaultFace = CosmeticHolder.instance.faceItems[i].faceSprites[0];
                pushFace = CosmeticHolder.instance.faceItems[i].faceSprites[1];
                takeDamageFace = CosmeticHolder.instance.faceItems[i].faceSprites[2];
                fallFace = CosmeticHolder.instance.faceItems[i].faceSprites[3];
                voiceIndex = i;

                faceSprRen.sprite = defaultFace;
                faceSprRen.sharedMaterial = CosmeticHolder.instance.faceItems[i].itemMat;
            }
        }
        if (GetComponent<PlayerMovement>() != null)
        {
            GetComponent<PlayerMovement>().jumpVoice = CosmeticHolder.instance.faceItems[voiceIndex].jumpVoices;
            GetComponent<PlayerMovement>().hardLandVoice = CosmeticHolder.instance.faceItems[voiceIndex].hardLandVoices;
        }

        //Hat
        if (hatSprRen != null)
        {
            for (int i = 0; i < CosmeticHolder.instance.hatSprites.Count; i++)
            {
                if (CosmeticHolder.instance.hatSprites[i].itemId == hatInt)
                {
                    hatSprRen.sprite = CosmeticHolder.instance.hatSprites[i].itemSprite;
                    hatSprRen.sharedMaterial = CosmeticHolder.instance.hatSprites[i].itemMat;
                }
            }
        }
    }

    private void Update()
    {
        // fallTimer starts again at each StartFalling, so fallCurve plays from its start.
        fallTimer += 7f * Time.deltaTime;
        // The face scale follows fallCurve at seven curve units per second; for example, 0.5 s
        // after StartFalling the curve is evaluated at 3.5.
        if (reallyFalling)
        {
            faceSprRen.gameObject.transform.localScale = new Vector2(fallCurve.Evaluate(fallTimer), fallCurve.Evaluate(fallTimer));
        }
        // Only objects that have a BoxCollider2D react to the bounce and invisibility counters.
        if (boxCol != null)
        {
            // The CcMng counters are read every frame, so an effect switches off again as soon as
            // its count drops to 0.
            if (CcMng.instance.bounceMaterial > 0)
            {
                boxCol.sharedMaterial = bounceMat;
            }
            else
            {
                boxCol.sharedMaterial = null;
            }

            if (CcMng.instance.invisible > 0)
            {
                bodySprRen.enabled = false;
                faceSprRen.enabled = false;
                hatSprRen.enabled = false;
                for (int i = 0; i < legSpriteRen.Count; i++)
                {
                    legSpriteRen[i].enabled = false;
                }
            }
            else
            {
                bodySprRen.enabled = true;
                faceSprRen.enabled = true;
                hatSprRen.enabled = true;

                for (int i = 0; i < legSpriteRen.Count; i++)
                {
                    legSpriteRen[i].enabled = true;
                }
            }
        }

        // The delay keeps counting below zero. ChangeFace sets it to 0.1 just before clearing
        // faceBusy, so the default face returns 0.1 s after a timed face ends.
        defaultFaceDelay -= Time.deltaTime;
        if (!faceBusy && defaultFaceDelay <= 0 && !reallyFalling)
        {
            // The sprite is written only when it differs, so the recorder gets newFace on a real
            // change and not on every frame.
            if (faceSprRen.sprite != defaultFace)
            {
                faceSprRen.sprite = defaultFace;
                if (recorder != null)
                {
                    recorder.nextFrame.newFace = defaultFace;
                }
            }
        }
    }

    public void TakeDamage(float damage)
    {
        health += damage;
        // A hit ends the falling state and frees the face, but reallyFalling stays set until
        // StopFalling.
        if(falling)
        {
            falling = false;
            faceBusy = false;
        }

        // For example, damage 20 with a free face shows the damage face for 1.1 s and plays the
        // sound, while damage 10 only adds to health.
        if (damage > 15 && !faceBusy)
        {
            StartCoroutine(ChangeFace(takeDamageFace, 1.1f));
            SoundEffectManager.instance.PlaySound(takeDamageSfx);
        }
    }

    //Face sprite change
    float defaultFaceDelay = 0f;
    /// <summary>
    /// A public coroutine, so callers have to run it through StartCoroutine; it holds newFace for
    /// delay seconds and then frees the face.
    /// </summary>
    public IEnumerator ChangeFace(Sprite newFace, float delay)
    {
        faceBusy = true;
        faceSprRen.sprite = newFace;
        if(recorder != null)
        {
            recorder.nextFrame.newFace = newFace;
        }
        StartCoroutine(ScaleFace());
        yield return new WaitForSeconds(delay);

        defaultFaceDelay = 0.1f;
        faceBusy = false;
    }

    /// <summary>
    /// Runs scaleCurve over rate seconds. The timer is clamped so perc reaches exactly 1 and the
    /// loop ends; for example, 0.1 s in gives perc 0.5. Because timer and perc are fields, a new
    /// call restarts the progress of one already running.
    /// </summary>
    private IEnumerator ScaleFace()
    {
        timer = 0;
        perc = 0;

        while (perc < 1)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
            {
                timer = rate;
            }

            perc = timer / rate;

            faceSprRen.gameObject.transform.localScale = new Vector2(scaleCurve.Evaluate(perc), scaleCurve.Evaluate(perc));
            yield return null;
        }
    }

    /// <summary>
    /// Setting all three flags stops Update from restoring the default face and stops TakeDamage
    /// from swapping in the damage face until the flags are cleared.
    /// </summary>
    public void StartFalling()
    {
        faceSprRen.sprite = fallFace;
        if(recorder != null)
        {
            recorder.nextFrame.newFace = fallFace;
        }
        SoundEffectManager.instance.PlaySound(fallSfx);
        fallTimer = 0;
        
        faceBusy = true;
        falling = true;
        reallyFalling = true;
    }

    public void StopFalling()
    {
        faceSprRen.sprite = defaultFace;
        if(recorder != null)
        {
            recorder.nextFrame.newFace = defaultFace;
        }
        // Once reallyFalling is false, Update no longer drives the face scale, so it is reset
        // here.
        faceSprRen.gameObject.transform.localScale = Vector2.one;

        falling = false;
        faceBusy = false;
        reallyFalling = false;
    }

    /// <summary>
    /// heartObject is optional; when set, it is spawned at the player's position with no parent.
    /// </summary>
    public void SpawnHeart()
    {
        Debug.Log("SPAWNED HEART");
        if (heartObject != null)
        {
            Instantiate(heartObject, transform.position, Quaternion.identity);
        }
    }
}
