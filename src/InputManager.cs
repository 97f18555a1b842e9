using Rewired;
using UnityEngine;

/// <summary>
/// The menus' input. Each frame it reads the current menu player's axes and presses once, so every
/// menu sees the same values; the action ids are shared with scripts that read their own players.
/// </summary>
public class InputManager : MonoBehaviour
{
    public static InputManager instance;

    public Player rewiredPlayer;

    [Header("Action Ids")]
    public int horizontalInt;
    public int verticalInt;
    public int aMenuButton;
    public int bMenuButton;
    public int xButton;
    public int yButton;
    public int startButton;
    public int lbInt;
    public int rbInt;

    [Header("This Frame")]
    public float vMove;
    public float hMove;
    public float hMenuMove;
    public bool aBtnDwn;
    public bool bBtnDwn;
    public bool xBtnDwn;
    public bool yBtnDwn;
    public bool startBtnDwn;
    public bool lbBtnDwn;
    public bool rbBtnDwn;
    public bool menuABtnDwn;
    public bool menuBBtnDwn;
    public bool startBtn;

    /// <summary>
    /// Menus move only while this is below zero, and ResetInputDelay restarts it after each step,
    /// so a held stick repeats every repeatDelay seconds.
    /// </summary>
    public float inputDelay;
    public float repeatDelay = 0.2f;

    // The player and ids are set here, not in Start, because other scripts copy them in their own
    // Start.
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
            Destroy(gameObject);

        rewiredPlayer = ReInput.players.GetPlayer(0);
        horizontalInt = ReInput.mapping.GetActionId("Horizontal");
        verticalInt = ReInput.mapping.GetActionId("Vertical");
        aMenuButton = ReInput.mapping.GetActionId("aButton");
        bMenuButton = ReInput.mapping.GetActionId("bButton");
        xButton = ReInput.mapping.GetActionId("xButton");
        yButton = ReInput.mapping.GetActionId("yButton");
        startButton = ReInput.mapping.GetActionId("startButton");
        lbInt = ReInput.mapping.GetActionId("lbButton");
        rbInt = ReInput.mapping.GetActionId("rbButton");
    }

    void Update()
    {
        // Unscaled, so the delay runs out in menus shown while the game is paused.
        inputDelay -= Time.unscaledDeltaTime;

        // Up and right are positive.
        vMove = rewiredPlayer.GetAxis(verticalInt);
        hMove = rewiredPlayer.GetAxis(horizontalInt);
        hMenuMove = hMove;

        aBtnDwn = rewiredPlayer.GetButtonDown(aMenuButton);
        bBtnDwn = rewiredPlayer.GetButtonDown(bMenuButton);
        xBtnDwn = rewiredPlayer.GetButtonDown(xButton);
        yBtnDwn = rewiredPlayer.GetButtonDown(yButton);
        startBtnDwn = rewiredPlayer.GetButtonDown(startButton);
        lbBtnDwn = rewiredPlayer.GetButtonDown(lbInt);
        rbBtnDwn = rewiredPlayer.GetButtonDown(rbInt);
        menuABtnDwn = aBtnDwn;
        menuBBtnDwn = bBtnDwn;
        startBtn = rewiredPlayer.GetButton(startButton);
    }

    public void ResetInputDelay()
    {
        inputDelay = repeatDelay;
    }

    /// <summary>
    /// Hands menu input to another player, for example the one who opened the settings or paused.
    /// </summary>
    public void ChangePlayer(int playerId)
    {
        rewiredPlayer = ReInput.players.GetPlayer(playerId);
    }
}
