using System.Collections.Generic;
using UnityEngine;
using Rewired;
using TMPro;

public class MenuPlayerEntry : MonoBehaviour
{

    private Vector2 outPos = new Vector2(0,720);
    public UnlockMenu myUnlockMenu;
    public List<MenuScaler> navMenu = new List<MenuScaler>();
    public int plIndex;
    public bool readyToStart;
    public TextMeshProUGUI jumpForceText;
    public TextMeshProUGUI rotationAlongText;
    private int navIndex = 0;
    private int yIndex = 0;
    private float myInputDelay = 0f;
    public bool active;
    private Player rewiredPlayer;
    public GameObject readyObject;
    private TextMeshProUGUI readyText;
    public Transform plOutfit;
    public TextMeshProUGUI jumpForceHeader;
    public TextMeshProUGUI rotationAlongHeader;
    public TextMeshProUGUI readyHeader;

    public void OpenMenu()
    {

        readyObject.SetActive(false);
        myUnlockMenu.UnlockStart();
        for(int i = 0; i < navMenu.Count; i++)
        {
            navMenu[i].gameObject.SetActive(false);
        }

        jumpForceText.text = "";
        rotationAlongText.text = "";
        
    }

    public void EnterNav()
    {
        myUnlockMenu.gameObject.SetActive(false);
        active = true;
        rewiredPlayer = ReInput.players.GetPlayer(plIndex);
        if (SystemSaveSettings.instance.languageIndex == 6 || SystemSaveSettings.instance.languageIndex == 7 || SystemSaveSettings.instance.languageIndex == 8 || SystemSaveSettings.instance.languageIndex == 9)
        {

            jumpForceText.font = TranslationsManager.instance.tmpAltFont;
            rotationAlongText.font = TranslationsManager.instance.tmpAltFont;
            jumpForceHeader.font = TranslationsManager.instance.tmpAltFont;
            rotationAlongHeader.font = TranslationsManager.instance.tmpAltFont;
            readyHeader.font = TranslationsManager.instance.tmpAltFont;

        }
        else
        {

            jumpForceText.font = TranslationsManager.instance.tmpNormalFont;
            rotationAlongText.font = TranslationsManager.instance.tmpNormalFont;
            jumpForceHeader.font = TranslationsManager.instance.tmpNormalFont;
            rotationAlongHeader.font = TranslationsManager.instance.tmpNormalFont;
            readyHeader.font = TranslationsManager.instance.tmpNormalFont;

        }
        jumpForceHeader.text = TranslationsManager.instance.FindOutput("Opt_JumpForce");
        rotationAlongHeader.text = TranslationsManager.instance.FindOutput("Opt_RotationSpeed");
        readyHeader.text = TranslationsManager.instance.FindOutput("Opt_Accept");
        ColorText();
    }

