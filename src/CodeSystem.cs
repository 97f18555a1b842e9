/*
 * Turns typed unlock codes into saved unlocked items and shows a sliding banner for them.
 * CheckCode reads the entered text and compares it with two codes that codeGen derives from fixed
 * seed strings. On a match it adds the matching Items' ids to SaveManager.instance.unlockedItems.
 * Slide then animates unlockNode in and out and saves through PlatformScript when it finishes,
 * with busyShowingUnlock letting only one banner run at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class CodeSystem : MonoBehaviour
{
    /// <summary>
    /// Set by each Awake, so the last instance to wake wins.
    /// </summary>
    public static CodeSystem instance;
    public CodeGeneration codeGen;
    public TextMeshProUGUI codeStringText;
    public Transform unlockNode;
    public UnityEngine.UI.Image unlockImage;
    public AnimationCurve slideCurve;
    bool busyShowingUnlock;

    string demoLevelsCode = "BeatenAllLevels";
    string demoParCode = "BeatParTime";

    string testCode = "TEST-WHAT-0011";
    Vector2 outPos = new Vector2(400, 0);
    Vector2 inPos = new Vector2(240, 0);

    [Header("Unlocks")]
    public Item demoLevelUnlock;
    public Item[] demoParUnlock;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        codeGen.GetCode(demoLevelsCode);
        codeGen.GetCode(demoParCode);
    }

    public void CheckCode() {

        string str = codeStringText.text;
        // Carriage returns become spaces before matching. The test is a substring check, so extra
        // text around a code still matches.
        str = str.Replace('\r', ' ');


        string proLevelCode = codeGen.GetCode(demoLevelsCode);
        string proParCode = codeGen.GetCode(demoParCode);

        if (str.Contains(proLevelCode) && !SaveManager.instance.unlockedItems.Contains(demoLevelUnlock.itemId))
        {
            
            SaveManager.instance.unlockedItems.Add(demoLevelUnlock.itemId);
            if (!busyShowingUnlock) {
                unlockImage.sprite = demoLevelUnlock.itemSprite;
                StartCoroutine(Slide());
            }
        }

        // Every par item not yet unlocked is added. StartCoroutine runs Slide up to its first
        // yield, which already sets busyShowingUnlock, so only the first new item shows its
        // sprite.
        if (str.Contains(proParCode))
        {
            for (int i = 0; i < demoParUnlock.Length; i++)
            {
                if (!SaveManager.instance.unlockedItems.Contains(demoParUnlock[i].itemId))
                {
                    
                    SaveManager.instance.unlockedItems.Add(demoParUnlock[i].itemId);
                    if (!busyShowingUnlock)
                    {
                        unlockImage.sprite = demoParUnlock[i].itemSprite;
                        StartCoroutine(Slide());
                    }
                }
            }

            
        }
    }

    /// <summary>
    /// Slides the banner from outPos to inPos over 0.4 seconds, holds for 4 seconds, slides back,
    /// then saves. Unlocks added while it runs are saved by this same Save call.
    /// </summary>
    IEnumerator Slide() {
        busyShowingUnlock = true;

        float timer = 0;
        float perc = 0;

        while (perc < 1)
        {
            timer += Time.deltaTime;
            if (timer >= 0.4f)
            {
                timer = 0.4f;
            }

            // For example, 0.1 seconds in, perc is 0.25. LerpUnclamped lets a curve value above 1
            // overshoot inPos. Scaled time drives both slides and the wait, so with Time.timeScale
            // at 0 the banner does not move.
            perc = timer / 0.4f;

            unlockNode.transform.localPosition = new Vector3(Vector2.LerpUnclamped(outPos, inPos, slideCurve.Evaluate(perc)).x, Vector2.LerpUnclamped(outPos, inPos, slideCurve.Evaluate(perc)).y, 0);

            yield return null;
        }

        timer = 0;
        perc = 0;

        yield return new WaitForSeconds(4);

        while (perc < 1)
        {
            timer += Time.deltaTime;
            if (timer >= 0.4f)
            {
                timer = 0.4f;
            }

            perc = timer / 0.4f;

            unlockNode.transform.localPosition = new Vector3(Vector2.LerpUnclamped(inPos, outPos, slideCurve.Evaluate(perc)).x, Vector2.LerpUnclamped(inPos, outPos, slideCurve.Evaluate(perc)).y, 0);

            yield return null;
        }

        PlatformScript.instance.Save();


        busyShowingUnlock = false;

    }

}
