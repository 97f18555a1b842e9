/*
 * At Start, creates a child sprite showing spinSprite and registers it in HoldChildren. Each frame
 * it pins the child 7.5 units above this object, draws it one sorting order in front, spins it,
 * and hides it while AssetData objValue[2] is nonzero.
 */
using UnityEngine;

public class WindmillScript : MonoBehaviour 
{
	AssetData ad;
	public Sprite spinSprite;
	GameObject childObj;
	SpriteRenderer sprRen;
	SpriteRenderer childSprRen;
	/// <summary>
	/// Degrees per second around z, so one full turn takes 12 seconds.
	/// </summary>
	private float spinValue = 30;
	// Use this for initialization
	void Start () 
	{
		ad = GetComponent<AssetData>();
		sprRen = GetComponent<SpriteRenderer>();
		GameObject obj = new GameObject();
		obj.AddComponent<SpriteRenderer>();
		childSprRen = obj.GetComponent<SpriteRenderer>();
		childSprRen.sprite = spinSprite;
		obj.transform.localScale = Vector3.one;
		obj.transform.SetParent(transform);
		GetComponent<HoldChildren>().children.Add(obj.transform);
		childObj = obj;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(childSprRen != null)
		{
			// The scale and position are reapplied every frame, so the child follows this object
			// whatever its parent's transform does.
			childObj.transform.localScale = Vector3.one;
			childObj.transform.position = new Vector2(transform.position.x, transform.position.y + 7.5f);
			childSprRen.sortingOrder = sprRen.sortingOrder + 1;
			childObj.transform.Rotate(0,0,spinValue * Time.deltaTime);
			if(ad.objValue[2] != 0)
			{
				childSprRen.enabled = false;
				
			}
			else
			{
				childSprRen.enabled = true;
				
			}
		}
	}
}