    void Update()
    {
        
        if (!active)
        {
            return;
        }

        myInputDelay -= Time.deltaTime;

        Vector2 newPos = new Vector2(plOutfit.position.x, 100);
        plOutfit.position = Vector2.Lerp(plOutfit.position, newPos, 5*Time.deltaTime);

        //INPUT, DO NOT EDIT THIS
        float vAxis = rewiredPlayer.GetAxis(InputManager.instance.verticalInt);
        float hAxis = rewiredPlayer.GetAxis(InputManager.instance.horizontalInt);
        bool select = rewiredPlayer.GetButtonDown(InputManager.instance.aMenuButton);

        if (vAxis > 0.2f && myInputDelay < 0f && yIndex > 0)
        {

            yIndex -= 1;
            myInputDelay = 0.2f;
            ColorText();

        }

        if(vAxis < -0.2f && myInputDelay < 0f && yIndex < (navMenu.Count - 1))
        {

            yIndex += 1;
            myInputDelay = 0.2f;
            ColorText();

        }

        if ((select && yIndex == 2) || ((AssignControllerTest.instance.playerInputType[plIndex] == "ae4830f9-63db-4d4c-90b3-1beb46ecaf49" && Input.GetKeyDown(KeyCode.Return)) && yIndex == 2))
        {

            readyObject.SetActive(true);
            readyText = readyObject.GetComponent<TextMeshProUGUI>();
            readyText.text = TranslationsManager.instance.FindOutput("Opt_Ready");
            active = false;

            for (int i = 0; i < navMenu.Count; i++)
            {
                navMenu[i].gameObject.SetActive(false);
            }

            jumpForceText.text = "";
            rotationAlongText.text = "";
            readyToStart = true;
        }

        if (readyText != null)
        {

            if (SystemSaveSettings.instance.languageIndex == 7 || SystemSaveSettings.instance.languageIndex == 8 || SystemSaveSettings.instance.languageIndex == 9)
            {

                readyText.font = TranslationsManager.instance.tmpAltFont;

            }
            else
            {

                readyText.font = TranslationsManager.instance.tmpNormalFont;

            }

            if (SystemSaveSettings.instance.languageIndex == 6)
            {

                readyText.font = TranslationsManager.instance.koreanFont;

            }

        }

        if (hAxis > 0.2f && vAxis < 0.2f && vAxis > -0.2f && myInputDelay < 0f)
        {

            if(yIndex == 0)
            {

                SystemSaveSettings.instance.plJumpForce[plIndex] += 1;
            
            }

            if(yIndex == 1)
            {

                SystemSaveSettings.instance.plRotBtnAlong[plIndex] += 1;

            }

            myInputDelay = 0.2f;

        }else if (hAxis < -0.2f && vAxis < 0.2f && vAxis > -0.2f && myInputDelay < 0f)
        {

            if(yIndex == 0)
            {

                SystemSaveSettings.instance.plJumpForce[plIndex] -= 1;
            
            }

            if(yIndex == 1)
            {

                SystemSaveSettings.instance.plRotBtnAlong[plIndex] -= 1;

            }

            myInputDelay = 0.2f;

        }
        if(SystemSaveSettings.instance.plRotBtnAlong[plIndex] > 1)
        {

            SystemSaveSettings.instance.plRotBtnAlong[plIndex] = 0;

        }
        if(SystemSaveSettings.instance.plRotBtnAlong[plIndex] < 0)
        {

            SystemSaveSettings.instance.plRotBtnAlong[plIndex] = 1;

        }

        if(SystemSaveSettings.instance.plJumpForce[plIndex] > 3)
        {

            SystemSaveSettings.instance.plJumpForce[plIndex] = 3;

        }

        if(SystemSaveSettings.instance.plJumpForce[plIndex] < 0)
        {

            SystemSaveSettings.instance.plJumpForce[plIndex] = 0;

        }

        if(SystemSaveSettings.instance.plJumpForce[plIndex] == 0)
        {

            jumpForceText.text = "< 100% >";

        }
        if (SystemSaveSettings.instance.plJumpForce[plIndex] == 1)
        {

            jumpForceText.text = "< 110% >";

        }
        if (SystemSaveSettings.instance.plJumpForce[plIndex] == 2)
        {

            jumpForceText.text = "< 120% >";

        }
        if (SystemSaveSettings.instance.plJumpForce[plIndex] == 3)
        {

            jumpForceText.text = "< 130% >";

        }
        if (SystemSaveSettings.instance.plRotBtnAlong[plIndex] == 0)
        {

            string optionText = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
            optionText = optionText.Replace('\r', ' ');
            rotationAlongText.text = optionText;

        }
        if (SystemSaveSettings.instance.plRotBtnAlong[plIndex] == 1)
        {

            string optionText = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
            optionText = optionText.Replace('\r', ' ');
            rotationAlongText.text = optionText;

        }

        if (readyToStart)
        {

            jumpForceText.text = "";
            rotationAlongText.text = "";

        }

        if (SystemSaveSettings.instance.languageIndex == 7 || SystemSaveSettings.instance.languageIndex == 8 || SystemSaveSettings.instance.languageIndex == 9)
        {

            jumpForceText.font = TranslationsManager.instance.tmpAltFont;
            rotationAlongText.font = TranslationsManager.instance.tmpAltFont;
            jumpForceHeader.font = TranslationsManager.instance.tmpAltFont;
            rotationAlongHeader.font = TranslationsManager.instance.tmpAltFont;
            readyHeader.font = TranslationsManager.instance.tmpAltFont;

        }
        else
        {

            jumpForceText.font = TranslationsManager.instance.tmpNormalFont;
            rotationAlongText.font = TranslationsManager.instance.tmpNormalFont;
            jumpForceHeader.font = TranslationsManager.instance.tmpNormalFont;
            rotationAlongHeader.font = TranslationsManager.instance.tmpNormalFont;
            readyHeader.font = TranslationsManager.instance.tmpNormalFont;

        }

        if (SystemSaveSettings.instance.languageIndex == 6)
        {

            jumpForceText.font = TranslationsManager.instance.koreanFont;
            rotationAlongText.font = TranslationsManager.instance.koreanFont;
            jumpForceHeader.font = TranslationsManager.instance.koreanFont;
            rotationAlongHeader.font = TranslationsManager.instance.koreanFont;
            readyHeader.font = TranslationsManager.instance.koreanFont;

        }

    }

    private void ColorText()
    {
        
        for(int i = 0; i < navMenu.Count; i++)
        {

            navMenu[i].gameObject.SetActive(true);
            navMenu[i].GetComponent<TextMeshProUGUI>().color = Color.gray;

        }

        navMenu[yIndex].GetComponent<TextMeshProUGUI>().color = Color.white;

    }


}
