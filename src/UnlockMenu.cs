/*
 * Runs one player's cosmetics menu: it fills a grid of unlock tiles from the CosmeticHolder lists,
 * moves a cursor over the grid, and equips or buys the selected item. UnlockStart binds the
 * Rewired player and starts the first fill. After that, Update handles the start button and bumper
 * tab switches each frame, then calls CheckUnlockStatus, HorVertNav, ManageClicks and Bumpers in
 * that order. SwapArt and CanShowItem share the index and endOfList fields to walk the current
 * tab's list from the current page's start. Equipping and buying write to SaveManager's outfit
 * data, unlocked ids and token count, and UpdateArt redraws the preview figure from that data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

public class UnlockMenu : MonoBehaviour
{
	/// <summary>
	/// Player slot used for the Rewired player, the SaveManager outfit entry, the controller icon
	/// lookups and the player entry to return to.
	/// </summary>
	public int plIndex;

	/// <summary>
	/// Four leg renderers; entry k shows outfit slot plLegs[k], so UpdateArt needs at least four
	/// entries.
	/// </summary>
	public List<SpriteRenderer> legList = new List<SpriteRenderer>();

	private Player rewiredPlayer;

	public Transform myMenuNode;

	/// <summary>
	/// Tiles in fill order: SwapArt gives them items one after another, and FindItem matches the
	/// cursor's tile against this list by GameObject.
	/// </summary>
	public List<UnlockTile> navList = new List<UnlockTile>();

	/// <summary>
	/// The same tiles grouped into rows, so the cursor can address a tile as
	/// unlockRows[yIndex].rowNav[xIndex].
	/// </summary>
	public List<UnlockRows> unlockRows = new List<UnlockRows>();

	public List<GameObject> tabList = new List<GameObject>();

	/// <summary>
	/// Resting local y of every tab; the selected tab is raised tabUpHeight above it, to 151.
	/// </summary>
	private Vector2 tabOrigin = new Vector2(0f, 140f);

	private float tabUpHeight = 11f;

	[Header("Navigation Menu")]
	public GameObject markerObject;

	private float swapRate = 0.01f;

	public int tabIndex;

	public AnimationCurve navWobble;

	private float swapTimer;

	private float swapPerc;

	/// <summary>
	/// Cleared while SwapArt is filling tiles, so bumpers and page turns cannot start a second fill
	/// over the running one.
	/// </summary>
	private bool allowTabChange = true;

	public int yIndex;

	public int xIndex;

	/// <summary>
	/// Shared cooldown for start, up/down and left/right input; a move is taken only once it drops
	/// below zero.
	/// </summary>
	private float inputDelay;

	public GameObject unlockText;

	public GameObject unlockIcon;

	public GameObject unlockByGameplayText;

	private TextMeshProUGUI unlockedByGameplayTextComp;

	/// <summary>
	/// Set to 0 by UnlockStart; each page starts 15 entries further into the current tab's list.
	/// </summary>
	public int pageIndex = 1;

	public TextMeshProUGUI unlockTextText;

	private LabelLocalization unlockLabel;

	public AnimationCurve xCurve;

	public AnimationCurve yCurve;

	public Transform lbObj;

	public Transform rbObj;

	public GameObject arrowDown;

	public GameObject arrowUp;

	public Text lbIcon;

	public Text rbIcon;

	[Header("Player Parts")]
	public GameObject plNode;

	public SpriteRenderer face;

	public SpriteRenderer box;

	public SpriteRenderer hat;

	public SpriteRenderer uiImage;

	public Vector2 targetPlNodePos;

	private GameObject beardObj;

	/// <summary>
	/// Length in seconds of the bumper squash animation that Bumpers plays through xCurve and
	/// yCurve.
	/// </summary>
	private float rate = 0.15f;

	private float lTimer;

	private float rTimer;

	private float lPerc;

	private float rPerc;

	[Header("Audio")]
	public AudioFiles toggleTabSfx;

	public AudioFiles unlockSfx;

	public AudioFiles equipSfx;

	/// <summary>
	/// Cursor into the current tab's cosmetic list; SwapArt sets it and both SwapArt and
	/// CanShowItem advance it.
	/// </summary>
	private int index;

	/// <summary>
	/// Set by CanShowItem once the cursor has passed the end of the current tab's list, which tells
	/// SwapArt to empty the remaining tiles.
	/// </summary>
	private bool endOfList;

	private void Start()
	{
		// Cached here because CheckUnlockStatus writes text and font on this component every
		// frame.
		unlockedByGameplayTextComp = unlockByGameplayText.GetComponent<TextMeshProUGUI>();
	}

	/// <summary>
	/// Must run before the menu is entered: Update reads input through rewiredPlayer, and
	/// CheckUnlockStatus reads unlockLabel.
	/// </summary>
	public void UnlockStart()
	{
		// A one-second delay, so the start press that opened the menu cannot close it at once.
		inputDelay = 1f;
		unlockLabel = unlockText.GetComponent<LabelLocalization>();
		unlockText.SetActive(false);
		unlockIcon.SetActive(false);
		unlockByGameplayText.SetActive(false);
		rewiredPlayer = ReInput.players.GetPlayer(plIndex);
		pageIndex = 0;
		UpdateArt();
		StartCoroutine(SwapArt());
	}

	private void Update()
	{
		// Moves the cursor marker first among its siblings, so the UI draws it before, and so
		// behind, the tiles.
		markerObject.transform.SetAsFirstSibling();
		// Button glyphs are refreshed every frame from this player's input type, so the bumper
		// icons follow a controller change.
		Font iconFont = AssignControllerTest.instance.GetIconFont(AssignControllerTest.instance.playerInputType[plIndex]);
		rbIcon.font = iconFont;
		lbIcon.font = iconFont;
		rbIcon.text = AssignControllerTest.instance.plIcons[plIndex].iconStrings[6];
		lbIcon.text = AssignControllerTest.instance.plIcons[plIndex].iconStrings[4];
		// Eases the preview figure toward its target, covering 5·deltaTime of the remaining gap
		// each frame (about 8% at 60 fps).
		plNode.transform.position = Vector2.Lerp(plNode.transform.position, targetPlNodePos, 5f * Time.deltaTime);
		// The target y is reset to 21 every frame and raised to 50 below whenever neither menu
		// flag is set, so the figure rests at 21 only while the menu is in use.
		targetPlNodePos = new Vector2(targetPlNodePos.x, 21f);
		if (!MainMenu.instance.insideUnlock && !MainMenu.instance.insideFindOtherPlayers)
		{
			targetPlNodePos = new Vector2(targetPlNodePos.x, 50f);
			return;
		}
		// Input handling below runs only while the unlock menu or the find-players screen is
		// active.
		inputDelay -= Time.deltaTime;
		bool lbDown = rewiredPlayer.GetButtonDown(InputManager.instance.lbInt);
		bool rbDown = rewiredPlayer.GetButtonDown(InputManager.instance.rbInt);
		// Start leaves the menu. From the find-players screen it hands control back to this
		// player's entry; otherwise it slides the unlocks node to (0, 720) and enters the main
		// node. Both paths then save.
		if (rewiredPlayer.GetButtonDown(InputManager.instance.startButton) && inputDelay < 0f)
		{
			Vector2 targetPos = new Vector2(0f, 720f);
			if (MainMenu.instance.insideFindOtherPlayers)
			{
				if (!MainMenu.instance.waitingForParty)
				{
					MainMenu.instance.menuPlayerEntries[plIndex].EnterNav();
				}
				else
				{
					MainMenu.instance.menuPlayerPartyEntries[plIndex].EnterNav();
				}
			}
			else
			{
				MainMenu.instance.insideUnlock = false;
				StartCoroutine(MainMenu.instance.SlideInNode(MainMenu.instance.unlocksNode.gameObject, Vector2.zero, targetPos, 0f));
				MainMenu.instance.EnterNode(MainMenu.instance.mainNode);
				MainMenu.instance.waitingForPlayerTwo = false;
			}
			PlatformScript.instance.Save();
			if (PlatformScript.instance.versionIndex != 5)
			{
				SaveManager.instance.SaveOutfit();
			}
		}
		// Bumpers step the tab within 0..3 and reset to page 0 before refilling. Restarting the
		// bumper timer replays that bumper's squash animation.
		if (lbDown && tabIndex > 0 && allowTabChange)
		{
			tabIndex--;
			pageIndex = 0;
			StartCoroutine(SwapArt());
			lTimer = 0f;
			SoundEffectManager.instance.PlaySound(toggleTabSfx);
		}
		if (rbDown && tabIndex < 3 && allowTabChange)
		{
			tabIndex++;
			pageIndex = 0;
			StartCoroutine(SwapArt());
			rTimer = 0f;
			SoundEffectManager.instance.PlaySound(toggleTabSfx);
		}
		// Each frame the selected tab eases up to tabOrigin.y + tabUpHeight and every other tab
		// eases back to tabOrigin.y, at 5·deltaTime of the gap.
		for (int i = 0; i < tabList.Count; i++)
		{
			if (i != tabIndex)
			{
				Vector2 target = new Vector2(tabList[i].transform.localPosition.x, tabOrigin.y);
				tabList[i].transform.localPosition = Vector2.Lerp(tabList[i].transform.localPosition, target, 5f * Time.deltaTime);
			}
			else
			{
				Vector2 target = new Vector2(tabList[i].transform.localPosition.x, tabOrigin.y + tabUpHeight);
				tabList[i].transform.localPosition = Vector2.Lerp(tabList[i].transform.localPosition, target, 5f * Time.deltaTime);
			}
		}
		CheckUnlockStatus();
		HorVertNav();
		ManageClicks();
		Bumpers();
	}

	/// <summary>
	/// Each timer climbs to rate and stops there, so the curves run from 0 to 1 over 0.15 s after a
	/// press; at 0.075 s they are sampled at 0.5. The right bumper's x scale is negated to mirror
	/// the left one.
	/// </summary>
	private void Bumpers()
	{
		lTimer += Time.deltaTime;
		if (lTimer >= rate)
		{
			lTimer = rate;
		}
		lPerc = lTimer / rate;
		lbObj.transform.localScale = new Vector2(xCurve.Evaluate(lPerc), yCurve.Evaluate(lPerc));
		rTimer += Time.deltaTime;
		if (rTimer >= rate)
		{
			rTimer = rate;
		}
		rPerc = rTimer / rate;
		rbObj.transform.localScale = new Vector2(xCurve.Evaluate(rPerc) * -1f, yCurve.Evaluate(rPerc));
	}

	/// <summary>
	/// Fills each tile in turn. A tile takes the next entry that CanShowItem accepts; a rejected
	/// entry costs one frame before the retry. Once the list runs out, the tile gets SwapDown and
	/// no item. Tiles left without an item are greyed afterwards.
	/// </summary>
	private IEnumerator SwapArt()
	{
		allowTabChange = false;
		// The fill starts at the raw list position pageIndex·15, so page 2 begins at entry 30,
		// counting hidden entries too.
		index = pageIndex * 15;
		int i = 0;
		while (i < navList.Count)
		{
			endOfList = false;
			// Cleared first, so the grey pass and CheckUnlockStatus treat a tile that gets no item
			// as empty.
			navList[i].myItem = null;
			while (true)
			{
				if (CanShowItem(index))
				{
					StartCoroutine(navList[i].Swap(index));
					index++;
					break;
				}
				if (endOfList)
				{
					StartCoroutine(navList[i].SwapDown());
					break;
				}
				yield return null;
			}
			yield return new WaitForSeconds(0.01f);
			i++;
		}
		for (int j = 0; j < navList.Count; j++)
		{
			if (navList[j].myItem == null)
			{
				navList[j].GetComponent<Image>().color = Color.gray;
			}
		}
		allowTabChange = true;
		yield break;
	}

	/// <summary>
	/// Checks list entry itemIndex for the current tab. An entry is shown if it is not flagged
	/// hiddenIfNowOwned, or if it is flagged and its id is among the unlocked items. A rejection
	/// also advances the shared index, which is how SwapArt's retry reaches the next entry.
	/// </summary>
	private bool CanShowItem(int itemIndex)
	{
		if ((tabIndex == 0 && itemIndex < CosmeticHolder.instance.legSprites.Count && !CosmeticHolder.instance.legSprites[itemIndex].hiddenIfNowOwned) || (tabIndex == 0 && itemIndex < CosmeticHolder.instance.legSprites.Count && CosmeticHolder.instance.legSprites[itemIndex].hiddenIfNowOwned && SaveManager.instance.unlockedItems.Contains(CosmeticHolder.instance.legSprites[itemIndex].itemId)))
		{
			return true;
		}
		// An index past the end of the tab's list raises endOfList; SwapArt then empties the tile
		// instead of retrying.
		if (tabIndex == 0 && itemIndex >= CosmeticHolder.instance.legSprites.Count)
		{
			endOfList = true;
		}
		if ((tabIndex == 1 && itemIndex < CosmeticHolder.instance.faceItems.Count && !CosmeticHolder.instance.faceItems[itemIndex].hiddenIfNowOwned) || (tabIndex == 1 && itemIndex < CosmeticHolder.instance.faceItems.Count && CosmeticHolder.instance.faceItems[itemIndex].hiddenIfNowOwned && SaveManager.instance.unlockedItems.Contains(CosmeticHolder.instance.faceItems[itemIndex].itemId)))
		{
			return true;
		}
		if (tabIndex == 1 && itemIndex >= CosmeticHolder.instance.faceItems.Count)
		{
			endOfList = true;
		}
		if ((tabIndex == 2 && itemIndex < CosmeticHolder.instance.boxSprites.Count && !CosmeticHolder.instance.boxSprites[itemIndex].hiddenIfNowOwned) || (tabIndex == 2 && itemIndex < CosmeticHolder.instance.boxSprites.Count && CosmeticHolder.instance.boxSprites[itemIndex].hiddenIfNowOwned && SaveManager.instance.unlockedItems.Contains(CosmeticHolder.instance.boxSprites[itemIndex].itemId)))
		{
			return true;
		}
		if (tabIndex == 2 && itemIndex >= CosmeticHolder.instance.boxSprites.Count)
		{
			endOfList = true;
		}
		if ((tabIndex == 3 && itemIndex < CosmeticHolder.instance.hatSprites.Count && !CosmeticHolder.instance.hatSprites[itemIndex].hiddenIfNowOwned) || (tabIndex == 3 && itemIndex < CosmeticHolder.instance.hatSprites.Count && CosmeticHolder.instance.hatSprites[itemIndex].hiddenIfNowOwned && SaveManager.instance.unlockedItems.Contains(CosmeticHolder.instance.hatSprites[itemIndex].itemId)))
		{
			return true;
		}
		if (tabIndex == 3 && itemIndex >= CosmeticHolder.instance.hatSprites.Count)
		{
			endOfList = true;
		}
		if ((tabIndex == 4 && itemIndex < CosmeticHolder.instance.uiSprites.Count && !CosmeticHolder.instance.uiSprites[itemIndex].hiddenIfNowOwned) || (tabIndex == 4 && itemIndex < CosmeticHolder.instance.uiSprites.Count && CosmeticHolder.instance.uiSprites[itemIndex].hiddenIfNowOwned && SaveManager.instance.unlockedItems.Contains(CosmeticHolder.instance.uiSprites[itemIndex].itemId)))
		{
			return true;
		}
		if (tabIndex == 4 && itemIndex >= CosmeticHolder.instance.uiSprites.Count)
		{
			endOfList = true;
		}
		index++;
		return false;
	}

	/// <summary>
	/// Rebuilds the preview figure from this player's saved outfit. Any saved id that is not
	/// unlocked is swapped for a fixed fallback id for that slot. The ui id is fixed at 8 rather
	/// than read from the outfit. A renderer with no matching id in its list keeps its previous
	/// sprite.
	/// </summary>
	private void UpdateArt()
	{
		int boxId = SaveManager.instance.outfitDatas[plIndex].plBox;
		int faceId = SaveManager.instance.outfitDatas[plIndex].plFace;
		int hatId = SaveManager.instance.outfitDatas[plIndex].plHat;
		int uiId = 8;
		int legId0 = SaveManager.instance.outfitDatas[plIndex].plLegs[0];
		int legId1 = SaveManager.instance.outfitDatas[plIndex].plLegs[1];
		int legId2 = SaveManager.instance.outfitDatas[plIndex].plLegs[2];
		int legId3 = SaveManager.instance.outfitDatas[plIndex].plLegs[3];
		if (!SaveManager.instance.unlockedItems.Contains(boxId))
		{
			boxId = 19;
		}
		if (!SaveManager.instance.unlockedItems.Contains(faceId))
		{
			faceId = 23;
		}
		if (!SaveManager.instance.unlockedItems.Contains(hatId))
		{
			hatId = 31;
		}
		if (!SaveManager.instance.unlockedItems.Contains(legId0))
		{
			legId0 = 48;
		}
		if (!SaveManager.instance.unlockedItems.Contains(legId1))
		{
			legId1 = 56;
		}
		if (!SaveManager.instance.unlockedItems.Contains(legId2))
		{
			legId2 = 57;
		}
		if (!SaveManager.instance.unlockedItems.Contains(legId3))
		{
			legId3 = 58;
		}
		for (int i = 0; i < CosmeticHolder.instance.boxSprites.Count; i++)
		{
			if (CosmeticHolder.instance.boxSprites[i].itemId == boxId)
			{
				box.sprite = CosmeticHolder.instance.boxSprites[i].itemSprite;
				box.sharedMaterial = CosmeticHolder.instance.boxSprites[i].itemMat;
			}
		}
		// One pass over the leg list fills all four leg renderers. Two slots with the same id both
		// get that sprite.
		for (int j = 0; j < CosmeticHolder.instance.legSprites.Count; j++)
		{
			if (CosmeticHolder.instance.legSprites[j].itemId == legId0)
			{
				legList[0].sprite = CosmeticHolder.instance.legSprites[j].itemSprite;
				legList[0].sharedMaterial = CosmeticHolder.instance.legSprites[j].itemMat;
			}
			if (CosmeticHolder.instance.legSprites[j].itemId == legId1)
			{
				legList[1].sprite = CosmeticHolder.instance.legSprites[j].itemSprite;
				legList[1].sharedMaterial = CosmeticHolder.instance.legSprites[j].itemMat;
			}
			if (CosmeticHolder.instance.legSprites[j].itemId == legId2)
			{
				legList[2].sprite = CosmeticHolder.instance.legSprites[j].itemSprite;
				legList[2].sharedMaterial = CosmeticHolder.instance.legSprites[j].itemMat;
			}
			if (CosmeticHolder.instance.legSprites[j].itemId == legId3)
			{
				legList[3].sprite = CosmeticHolder.instance.legSprites[j].itemSprite;
				legList[3].sharedMaterial = CosmeticHolder.instance.legSprites[j].itemMat;
			}
		}
		for (int k = 0; k < CosmeticHolder.instance.faceItems.Count; k++)
		{
			if (CosmeticHolder.instance.faceItems[k].itemId == faceId)
			{
				face.sprite = CosmeticHolder.instance.faceItems[k].faceSprites[0];
				face.sharedMaterial = CosmeticHolder.instance.faceItems[k].itemMat;
				// The old beard is removed only when a face matches. A matched face without a
				// beard prefab therefore leaves the figure beardless.
				if (beardObj != null)
				{
					Destroy(beardObj);
				}
				if (CosmeticHolder.instance.faceItems[k].beard != null)
				{
					GameObject beard = Instantiate(CosmeticHolder.instance.faceItems[k].beard, Vector2.zero, Quaternion.identity);
					beard.transform.SetParent(plNode.transform);
					beard.transform.localPosition = Vector2.zero;
					beardObj = beard;
					// Tail scripts in the new beard are pointed at plNode, which is the beard's
					// parent.
					TailScript[] tails = beard.GetComponentsInChildren<TailScript>();
					for (int l = 0; l < tails.Length; l++)
					{
						tails[l].obj = plNode.transform;
					}
				}
			}
		}
		for (int m = 0; m < CosmeticHolder.instance.hatSprites.Count; m++)
		{
			if (CosmeticHolder.instance.hatSprites[m].itemId == hatId)
			{
				hat.sprite = CosmeticHolder.instance.hatSprites[m].itemSprite;
				hat.sharedMaterial = CosmeticHolder.instance.hatSprites[m].itemMat;
			}
		}
		for (int n = 0; n < CosmeticHolder.instance.uiSprites.Count; n++)
		{
			if (CosmeticHolder.instance.uiSprites[n].itemId == uiId)
			{
				uiImage.sprite = CosmeticHolder.instance.uiSprites[n].itemSprite;
			}
		}
	}

	private void HorVertNav()
	{
		float vertical = rewiredPlayer.GetAxis(InputManager.instance.verticalInt);
		float horizontal = rewiredPlayer.GetAxis(InputManager.instance.horizontalInt);
		// Positive vertical input moves up a row. Moving above row 0 turns back a page and lands
		// on its last row. On page 0, or while a fill is running, the cursor stays at row 0.
		if (vertical > 0.2f && inputDelay < 0f)
		{
			yIndex--;
			// A page turns only once the last fill is done (allowTabChange), as a tab does.
			if (yIndex < 0 && pageIndex > 0 && allowTabChange)
			{
				yIndex = unlockRows.Count - 1;
				pageIndex--;
				StartCoroutine(SwapArt());
			}
			else if (yIndex < 0)
			{
				yIndex = 0;
			}
			inputDelay = 0.2f;
		}
		else if (vertical < -0.2f && inputDelay < 0f)
		{
			yIndex++;
			int maxPage = FindMaxPages();
			if (yIndex >= unlockRows.Count && pageIndex < maxPage && allowTabChange)
			{
				pageIndex++;
				yIndex = 0;
				StartCoroutine(SwapArt());
			}
			else if (yIndex >= unlockRows.Count)
			{
				yIndex = unlockRows.Count - 1;
			}
			inputDelay = 0.2f;
		}
		// The arrows show whether more pages exist: the down arrow appears while pages remain
		// after this one, and the up arrow appears on any page past 0.
		int lastPage = FindMaxPages();
		if (pageIndex < lastPage)
		{
			arrowDown.SetActive(true);
		}
		else
		{
            arrowDown.SetActive(false);
        }
		if (pageIndex == 0)
		{
			arrowUp.SetActive(false);
		}
		else
		{
            arrowUp.SetActive(true);
        }
		// Sideways moves count only while vertical input is inside the ±0.2 dead zone, so a
		// diagonal push moves just the row. xIndex stays within the current row's tile count.
		if (horizontal > 0.2f && vertical < 0.2f && vertical > -0.2f && inputDelay < 0f && xIndex < unlockRows[yIndex].rowNav.Count - 1)
		{
			xIndex++;
			inputDelay = 0.2f;
		}
		else if (horizontal < -0.2f && vertical < 0.2f && vertical > -0.2f && inputDelay < 0f && xIndex > 0)
		{
			xIndex--;
			inputDelay = 0.2f;
		}
		markerObject.transform.localPosition = new Vector2(unlockRows[yIndex].rowNav[xIndex].transform.localPosition.x, unlockRows[yIndex].rowNav[xIndex].transform.localPosition.y);
	}

	/// <summary>
	/// The last page's index, 15 items a page: 31 items give 2, 30 give 1.
	/// </summary>
	private int FindMaxPages()
	{
		float lastPage = 0f;
		if (tabIndex == 0)
		{
			// Integer division happens before the value is stored in the float, so the last page
			// is floor((count − 1) / 15). For tab 4 none of these branches runs and the result is
			// 0.
			lastPage = (CosmeticHolder.instance.legSprites.Count - 1) / 15;
		}
		if (tabIndex == 1)
		{
			lastPage = (CosmeticHolder.instance.faceItems.Count - 1) / 15;
		}
		if (tabIndex == 2)
		{
			lastPage = (CosmeticHolder.instance.boxSprites.Count - 1) / 15;
		}
		if (tabIndex == 3)
		{
			lastPage = (CosmeticHolder.instance.hatSprites.Count - 1) / 15;
		}
		lastPage = Mathf.Ceil(lastPage);
		return (int)lastPage;
	}

	/// <summary>
	/// Picks one of three captions for the tile under the cursor. An unlocked item hides them all.
	/// A locked item that can be bought shows the cost line. Any other locked item shows the
	/// find-item text. A tile with no item hides them all.
	/// </summary>
	private void CheckUnlockStatus()
	{
		if (unlockRows[yIndex].rowNav[xIndex].unlocked)
		{
            unlockIcon.SetActive(false);
            unlockText.SetActive(false);
			unlockByGameplayText.SetActive(false);
		}
		else if (!unlockRows[yIndex].rowNav[xIndex].unlocked && unlockRows[yIndex].rowNav[xIndex].myItem != null && unlockRows[yIndex].rowNav[xIndex].myItem.canBeUnlocked)
		{
            unlockIcon.SetActive(true);
            unlockText.SetActive(true);
			// The cost line is the localized label followed by the item's unlockCost; carriage
			// returns in it become spaces.
			string text = unlockLabel.translatedText + unlockRows[yIndex].rowNav[xIndex].myItem.unlockCost;
            unlockTextText.text = string.Empty;
            text = text.Replace('\r', ' ');
			unlockTextText.text = text;
			unlockByGameplayText.SetActive(false);
		}
		else
		{
			unlockedByGameplayTextComp.text = TranslationsManager.instance.FindOutput("Menu_FindItem");
			// Language indices 6 to 9 use the alternate TMP font; index 6 is then switched to
			// koreanFont.
			if (SystemSaveSettings.instance.languageIndex == 6 || SystemSaveSettings.instance.languageIndex == 7 || SystemSaveSettings.instance.languageIndex == 8 || SystemSaveSettings.instance.languageIndex == 9)
			{
				unlockedByGameplayTextComp.font = TranslationsManager.instance.tmpAltFont;
			}
			else
			{
				unlockedByGameplayTextComp.font = TranslationsManager.instance.tmpNormalFont;
			}
			if (SystemSaveSettings.instance.languageIndex == 6)
			{
				unlockedByGameplayTextComp.font = TranslationsManager.instance.koreanFont;
			}
			unlockByGameplayText.SetActive(true);
            unlockIcon.SetActive(false);
            unlockText.SetActive(false);
		}
		// A tile with no item falls into the find-item branch above, and this check hides that
		// text again.
		if (unlockRows[yIndex].rowNav[xIndex].myItem == null)
		{
			unlockByGameplayText.SetActive(false);
			unlockIcon.SetActive(false);
			unlockText.SetActive(false);
		}
	}

	/// <summary>
	/// Each face button picks a slot: A gives 0, B gives 1, Y gives 2 and X gives 3. A and B are
	/// swapped when versionIndex is 5. The slot matters only on the legs tab, where it chooses
	/// which of the four legs to replace. Return counts as A only for one fixed input type.
	/// </summary>
	private void ManageClicks()
	{
		bool aDown = rewiredPlayer.GetButtonDown(InputManager.instance.aMenuButton);
		bool bDown = rewiredPlayer.GetButtonDown(InputManager.instance.bMenuButton);
		bool yDown = rewiredPlayer.GetButtonDown(InputManager.instance.yButton);
		bool xDown = rewiredPlayer.GetButtonDown(InputManager.instance.xButton);
		if (aDown || (AssignControllerTest.instance.playerInputType[plIndex] == "ae4830f9-63db-4d4c-90b3-1beb46ecaf49" && Input.GetKeyDown(KeyCode.Return)))
		{
			if (PlatformScript.instance.versionIndex != 5)
			{
				FindItem(0);
			}
			else
			{
				FindItem(1);
			}
			UpdateArt();
		}
		if (bDown)
		{
			if (PlatformScript.instance.versionIndex != 5)
			{
				FindItem(1);
			}
			else
			{
				FindItem(0);
			}
			UpdateArt();
		}
		if (yDown)
		{
			FindItem(2);
			UpdateArt();
		}
		if (xDown)
		{
			FindItem(3);
			UpdateArt();
		}
	}

	/// <summary>
	/// Acts on the tile under the cursor, found in navList by GameObject. If its item is unlocked,
	/// the item is equipped into the current tab's outfit field and the rare check runs. If the
	/// item is locked, buyable and affordable, it is bought.
	/// </summary>
	private void FindItem(int buttonIndex)
	{
		for (int i = 0; i < navList.Count; i++)
		{
			if (navList[i].gameObject == unlockRows[yIndex].rowNav[xIndex].gameObject && unlockRows[yIndex].rowNav[xIndex].myItem != null && unlockRows[yIndex].rowNav[xIndex].unlocked)
			{
				// The i < Count check compares the tile's position in navList, not the item id,
				// with the tab's list length.
				if (tabIndex == 0 && i < CosmeticHolder.instance.legSprites.Count)
				{
					SaveManager.instance.outfitDatas[plIndex].plLegs[buttonIndex] = unlockRows[yIndex].rowNav[xIndex].myItem.itemId;
					SoundEffectManager.instance.PlaySound(equipSfx);
				}
				else if (tabIndex == 1 && i < CosmeticHolder.instance.faceItems.Count)
				{
					SaveManager.instance.outfitDatas[plIndex].plFace = unlockRows[yIndex].rowNav[xIndex].myItem.itemId;
					// Faces play the item's own jumpVoices instead of the shared equip sound.
					SoundEffectManager.instance.PlaySound(unlockRows[yIndex].rowNav[xIndex].myItem.jumpVoices);
				}
				else if (tabIndex == 2 && i < CosmeticHolder.instance.boxSprites.Count)
				{
					SaveManager.instance.outfitDatas[plIndex].plBox = unlockRows[yIndex].rowNav[xIndex].myItem.itemId;
					SoundEffectManager.instance.PlaySound(equipSfx);
				}
				else if (tabIndex == 3 && i < CosmeticHolder.instance.hatSprites.Count)
				{
					SaveManager.instance.outfitDatas[plIndex].plHat = unlockRows[yIndex].rowNav[xIndex].myItem.itemId;
					SoundEffectManager.instance.PlaySound(equipSfx);
				}
				else if (tabIndex == 4 && i < CosmeticHolder.instance.uiSprites.Count)
				{
					SaveManager.instance.outfitDatas[plIndex].plUi = unlockRows[yIndex].rowNav[xIndex].myItem.itemId;
					SoundEffectManager.instance.PlaySound(equipSfx);
				}
				CheckRareStatus();
			}
			else if (navList[i].gameObject == unlockRows[yIndex].rowNav[xIndex].gameObject && unlockRows[yIndex].rowNav[xIndex].myItem != null && !unlockRows[yIndex].rowNav[xIndex].unlocked && unlockRows[yIndex].rowNav[xIndex].myItem.canBeUnlocked && SaveManager.instance.amountOfTokens >= unlockRows[yIndex].rowNav[xIndex].myItem.unlockCost)
			{
				// The id is added to the unlocked set before the tile's Swap runs again for its
				// own index. The cost is then deducted and the game saved.
				SaveManager.instance.unlockedItems.Add(unlockRows[yIndex].rowNav[xIndex].myItem.itemId);
				StartCoroutine(unlockRows[yIndex].rowNav[xIndex].Swap(unlockRows[yIndex].rowNav[xIndex].myIndex));
				Debug.Log("I unlocked an item");
				SoundEffectManager.instance.PlaySound(unlockSfx);
				SaveManager.instance.amountOfTokens -= unlockRows[yIndex].rowNav[xIndex].myItem.unlockCost;
				PlatformScript.instance.Save();
				SendUnlockAnalytics(unlockRows[yIndex].rowNav[xIndex].myItem.itemId);
			}
		}
	}

	private void SendUnlockAnalytics(int itemId)
	{
	}

	/// <summary>
	/// Counts equipped rare items for this player. Legs are counted per slot, so the same rare leg
	/// in all four slots gives 4. The achievement needs four rare legs plus a rare face, hat and
	/// box.
	/// </summary>
	private void CheckRareStatus()
	{
		int rareFaces = 0;
		for (int i = 0; i < CosmeticHolder.instance.faceItems.Count; i++)
		{
			if (CosmeticHolder.instance.faceItems[i].itemId == SaveManager.instance.outfitDatas[plIndex].plFace && CosmeticHolder.instance.faceItems[i].rare)
			{
				rareFaces++;
			}
		}
		int rareHats = 0;
		for (int j = 0; j < CosmeticHolder.instance.hatSprites.Count; j++)
		{
			if (CosmeticHolder.instance.hatSprites[j].itemId == SaveManager.instance.outfitDatas[plIndex].plHat && CosmeticHolder.instance.hatSprites[j].rare)
			{
				rareHats++;
			}
		}
		int rareBoxes = 0;
		for (int k = 0; k < CosmeticHolder.instance.boxSprites.Count; k++)
		{
			if (CosmeticHolder.instance.boxSprites[k].itemId == SaveManager.instance.outfitDatas[plIndex].plBox && CosmeticHolder.instance.boxSprites[k].rare)
			{
				rareBoxes++;
			}
		}
		int rareLegs = 0;
		for (int l = 0; l < CosmeticHolder.instance.legSprites.Count; l++)
		{
			for (int m = 0; m < SaveManager.instance.outfitDatas[plIndex].plLegs.Count; m++)
			{
				if (CosmeticHolder.instance.legSprites[l].itemId == SaveManager.instance.outfitDatas[plIndex].plLegs[m] && CosmeticHolder.instance.legSprites[l].rare)
				{
					rareLegs++;
				}
			}
		}
		if (rareLegs >= 4 && rareHats >= 1 && rareFaces >= 1 && rareBoxes >= 1)
		{
			Debug.LogError("ALL RARE EQUIPPED");
            AchievementManager.instance.CheckAchievement("AllRare");
		}
	}
}
