/*
 * Places a background sprite and its child sprites, acting only in play mode except for sort
 * orders. In play, Start moves the object under the camera parallax layer chosen by objValue[1].
 * It then orders the children behind it, and Update fans the children out in a line pointing away
 * from the camera. In the editor, Update reapplies the child sort orders every frame. Destroying
 * the object also destroys every child in the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundObject : MonoBehaviour
{
    private AssetData ad;

    public List<Transform> childList = new List<Transform>();

    public bool useParallax;
    private SortOrderCheck mySort;
    private void Awake()
    {
        ad = GetComponent<AssetData>();
        mySort = GetComponent<SortOrderCheck>();
    }

    // Start is called before the first frame update
    void Start()
    {
        if(LevelEditor.instance == null)
        {
            //parent to parallax
            transform.SetParent(CameraScript.instance.parallaxes[((int)ad.objValue[1])].transform);

            // Each child is drawn one step further back than the previous one. For example, an own
            // order of 10 gives children 9, 8 and 7.
            int sort = mySort.sprRen.sortingOrder;
            for(int i = 0; i < childList.Count; i++)
            {
                sort--;
                childList[i].GetComponent<SpriteRenderer>().sortingOrder = sort;
            }
            myCam = Camera.main;
        }
    }

    private void OnDestroy()
    {
        // The children are destroyed here as well, so none are left behind when the object goes
        // away.
        for (int i = 0; i < childList.Count; i++)
        {
            Destroy(childList[i].gameObject);
        }
    }

    private Camera myCam;
    // Update is called once per frame
    void Update()
    {
        if(LevelEditor.instance == null && useParallax)
        {
            // This is the unit direction from the object to the camera, flipped so that it points
            // away. Child i is placed i units along it, so child 0 sits on the object.
            Vector2 offset = (myCam.transform.position - transform.position).normalized;
            offset = offset * -1;
            for (int i = 0; i < childList.Count; i++)
            {
                childList[i].transform.position = new Vector2(transform.position.x + offset.x * i, transform.position.y + offset.y * i);
            }
        }
        if (LevelEditor.instance != null)
        {
            int sort = mySort.sprRen.sortingOrder;
            for (int i = 0; i < childList.Count; i++)
            {
                sort--;
                childList[i].GetComponent<SpriteRenderer>().sortingOrder = sort;
            }
        }
    }
}
