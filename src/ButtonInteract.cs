/*
 * Runs a pressable button that triggers every interactable sharing its idIndex. Start reads its
 * setup from AssetData and hides the button if its save event is already stored. LateStart then
 * gathers targets in play mode. A collision calls Trigger. A repeatable button replays a squash
 * wobble and can darken for a cooldown, while a one-time button fires once and then shrinks away.
 * CustomConnect and EditorCheckInteractables serve the editor: one draws lines to the targets and
 * the other rebuilds the target list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonInteract : InteractBase
{
    private float rate = 0.3f;
    private bool isPressed;
    private float scale;
    private AssetData ad;
    private bool oneTimePress;
    public List<InteractBase> listOfInteractables = new List<InteractBase>();

    public AnimationCurve pressedWobble;
    private float timer;
    private float perc;
    private Vector2 startScale;
    private Vector2 endScale;

    private SpriteRenderer sprRen;
    public Color darkColor;
    private float downTimer;
    private float downRate;

    [Header("Audio")]
    public AudioFiles pressSfx;
    // Start is called before the first frame update
    private void Start()
    {
        ad = GetComponent<AssetData>();
        // objValue slots: 0 equal to 1 means one-time, 1 is the shared id, and 2 is the cooldown
        // in seconds, where 0 disables it.
        ad.idIndex = ((int)ad.objValue[1]);
        downRate = ad.objValue[2];
        if (ad.objValue[0] == 1)
        {
            oneTimePress = true;
        }
        scale = transform.localScale.x;
        startScale = transform.localScale;
        endScale = new Vector2(transform.localScale.x / 2f, transform.localScale.y / 2f);
        // Starting with the wobble marked finished lets Trigger's perc >= 1 check pass on the very
        // first press.
        timer = rate;
        perc = 1f;
        sprRen = GetComponent<SpriteRenderer>();
        Debug.Log(SaveManager.instance.longLevelEventList.Count);
        // Only in play mode: a saveIndex that a previous Trigger recorded makes the button start
        // inactive.
        if(LevelEditor.instance == null && ad.saveIndex > 0 && SaveManager.instance.longLevelEventList.Count > 0 && SaveManager.instance.longLevelEventList.Contains(ad.saveIndex))
        {
            gameObject.SetActive(false);
        }
        Invoke(nameof(LateStart), 0.2f);
    }

    /// <summary>
    /// Runs 0.2 s after Start and fills the list only if it is still empty. Targets need the same
    /// nonzero idIndex and must not be this button or any other ButtonInteract. Unlike
    /// EditorCheckInteractables, ignoreBeingTriggered is not checked here.
    /// </summary>
    private void LateStart()
    {
        //auto attatch yourself to this VVV
        if (LevelEditor.instance == null && listOfInteractables.Count == 0)
        {
            InteractBase[] assets = (InteractBase[])FindObjectsOfType(typeof(InteractBase));
            for (int i = 0; i < assets.Length; i++)
            {
                if (assets[i].GetComponent<AssetData>().idIndex == ad.idIndex && assets[i].GetComponent<AssetData>() != ad && ad.idIndex != 0 && assets[i].GetComponent<ButtonInteract>() == null)
                {
                    listOfInteractables.Add(assets[i]);
                }
            }
        }
    }
    private void Update()
    {
        if(isPressed)
        {
            // After a one-time press, the width shrinks by one unit per second and the object
            // turns off at zero. For example, a width of 2 takes 2 seconds.
            scale -= Time.deltaTime;
            if(scale <= 0)
            {
                scale = 0;
                gameObject.SetActive(false);
            }
            transform.localScale = new Vector3(scale, transform.localScale.y, 1f);
        }

        // downTimer is set to downRate by Trigger and counts down here. Once it goes negative, the
        // normal colour returns.
        downTimer -= Time.deltaTime;
        if (downRate > 0f && downTimer < 0)
        {
            sprRen.color = Color.white;
        }


    }

    IEnumerator Pressed()
    {
        SoundEffectManager.instance.PlaySound(pressSfx);
        timer = 0f;
        perc = 0f;
        // Scales from half size back to full over rate (0.3 s) along the curve. The unclamped lerp
        // lets the curve overshoot. perc reaching 1 allows the next repeat press.
        while (perc < 1)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
            {
                timer = rate;
            }
            perc = timer / rate;
            transform.localScale = Vector2.LerpUnclamped(endScale, startScale, pressedWobble.Evaluate(perc));
            yield return null;
        }
    }

    public void CustomConnect()
    {
        // The objValue slot at updateConnectionIndex acts as a switch: 0 draws no lines.
        if((int)ad.objValue[ad.updateConnectionIndex] == 0)
        {
            return;
        }
        AssetData[] assets = (AssetData[])FindObjectsOfType(typeof(AssetData));
        for (int i = 0; i < assets.Length; i++)
        {
            // Each match gets its own line from this button to the target. The line goes into
            // connectionList and the target into storedConnectionObjects.
            if (assets[i].idIndex == ad.idIndex && assets[i].gameObject != this.gameObject && assets[i].ignoreBeingTriggered == false)
            {
                GameObject line = Instantiate(ad.linerenderPrefab, transform.position, Quaternion.identity);
                ad.connectionList.Add(line);
                line.GetComponent<LineRenderer>().SetPosition(0, transform.position);
                line.GetComponent<LineRenderer>().SetPosition(1, assets[i].transform.position);
                ad.storedConnectionObjects.Add(assets[i].gameObject);
            }
        }
    }

    public void EditorCheckInteractables()
    {
        // The list is cleared first, so repeated calls do not add duplicates.
        listOfInteractables.Clear();
        InteractBase[] assets = (InteractBase[])FindObjectsOfType(typeof(InteractBase));
        for (int i = 0; i < assets.Length; i++)
        {
            if (assets[i].GetComponent<AssetData>().idIndex == ad.idIndex && assets[i].GetComponent<AssetData>() != ad && ad.idIndex != 0 && assets[i].GetComponent<AssetData>().ignoreBeingTriggered == false)
            {
                listOfInteractables.Add(assets[i]);
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        Debug.Log("COLLIGNIN WITH SOMETHING");
        // Only colliders on layers 9 or 20 press the button.
        if (other.gameObject.layer == 9 || other.gameObject.layer == 20)
        {
            Trigger();
        }
    }

    public override void Trigger()
    {
        // A repeatable press needs the last wobble finished and the cooldown over. A one-time
        // press fires only once, because isPressed, once set, also starts the shrink in Update.
        if (oneTimePress == false && perc >= 1f && downTimer < 0)
        {
            StartCoroutine(Pressed());
            for (int i = 0; i < listOfInteractables.Count; i++)
            {
                listOfInteractables[i].Trigger();
            }
        }
        if (oneTimePress && isPressed == false)
        {
            for (int i = 0; i < listOfInteractables.Count; i++)
            {
                listOfInteractables[i].Trigger();
            }
            isPressed = true;
        }

        // The event is added once, and Save is called only on that first add.
        if (ad.saveIndex > 0 && SaveManager.instance.longLevelEventList.Contains(ad.saveIndex) == false)
        {
            SaveManager.instance.longLevelEventList.Add(ad.saveIndex);
            PlatformScript.instance.Save();
        }

        // This runs after the check above, so the same press still counts. For example, a downRate
        // of 1 then blocks further presses for one second while the button is dark.
        if(downRate > 0f && downTimer < 0)
        {
            sprRen.color = darkColor;
            downTimer = downRate;
        }
    }
}
