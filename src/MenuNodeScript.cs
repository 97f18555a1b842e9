/*
 * Groups a menu node's MenuScaler children into navigable and non-navigable lists in Awake and can
 * stack them vertically. ScaleChildren grows or shrinks every child over 0.2 s of unscaled time
 * and moves button texts under their buttons for the animation. After a grow, it re-highlights the
 * current entry of whichever menu singleton exists. LateUpdate eases moveNode toward targetMove,
 * and ResetNode snaps it back to origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuNodeScript : MonoBehaviour
{
    public AnimationCurve scaleUpCurve;
    public AnimationCurve scaleDownCurve;

    public bool horizontalNavigation;
    public bool verticalNavigation;

    private float timer;
    /// <summary>
    /// Animation length in seconds of unscaled time used by ScaleChildren.
    /// </summary>
    private float rate = 0.2f;
    private float perc;

    private Vector2 startSize;
    private Vector2 endSize;

    /// <summary>
    /// Vertical gap between stacked entries when sortTextsPosition is set.
    /// </summary>
    public float ySortDistance = 35;

    /// <summary>
    /// Filled by SetupMe. Entries flagged ignoreNavigation go to nonNavChildren, which is scaled
    /// along but never gets the text or allowedToScale handling.
    /// </summary>
    public List<MenuScaler> myScalerChildren = new List<MenuScaler>();
    public List<MenuScaler> nonNavChildren = new List<MenuScaler>();

    [Space]
    public bool moveCheck;
    public Transform moveNode;
    public Vector3 targetMove;

    public bool sortTextsPosition;

    [Header("Console")]
    public MenuScaler[] buttonsToIgnoreOnConsole;
    /// <summary>
    /// SetupMe removes these from navigation and shrinks them to zero scale.
    /// </summary>
    public MenuScaler[] ignoreOutsideOfSteam;

    private bool usingSteam;

    /// <summary>
    /// Awake runs before any Start, so both lists are ready before other scripts' Start reads them.
    /// </summary>
    private void Awake()
    {
        SetupMe();
    }
    void RemoveOnConsole()
    {
    }
    /// <summary>
    /// Hides each navigable child at zero scale and detaches it to the scene root before clearing
    /// the list. nonNavChildren is left as it is.
    /// </summary>
    public void EmptyMyChildren()
    {
        if(myScalerChildren.Count > 0)
        {
            for (int i = 0; i < myScalerChildren.Count; i++)
            {
                myScalerChildren[i].transform.localScale = Vector3.zero;
                myScalerChildren[i].transform.SetParent(null);
            }
        }
        myScalerChildren.Clear();
    }
    /// <summary>
    /// Clearing first means a repeat call rebuilds the lists instead of appending duplicates. Only
    /// active children are found, and this object's own MenuScaler counts too.
    /// </summary>
    public void SetupMe()
    {
        #region New Checks
        RemoveOnConsole();
        
        myScalerChildren.Clear();
        nonNavChildren.Clear();

        MenuScaler[] childScalers = GetComponentsInChildren<MenuScaler>();
        for (int i = 0; i < childScalers.Length; i++)
        {
            if (!childScalers[i].ignoreNavigation)
            {
                myScalerChildren.Add(childScalers[i]);
            }
            else
            {
                nonNavChildren.Add(childScalers[i]);
            }
        }
        for (int i = 0; i < ignoreOutsideOfSteam.Length; i++)
        {
            if (myScalerChildren.Contains(ignoreOutsideOfSteam[i]))
            {
                myScalerChildren.Remove(ignoreOutsideOfSteam[i]);
            }
            ignoreOutsideOfSteam[i].transform.localScale = Vector3.zero;
        }
        #endregion
        #region Sorting Text Positions
        // Stacks entries downward from the first entry's y in steps of ySortDistance, keeping each
        // x. A first entry at y 100 with distance 35 gives 100, 65, 30. Entries marked
        // ignoreRearrange keep their place and use no slot.
        if (sortTextsPosition && myScalerChildren.Count > 0)
        {
            Vector2 startPos = myScalerChildren[0].transform.localPosition;
            for (int i = 0; i < myScalerChildren.Count; i++)
            {
                if (myScalerChildren[i] != null && !myScalerChildren[i].ignoreRearrange)
                {
                    myScalerChildren[i].transform.localPosition = new Vector2(myScalerChildren[i].transform.localPosition.x, startPos.y);
                    startPos.y -= ySortDistance;
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// moveNode must be assigned. Clearing targetMove stops LateUpdate from easing it away again,
    /// and every scaler under moveNode is set back to its non-selected curve.
    /// </summary>
    public void ResetNode()
    {
        moveNode.localPosition = Vector2.zero;
        targetMove = Vector2.zero;
        Debug.Log("Resetting move");
        MenuScaler[] scalersToReset = moveNode.GetComponentsInChildren<MenuScaler>();
        for (int i = 0; i < scalersToReset.Length; i++)
        {
            scalersToReset[i].SetCurve(scalersToReset[i].nonSelectedCurve, true);
        }
    }
    void LateUpdate()
    {
        if (moveCheck)
        {
            // Lerping by 5 times deltaTime covers that fraction of the remaining distance each
            // frame, about 8% at 60 fps, so the motion slows as it arrives.
            moveNode.localPosition = Vector2.Lerp(moveNode.localPosition, targetMove, 5 * Time.deltaTime);
        }
    }
    /// <summary>
    /// The curve is compared by reference: scaleUpCurve grows children from 0 to 1, and any other
    /// curve shrinks them from 1 to 0.
    /// </summary>
    public IEnumerator ScaleChildren(AnimationCurve myCurve)
    {
        if (myCurve == scaleUpCurve)
        {
            startSize = Vector2.zero;
            endSize = Vector2.one;
            // A grow starts only after a 0.1 s real-time wait.
            yield return new WaitForSecondsRealtime(0.1f);
        }
        else
        {
            if (myScalerChildren.Count > 0)
            {
                for (int i = 0; i < myScalerChildren.Count; i++)
                {
                    if (myScalerChildren[i] != null)
                    {
                        // allowedToScale stays off until a grow completes. Children whose x and y
                        // both differ from 1 snap to full size so the shrink starts from one, and
                        // button texts are pulled under their buttons to shrink with them.
                        myScalerChildren[i].allowedToScale = false;
                        if (myScalerChildren[i].transform.localScale.x != 1 && myScalerChildren[i].transform.localScale.y != 1)
                        {
                            myScalerChildren[i].transform.localScale = Vector3.one;
                        }
                        if (myScalerChildren[i].GetComponent<MenuButton>() != null)
                        {
                            myScalerChildren[i].GetComponent<MenuButton>().FindMyChild();
                        }
                    }
                }
            }
            startSize = Vector2.one;
            endSize = Vector2.zero;
        }
        timer = 0;
        perc = 0;
        // The index steps back after each removal, so the entry moved into its place is checked too.
        for (int i = 0; i < myScalerChildren.Count; i++)
        {
            if (myScalerChildren[i] == null)
            {
                myScalerChildren.RemoveAt(i--);
                Debug.Log("Removed an empty child");
            }
        }
        // timer is clamped at rate, so perc reaches exactly 1 and the loop ends after that frame.
        // Unscaled time lets it run while timeScale is 0, and LerpUnclamped lets curve values
        // outside 0..1 overshoot.
        while (perc < 1)
        {
            timer += Time.unscaledDeltaTime;
            if (timer >= rate)
            {
                timer = rate;
            }
            perc = timer / rate;
            for (int i = 0; i < myScalerChildren.Count; i++)
            {
                if (myScalerChildren[i] != null)
                {
                    myScalerChildren[i].transform.localScale = Vector2.LerpUnclamped(startSize, endSize, myCurve.Evaluate(perc));
                }
            }
            for (int i = 0; i < nonNavChildren.Count; i++)
            {
                nonNavChildren[i].transform.localScale = Vector2.LerpUnclamped(startSize, endSize, myCurve.Evaluate(perc));
            }
            yield return null;
        }
        // Every child is set to the exact end size. After a grow, scaling is re-enabled and button
        // texts go back beside their buttons.
        if (myScalerChildren.Count > 0)
        {
            for (int i = 0; i < myScalerChildren.Count; i++)
            {
                if (myScalerChildren[i] != null)
                {
                    myScalerChildren[i].transform.localScale = endSize;
                    if (myCurve == scaleUpCurve)
                    {
                        myScalerChildren[i].allowedToScale = true;
                        if (myScalerChildren[i].GetComponent<MenuButton>() != null)
                        {
                            myScalerChildren[i].GetComponent<MenuButton>().RemoveMyChild();
                        }
                    }
                }
            }
        }
        for (int i = 0; i < nonNavChildren.Count; i++)
        {
            nonNavChildren[i].transform.localScale = endSize;
        }
        // After a grow, the entry at the current index of MainMenu or CustomMenu gets its
        // selectedCurve. Both are checked, so either can be present.
        if (MainMenu.instance != null)
        {
            if (MainMenu.instance.navigationList.Count > 0 && myCurve == scaleUpCurve)
            {
                MainMenu.instance.navigationList[MainMenu.instance.yIndex].GetComponent<MenuScaler>().SetCurve(MainMenu.instance.navigationList[MainMenu.instance.yIndex].GetComponent<MenuScaler>().selectedCurve, false);
            }
        }
        if (CustomMenu.instance != null)
        {
            if (CustomMenu.instance.navigationList.Count > 0 && myCurve == scaleUpCurve)
            {
                CustomMenu.instance.navigationList[CustomMenu.instance.navIndex].GetComponent<MenuScaler>().SetCurve(CustomMenu.instance.navigationList[CustomMenu.instance.navIndex].GetComponent<MenuScaler>().selectedCurve, false);
            }
        }
    }
    /// <summary>
    /// Sets zero scale at once with no animation, leaving allowedToScale and the lists unchanged.
    /// </summary>
    public void InstantScaleToZero()
    {
        for (int i = 0; i < myScalerChildren.Count; i++)
        {
            if (myScalerChildren[i] != null)
            {
                myScalerChildren[i].transform.localScale = Vector3.zero;
            }
        }
        for (int i = 0; i < nonNavChildren.Count; i++)
        {
            nonNavChildren[i].transform.localScale = Vector3.zero;
        }
    }
}
