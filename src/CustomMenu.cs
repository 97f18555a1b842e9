/*
 * Runs a controller and keyboard menu with a main node, a custom-levels node and a browse node.
 * EnterExitNode refills navigationList from the entered node's scaler children, highlights the
 * first one, starts the scale-up and scale-down coroutines, and slides the custom-levels and
 * browse panels between the origin and x=2000. Update reads InputManager each frame: the stick
 * moves the highlight, A or Enter presses it or starts a level, X toggles a level in the queue,
 * and B or Escape goes back to previousMenuNode. The level queue is held in two SaveManager lists,
 * one of paths and one of names, kept at the same indices.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using TMPro;
using System.Collections.Generic;
using UnityEngine.UI;

public class CustomMenu : MonoBehaviour
{
	public static CustomMenu instance;

	public DataScript dataScript;

	public ReadFileFromWeb readFromFile;

	[Header("Navigation")]
	public int navIndex;

	/// <summary>
	/// Buttons of the current node. navIndex indexes this list, and on the custom-levels node the
	/// same index also reads customLevelsJasonList and customLevelsNameList, so those three lists
	/// must share one order.
	/// </summary>
	public List<MenuButtonBase> navigationList = new List<MenuButtonBase>();

	public MenuNodeScript previousMenuNode;
	public MenuNodeScript currentMenuNode;

	float myInputDelay;
	/// <summary>
	/// Shared button lockout that counts down each frame. Presses act only while it is below zero,
	/// and each handled press sets it to 1 or 2 seconds.
	/// </summary>
	float myBtnDelay;

	public AnimationCurve scaleUpCurve;
	public AnimationCurve scaleDownCurve;

	float timer;
	float perc;
	Vector2 startSize;
	Vector2 endSize;

	public Transform browseTransform;

	public GameObject customLevelObj;
	public List<MenuButtonBase> customLevelsNav=new List<MenuButtonBase>();
	public int customLevelIndex;

	public Text featureBtnIcon;

	[Header("Download Warnings")]
	public Transform downloadNode;
	/// <summary>
	/// Seconds the download banner takes to slide in.
	/// </summary>
	float rate=4.3f;
	public bool showingDownloadLevels;
	public AnimationCurve dwnCurve;
	public TextMeshProUGUI dwnText;
	Vector2 dwnOutPos=new Vector2(0,-630);
	Vector2 dwnInPos=new Vector2(0,-430);

	[Header("All Nodes")] 
	public MenuNodeScript mainNode,customLevelsNode,browseLevelNode;
	public List<string> customLevelsJasonList=new List<string>();
	public List<string> customLevelsNameList=new List<string>();

	[Header("FallBack")] 
	public Sprite fallBackSprite;

	[Header("Audio")]
	public AudioFiles sfNav;
	public AudioFiles sfConfirm;

	void Awake () 
	{
		instance=this;
	}

	void Start () 
	{
		MusicManager.instance.SetupAmbience(-1,-1,0);
		SaveManager.instance.currentLevelTimer=0;
		SaveManager.instance.customLevelNames.Clear();
		SaveManager.instance.customLevelPath.Clear();
		// Both panels start off-screen at x=2000 and are moved to the origin only when their node
		// is entered.
		customLevelsNode.transform.localPosition=new Vector2(2000,0);
		browseTransform.localPosition=new Vector2(2000,500);
		MenuStart();
		Cursor.visible=true;
	}

	void MenuStart ()
	{
		// EnterExitNode clears and refills navigationList straight after this loop, so what lasts
		// from the loop is scaling being allowed on each main-node child.
		for (int i = 0; i < mainNode.myScalerChildren.Count; i++) 
		{
			navigationList.Add(mainNode.myScalerChildren[i].GetComponent<MenuButtonBase>());
			mainNode.myScalerChildren[i].allowedToScale=true;
		}
		// Null exit node, because nothing is showing yet that would need scaling down.
		EnterExitNode(mainNode,null);
		SaveManager.instance.latestCheckpoint=Vector2.zero;
		SaveManager.instance.Save();
		SaveManager.instance.currentLevel=null;
	}
	
	void Update () 
	{
		myInputDelay-=Time.deltaTime;
		myBtnDelay-=Time.deltaTime;

		if(AssignControllerTest.instance.playerInputType.Count>0)
		{
			Font newFont=AssignControllerTest.instance.GetIconFont(AssignControllerTest.instance.playerInputType[0]);
			featureBtnIcon.text=AssignControllerTest.instance.plIcons[0].iconStrings[2];
			featureBtnIcon.font=newFont;
		}

		if(InputManager.instance.vMove==0)
		{
			myInputDelay=0;
		}

		// Only purely vertical nodes react. A 0.2 dead zone applies, and pushing up lowers the
		// index. The bounds checks keep navIndex within 0 to Count-1, which PositiveNav and
		// NegativeNav rely on.
		if(currentMenuNode.verticalNavigation&&!currentMenuNode.horizontalNavigation)
		{
			if(InputManager.instance.vMove>0.2f&&InputManager.instance.inputDelay<0&&navIndex>0)
			{
				NegativeNav();
			}
			else if(InputManager.instance.vMove<-0.2f&&InputManager.instance.inputDelay<0&&navIndex<navigationList.Count-1)
			{
				PositiveNav();
			}
		}
		// B on the main node locks buttons for 2 seconds and calls SetNewFade with "MainMenu".
		if(InputManager.instance.bBtnDwn&&myBtnDelay<0&&currentMenuNode==mainNode)
		{
			myBtnDelay=2;
			FadeManager.instance.SetNewFade(false,"MainMenu");
		}

		if(InputManager.instance.xBtnDwn && myBtnDelay<0)
		{
			if(currentMenuNode==customLevelsNode)
			{
				// X toggles the highlighted level in the queue. For example, with the queue [a,b],
				// X on b removes index 1 from both lists; X on c then gives [a,c].
				if(!SaveManager.instance.customLevelPath.Contains(customLevelsJasonList[navIndex]))
				{
					SaveManager.instance.customLevelPath.Add(customLevelsJasonList[navIndex]);
					SaveManager.instance.customLevelNames.Add(customLevelsNameList[navIndex]);
					SoundEffectManager.instance.PlaySound(sfConfirm);
				}
				else
				{
					int queued=SaveManager.instance.customLevelPath.IndexOf(customLevelsJasonList[navIndex]);
					SaveManager.instance.customLevelPath.RemoveAt(queued);
					SaveManager.instance.customLevelNames.RemoveAt(queued);
					SoundEffectManager.instance.PlaySound(sfConfirm);
				}
				SetQueueNumber();
			}
			if(currentMenuNode==mainNode&&readFromFile!=null)
			{
				readFromFile.LoadFeaturedLevel();
			}
		}

		if((InputManager.instance.aBtnDwn && myBtnDelay <0) ||(Input.GetKeyDown(KeyCode.Return) && myBtnDelay <0))
		{
			if(currentMenuNode==customLevelsNode)
			{
				SoundEffectManager.instance.PlaySound(sfConfirm);
				if(CanStartLevel())
				{
					// If nothing is queued, the highlighted level is queued alone so that the
					// queue is not empty when the fade to "TestScene" starts.
					if(SaveManager.instance.customLevelPath.Count==0)
					{
						SaveManager.instance.customLevelPath.Add(customLevelsJasonList[navIndex]);
						SaveManager.instance.customLevelNames.Add(customLevelsNameList[navIndex]);
					}
					FadeManager.instance.SetNewFade(false,"TestScene");
				}
				else
				{
					dwnText.text="Download latest Hoplegs update.";
					// StartDownloadText ignores repeated presses while the banner is still
					// sliding.
					StartDownloadText();
				}

			}
			else
			{
				SoundEffectManager.instance.PlaySound(sfConfirm);
				navigationList[navIndex].OnPress();
			}
			// The lockout is also set when the start is refused.
			myBtnDelay=1;
		}

		// The main node is excluded, so its null previousMenuNode is never entered.
		if((InputManager.instance.bBtnDwn&&currentMenuNode!=mainNode&&myBtnDelay<0)||(Input.GetKeyDown(KeyCode.Escape)&&currentMenuNode!=mainNode&&myBtnDelay<0))
		{
			EnterExitNode(previousMenuNode,currentMenuNode);
			myBtnDelay=1;
		}
	}

	string levelJson;

	/// <summary>
	/// Reads and parses the highlighted level's JSON on each press and compares editor versions.
	/// With dataScript.editorVersion 3, a level saved by version 4 returns false, while versions 3
	/// or lower return true. Read and parse errors are not caught here.
	/// </summary>
	bool CanStartLevel()
	{
		levelJson=File.ReadAllText(customLevelsJasonList[navIndex]);
		LevelData myData=JsonUtility.FromJson<LevelData>(levelJson);

		if(dataScript.editorVersion<myData.editorVersion)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Hides every queue box by scaling it to zero, then shows the box of each button whose path
	/// equals queue entry j, labelled j+1. With the queue [a,c], a shows 1 and c shows 2. Every
	/// button must carry a LevelSelectScript.
	/// </summary>
	void SetQueueNumber()
	{

		for (int i = 0; i < navigationList.Count; i++) 
		{
			navigationList[i].GetComponent<LevelSelectScript>().queueBox.transform.localScale=Vector2.zero;
			for (int j = 0; j < SaveManager.instance.customLevelPath.Count; j++) 
			{
				if(navigationList[i].GetComponent<LevelSelectScript>().pathToCustomLevel==SaveManager.instance.customLevelPath[j])
				{
					navigationList[i].GetComponent<LevelSelectScript>().queueText.text=(j+1).ToString();
					navigationList[i].GetComponent<LevelSelectScript>().queueBox.transform.localScale=Vector2.one;
					navigationList[i].GetComponent<LevelSelectScript>().queueText.transform.localScale=Vector2.one;
				}
			}
		}
	}

	/// <summary>
	/// Swaps the selected curve to the next button and resets InputManager's delay to throttle
	/// stick repeat. On moveCheck nodes it also shifts targetMove.y by ySortDistance to scroll the
	/// list. The caller guarantees that navIndex is below Count-1.
	/// </summary>
	void PositiveNav()
	{
		navigationList[navIndex].GetComponent<MenuScaler>().SetCurve(navigationList[navIndex].GetComponent<MenuScaler>().nonSelectedCurve,false);
		navIndex++;
		navigationList[navIndex].GetComponent<MenuScaler>().SetCurve(navigationList[navIndex].GetComponent<MenuScaler>().selectedCurve,false);
		InputManager.instance.ResetInputDelay();
		SoundEffectManager.instance.PlaySound(sfNav);
		if(currentMenuNode.moveCheck)
		{
			currentMenuNode.targetMove.y+=currentMenuNode.ySortDistance;
			Debug.Log("PosNAv");
		}
	}

	/// <summary>
	/// Mirror of PositiveNav. The caller guarantees that navIndex is above 0.
	/// </summary>
	void NegativeNav()
	{
		navigationList[navIndex].GetComponent<MenuScaler>().SetCurve(navigationList[navIndex].GetComponent<MenuScaler>().nonSelectedCurve,false);
		navIndex--;
		navigationList[navIndex].GetComponent<MenuScaler>().SetCurve(navigationList[navIndex].GetComponent<MenuScaler>().selectedCurve,false);
		InputManager.instance.ResetInputDelay();
		SoundEffectManager.instance.PlaySound(sfNav);
		if(currentMenuNode.moveCheck)
		{
			currentMenuNode.targetMove.y-=currentMenuNode.ySortDistance;
			Debug.Log("NegNAv");
		}
	}

	public void EnterExitNode(MenuNodeScript enterNode, MenuNodeScript exitNode)
	{
		navIndex=0;
		navigationList.Clear();

		for (int i = 0; i < enterNode.myScalerChildren.Count; i++) 
		{
			navigationList.Add(enterNode.myScalerChildren[i].GetComponent<MenuButtonBase>());
		}

		currentMenuNode=enterNode;
		// Must follow the assignment of currentMenuNode, because ManagePreviousNode reads it.
		ManagePreviousNode();

		StartCoroutine(enterNode.ScaleChildren(enterNode.scaleUpCurve));
		if(exitNode!=null)
		{
			StartCoroutine(exitNode.ScaleChildren(exitNode.scaleDownCurve));
		}
		if(enterNode==customLevelsNode)
		{
			customLevelsNode.transform.localPosition=Vector2.zero;

		}
		if(exitNode==customLevelsNode)
		{
			customLevelsNode.transform.localPosition=new Vector2(2000,0);
			// Leaving the custom-levels node destroys its generated level buttons.
			EmptyLevelNav();
		}
		if(enterNode==browseLevelNode)
		{
			browseTransform.localPosition=new Vector2(0,0);
		}
		if(exitNode==browseLevelNode)
		{
			browseTransform.localPosition=new Vector2(2000,0);
		}
		// A node with no children gets no highlight.
		if(navigationList.Count>0)
		{
			navigationList[navIndex].GetComponent<MenuScaler>().SetCurve(navigationList[navIndex].GetComponent<MenuScaler>().selectedCurve,false);
		}
		SoundEffectManager.instance.PlaySound(sfConfirm);
	}

	/// <summary>
	/// The custom-levels and browse nodes return to the main node, and the main node has none. Any
	/// other node keeps the earlier value.
	/// </summary>
	void ManagePreviousNode ()
	{
		if(currentMenuNode==mainNode)
		{
			previousMenuNode=null;
		}
		if(currentMenuNode==customLevelsNode)
		{
			previousMenuNode=mainNode;
		}
		if(currentMenuNode==browseLevelNode)
		{
			previousMenuNode=mainNode;
		}

	}

	public void EmptyLevelNav()
	{
		// GetComponentsInChildren includes moveNode's own transform at index 0, so the loop starts
		// at 1 and destroys only its descendants. Destroy takes effect at the end of the frame.
		Transform[] levelChildren=customLevelsNode.moveNode.GetComponentsInChildren<Transform>();
		for (int i = 1; i < levelChildren.Length; i++) 
		{
			customLevelsNode.myScalerChildren.Remove(levelChildren[i].GetComponent<MenuScaler>());
			Destroy(levelChildren[i].gameObject);
		}
		customLevelsNode.myScalerChildren.Clear();
		customLevelsNav.Clear();
		Debug.Log("Empty level nav");
	}

	/// <summary>
	/// Clamping timer to rate makes perc reach exactly 1, which ends the loop. At 2.15 seconds with
	/// a rate of 4.3, perc is 0.5. LerpUnclamped lets curve values outside 0 to 1 overshoot the two
	/// positions. The banner stays where the curve ends.
	/// </summary>
	public IEnumerator StillDownloadingLevels()
	{
		showingDownloadLevels=true;
		Debug.Log("Sliding");
		timer=0;
		perc=0;
		
		while(perc<1)
		{
			timer+=Time.deltaTime;
			if(timer>=rate)timer=rate;
			perc=timer/rate;
			downloadNode.localPosition=Vector2.LerpUnclamped(dwnOutPos,dwnInPos,dwnCurve.Evaluate(perc));
			yield return null;
		}
		showingDownloadLevels=false;
	}

	public void StartDownloadText()
	{
		if(!showingDownloadLevels)
		{
			StartCoroutine(StillDownloadingLevels());
		}
	}

	public void FillLevels(List<string> levelPath)
	{
	}
}
