/*
 * Assigns Rewired controllers to player slots as people press buttons, and keeps records of who
 * joined with which device. FindFirstPlayer, FindSecondPlayer and FindParty each scan the
 * controllers for a button press. Each gives a pressing device that no one is using to the next
 * free slot: it appends to playerInputType and controllerIds, fills playerInputSprites, advances
 * currentPlayerAssigning, and passes that count to SaveManager and the remap managers. Update
 * starts the second-player and party searches from MainMenu flags. While only one player exists,
 * Update also moves player 0 onto whichever device type was just pressed. GetIconFont maps a
 * stored hardware-type string to an icon font.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Rewired;
using Rewired.Data;
using Rewired.UI;
using TMPro;

public class AssignControllerTest : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake. Later copies destroy themselves, so this one instance survives scene
    /// loads and is shared by every caller.
    /// </summary>
    public static AssignControllerTest instance;
    /// <summary>
    /// Holds one hardware-type GUID string per joined player, in slot order. Its Count also acts as
    /// a state check: Update only swaps devices when it is exactly 1, and FindSecondPlayer stops
    /// once it reaches 2.
    /// </summary>
    public List<string> playerInputType = new List<string>();
    /// <summary>
    /// Indexed by slot and written to, never added to, so it must already hold an entry for every
    /// slot that can join.
    /// </summary>
    public List<Sprite> playerInputSprites = new List<Sprite>();
    public List<string> belritoIcons = new List<string>();
    public List<BelritoPlayerIcons> plIcons = new List<BelritoPlayerIcons>();
    /// <summary>
    /// Holds the Rewired controller id of each join, appended in join order. SwapToController
    /// overwrites entry 0, so the list must be non-empty before a swap.
    /// </summary>
    public List<int> controllerIds = new List<int>();
    /// <summary>
    /// The next free Rewired player index, which is also the number of players joined so far. Every
    /// successful join increments it and copies it into SaveManager.instance.amountOfActivePlayers.
    /// </summary>
    public int currentPlayerAssigning;
    /// <summary>
    /// Only one player may hold the keyboard. Every keyboard join sets this flag, and the join
    /// paths refuse the keyboard while it is true. SwapToController clears it when player 0 moves
    /// to a joystick.
    /// </summary>
    public bool keyboardAssigned;
    /// <summary>
    /// Set once FindFirstPlayer assigns a device, after which later calls return at once.
    /// </summary>
    public bool foundFirstPlayer;
    /// <summary>
    /// Cooldown between device swaps in Update, in unscaled seconds. Each swap sets it to 0.5, and
    /// the next swap waits until it drops to 0 or below.
    /// </summary>
    float delay;

    public bool lookForPlayerTwo;

    float deltaTime;

    private void Awake()
    {
        if (instance == null)
        {
            // DontDestroyOnLoad keeps the assignments alive across scenes. A second copy created
            // by a reloaded scene is destroyed rather than replacing this one.
            DontDestroyOnLoad(gameObject);
            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
        }

        // OnControllerConnected only logs the event; connecting a controller assigns nothing.
        ReInput.ControllerConnectedEvent += OnControllerConnected;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Refreshes the stored hardware type of players 0 to 3 from the joystick each one currently
    /// holds. Slots 1 to 3 are skipped unless playerInputType already has an entry for them. Slot 0
    /// has no such check, so the list must hold at least one entry.
    /// </summary>
    private void SwitchGetController() {
        foreach (var ctrl in ReInput.controllers.Joysticks)
        {
            if (ReInput.players.GetPlayer(0).controllers.ContainsController(ctrl)) {
                playerInputType[0] = ctrl.hardwareTypeGuid.ToString();
            }

            if (ReInput.players.GetPlayer(1).controllers.ContainsController(ctrl) && playerInputType.Count > 1)
            {
                playerInputType[1] = ctrl.hardwareTypeGuid.ToString();
            }

            if (ReInput.players.GetPlayer(2).controllers.ContainsController(ctrl) && playerInputType.Count > 2)
            {
                playerInputType[2] = ctrl.hardwareTypeGuid.ToString();
            }

            if (ReInput.players.GetPlayer(3).controllers.ContainsController(ctrl) && playerInputType.Count > 3)
            {
                playerInputType[3] = ctrl.hardwareTypeGuid.ToString();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Exponential moving average with weight 0.1. Starting from 0.016, a 0.026 frame gives
        // 0.016 + 0.001 = 0.017.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
        // Uses unscaled time, so the cooldown keeps running while the game is paused.
        delay -= Time.unscaledDeltaTime;

        // The second-player search runs in two cases: this object was told to look for player two
        // and exactly one player has joined, or MainMenu is waiting for player two. On the unlock
        // screen it is skipped and FindParty runs instead.
        if ((lookForPlayerTwo && currentPlayerAssigning == 1) || (MainMenu.instance != null && MainMenu.instance.waitingForPlayerTwo))
            {
                if (MainMenu.instance == null || !MainMenu.instance.insideUnlock) {
                    FindSecondPlayer();
                }

            }

            if (MainMenu.instance != null && MainMenu.instance.insideUnlock)
            {
                FindParty();
            }

        // Device swapping for a lone player. It happens only when exactly one type is recorded,
        // the press comes from a device whose hardware type differs from player 0's, the cooldown
        // has run out, and no search for player two is under way.
        foreach (Controller ctrl in ReInput.controllers.Controllers)
        {
            if (ctrl.GetAnyButtonDown() && playerInputType.Count == 1)
            {

                if (playerInputType[0] != ctrl.hardwareTypeGuid.ToString() && delay <= 0 && !lookForPlayerTwo) {
                    // This return ends Update for the frame, so no later controller is checked
                    // either. It fires on a mouse press, when the settings menu is on its
                    // controller node, or when MainMenu is waiting for player two or for a party.
                    if (ctrl.name == "Mouse" || (SettingsScript.instance != null && SettingsScript.instance.currentMenuNode == SettingsScript.instance.controllerNode) || (MainMenu.instance != null && MainMenu.instance.waitingForPlayerTwo || (MainMenu.instance != null && MainMenu.instance.waitingForParty))) {

                        return;
                    }

                    Debug.Log(ctrl.hardwareTypeGuid.ToString());
                    Debug.LogError("SwapController");

                    // Each of these listed hardware types moves player 0 onto that joystick.
                    // DelayButtons runs 0.2 seconds later to refresh the player's icons, and the
                    // 0.5 second cooldown blocks repeated presses from swapping again right away.
                    if (ctrl.hardwareTypeGuid.ToString() == "00000000-0000-0000-0000-000000000000")
                    {
                        SwapToController(ctrl);
                        Invoke("DelayButtons", 0.2f);
                        delay = 0.5f;
                    }

                    if (ctrl.hardwareTypeGuid.ToString() == "cd9718bf-a87a-44bc-8716-60a0def28a9f") {
                        SwapToController(ctrl);
                        Invoke("DelayButtons", 0.2f);
                        delay = 0.5f;
                    }

                    if (ctrl.hardwareTypeGuid.ToString() == "d74a350e-fe8b-4e9e-bbcd-efff16d34115") {
                        SwapToController(ctrl);
                        Invoke("DelayButtons", 0.2f);
                        delay = 0.5f;
                    }

                    if (ctrl.hardwareTypeGuid.ToString() == "19002688-7406-4f4a-8340-8d25335406c8") {
                        SwapToController(ctrl);
                        Invoke("DelayButtons", 0.2f);
                        delay = 0.5f;
                    }

                    // This type is added as a Keyboard. Player 0 is rebuilt around it, and the
                    // joystick remap buttons are destroyed before the keyboard remap is
                    // initialized, the reverse of SwapToController.
                    if (ctrl.hardwareTypeGuid.ToString() == "ae4830f9-63db-4d4c-90b3-1beb46ecaf49")
                    {
                        keyboardAssigned = true;
                        ReInput.players.GetPlayer(0).controllers.ClearAllControllers();
                        ReInput.players.GetPlayer(0).controllers.AddController<Keyboard>(ctrl.id, true);
                        playerInputType[0] = ctrl.hardwareTypeGuid.ToString();
                        RemapManagerT.instance.DestroyBindButtons();
                        if (RemapManagerKeyboard.instance != null)
                        {
                            RemapManagerKeyboard.instance.Initialize();
                        }
                        Invoke("DelayButtons", 0.2f);
                        delay = 0.5f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves player 0 onto the given joystick alone. All of player 0's controllers are cleared
    /// first so the old device stops driving it, then the new one is added enabled. Slot 0's stored
    /// type and id are updated, so Update's next comparison uses the new type. The keyboard bind
    /// buttons are destroyed without a null check, so RemapManagerKeyboard.instance must exist
    /// here.
    /// </summary>
    void SwapToController(Controller ctrl)
    {
        keyboardAssigned = false;
        controllerIds[0] = ctrl.id;
        ReInput.players.GetPlayer(0).controllers.ClearAllControllers();
        ReInput.players.GetPlayer(0).controllers.AddController<Joystick>(ctrl.id, true);
        playerInputType[0] = ctrl.hardwareTypeGuid.ToString();
        RemapManagerKeyboard.instance.DestroyBindButtons();
        if (RemapManagerT.instance != null)
        {
            RemapManagerT.instance.Initialize();
        }
    }

    /// <summary>
    /// Called through Invoke by its name string, so renaming it silently stops the delayed icon
    /// refresh. It does nothing when there is no PlayerMovement instance.
    /// </summary>
    void DelayButtons() {
        if (PlayerMovement.instance == null) {
            return;
        }
        PlayerMovement.instance.GetComponent<PlayerAccessibility>().UpdateIcons();
    }

    /// <summary>
    /// Clears every Rewired player's controllers and sets the active-player count to 0.
    /// currentPlayerAssigning, keyboardAssigned and the lists keep their values.
    /// </summary>
    public void AssignStart() {
        Debug.Log("Assign Start");
        for (int i = 0; i < ReInput.players.playerCount; i++)
        {
            ReInput.players.GetPlayer(i).controllers.ClearAllControllers();
            SaveManager.instance.amountOfActivePlayers = 0;
        }


    }

    /// <summary>
    /// Each button press from a device not already used adds the next party player in join order,
    /// while a player slot is free. The same press hands out at most one slot for that device.
    /// </summary>
    public void FindParty()
    {
        insideFindParty = true;
        foreach (Controller ctrl in ReInput.controllers.Controllers)
        {
            if (ctrl.GetAnyButtonDown()) // player pressed a button on this Controller
            {
                // A mouse press ends the whole scan for this call, not just the check of this one
                // controller.
                if (ctrl.name == "Mouse")
                {
                    return;
                }

                // Every Rewired player is already taken. For example, with 4 players and
                // currentPlayerAssigning at 4, no one else can join.
                if (currentPlayerAssigning >= ReInput.players.playerCount)
                {
                    return;
                }

                bool isConnected = false;

                if (ctrl.identifier.controllerType.ToString() == "Keyboard")
                {

                    // The keyboard is refused when someone already holds it or when
                    // PlatformScript.instance.versionIndex is 5. The return also stops checking
                    // the remaining controllers this frame.
                    if (keyboardAssigned || PlatformScript.instance.versionIndex == 5) {
                        if (currentPlayerAssigning > 1)
                        {
                            isConnected = true;
                        }
                        return;
                    }

                    keyboardAssigned = true;
                    // assign the Controller to a Player automatically (without user interaction with the UI) and Enable it
                    ReInput.players.GetPlayer(currentPlayerAssigning).controllers.AddController<Keyboard>(ctrl.id, true);
                    Debug.LogError("PARTY: Added Keyboard to player " + currentPlayerAssigning.ToString());
                    Debug.LogError("PARTY: Controller name is: " + ctrl.name);
                    playerInputType.Add(ctrl.hardwareTypeGuid.ToString());
                    if (MainMenu.instance != null) {
                        playerInputSprites[currentPlayerAssigning] = MainMenu.instance.keyboardSprite;
                    }
                    currentPlayerAssigning++;
                    SaveManager.instance.amountOfActivePlayers = currentPlayerAssigning;
                    controllerIds.Add(ctrl.id);
                    // After the increment, currentPlayerAssigning - 1 is the slot just filled. For
                    // the third joiner that is 3 - 1 = 2, which is also the index its sprite used.
                    RemapManagerKeyboard.instance.Initialize(currentPlayerAssigning - 1);

                    if (MainMenu.instance != null && MainMenu.instance.insideUnlock)
                    {
                        MainMenu.instance.UpdateUnlockPlayers();
                    }

                    if (MainMenu.instance != null && MainMenu.instance.waitingForParty)
                    {
                        MainMenu.instance.AddNewPartyPlayer();
                    }


                }
                else
                {
                    // A joystick counts as already in use if every joined player holds it, or if
                    // Rewired reports it assigned to any player. With no players joined, the loop
                    // does not run and the flag stays true, so in that state a joystick press adds
                    // no one here.
                    bool heldByEveryPlayer = true;

                    for (int i = 0; i < currentPlayerAssigning; i++)
                    {
                        ctrlId = -1;
                        if (!ReInput.players.GetPlayer(i).controllers.ContainsController(ctrl))
                        {
                            heldByEveryPlayer = false;
                        } else {
                            if (i == 1) {
                                ctrlId = ctrl.identifier.controllerId;
                            }
                        }
                    }

                    

                    isConnected = heldByEveryPlayer;

                    // Rewired's own assignment check catches a pad held by only some of the
                    // players, which the loop above does not flag.
                    foreach (Joystick j in ReInput.controllers.Joysticks) {
                        if (j.identifier.controllerId == ctrl.identifier.controllerId && ReInput.controllers.IsJoystickAssigned(j)) {
                            isConnected = true;
                        }
                    }
                    

                    if (!isConnected)
                    {
                        controllerIds.Add(ctrl.id);
                        ReInput.players.GetPlayer(currentPlayerAssigning).controllers.AddController<Joystick>(ctrl.id, true);
                        Debug.LogError("PARTY: Added Joystick to player " + currentPlayerAssigning.ToString());
                        Debug.LogError("PARTY: Controller name is: " + ctrl.name);
                        playerInputType.Add(ctrl.hardwareTypeGuid.ToString());
                        if (MainMenu.instance != null)
                        {
                            playerInputSprites[currentPlayerAssigning] = MainMenu.instance.controllerSprite;
                        }

                        currentPlayerAssigning++;
                        SaveManager.instance.amountOfActivePlayers = currentPlayerAssigning;
                        RemapManagerT.instance.Initialize(currentPlayerAssigning - 1);

                        if (MainMenu.instance != null && MainMenu.instance.insideUnlock)
                        {
                            MainMenu.instance.UpdateUnlockPlayers();
                        }

                        if (MainMenu.instance != null && MainMenu.instance.waitingForParty)
                        {
                            MainMenu.instance.AddNewPartyPlayer();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Does the join records of FindParty's joystick branch without calling AddController, so the
    /// controller is not assigned to a Rewired player here.
    /// </summary>
    void SwitchAddController(Controller ctrl) {
        controllerIds.Add(ctrl.id);
        Debug.LogError("SWITCH PARTY: Added Joystick to player " + currentPlayerAssigning.ToString());
        Debug.LogError("SWITCH PARTY: Controller name is: " + ctrl.name);
        playerInputType.Add(ctrl.hardwareTypeGuid.ToString());
        if (MainMenu.instance != null)
        {
            playerInputSprites[currentPlayerAssigning] = MainMenu.instance.controllerSprite;
        }

        currentPlayerAssigning++;
        SaveManager.instance.amountOfActivePlayers = currentPlayerAssigning;
        RemapManagerT.instance.Initialize(currentPlayerAssigning - 1);

        if (MainMenu.instance != null && MainMenu.instance.insideUnlock)
        {
            MainMenu.instance.UpdateUnlockPlayers();
        }

        if (MainMenu.instance != null && MainMenu.instance.waitingForParty)
        {
            MainMenu.instance.AddNewPartyPlayer();
        }
    }

    /// <summary>
    /// Second-player version of the same records. The remap is always initialized for index 1,
    /// waitingForPlayerTwo is cleared, and MainMenu adds the new player while it is searching for
    /// other players.
    /// </summary>
    void SwitchAddSecondPlayer(Controller ctrl) {
        controllerIds.Add(ctrl.id);
        Debug.LogError("Added Joystick to player " + currentPlayerAssigning.ToString());
        Debug.LogError("Controller name is: " + ctrl.name);
        playerInputType.Add(ctrl.hardwareTypeGuid.ToString());
        if (MainMenu.instance != null)
        {
            playerInputSprites[currentPlayerAssigning] = MainMenu.instance.controllerSprite;
            MainMenu.instance.waitingForPlayerTwo = false;
        }

        currentPlayerAssigning++;
        SaveManager.instance.amountOfActivePlayers = currentPlayerAssigning;
        RemapManagerT.instance.Initialize(1);

        if (MainMenu.instance != null && MainMenu.instance.insideUnlock)
        {
            MainMenu.instance.UpdateUnlockPlayers();
        }

        if (MainMenu.instance != null && MainMenu.instance.insideFindOtherPlayers)
        {
            MainMenu.instance.AddNewPlayer();
        }
    }

    void OnControllerConnected(ControllerStatusChangedEventArgs args) {

        Debug.LogError("CONTROLLER WAS CONNECTED " + args.controller.hardwareTypeGuid.ToString() + " and there is " + playerInputType.Count + " assigned input types");
    }

    int ctrlId;
    bool insideFindParty;

    /// <summary>
    /// Gives the first unused device pressed to slot currentPlayerAssigning, and returns at once
    /// when two input types are already recorded. Each join clears MainMenu.waitingForPlayerTwo,
    /// which removes one of the two conditions under which Update calls this.
    /// </summary>
    public void FindSecondPlayer()
    {
        foreach (Controller ctrl in ReInput.controllers.Controllers)
        {
            if (ctrl.GetAnyButtonDown()) // player pressed a button on this Controller
            {
                if (ctrl.name == "Mouse") {
                    return;
                }


                if (playerInputType.Count >= 2)
                {
                    Debug.LogError("FOUD PLAYER 2");
                    return;
                }

                if (ctrl.identifier.controllerType.ToString() == "Keyboard") {

                    // An already assigned keyboard cannot join as player two. The return also
                    // skips all later controllers this frame.
                    if (keyboardAssigned)
                    {
                        return;
                    }

                    keyboardAssigned = true;
                    // assign the Controller to a Player automatically (without user interaction with the UI) and Enable it
                    ReInput.players.GetPlayer(currentPlayerAssigning).controllers.AddController<Keyboard>(ctrl.id, true);
                    Debug.LogError("Added Keyboard to player " + currentPlayerAssigning.ToString());
                    Debug.LogError("Controller name is: " + ctrl.name);
                    playerInputType.Add(ctrl.hardwareTypeGuid.ToString());
                    if (MainMenu.instance != null) {
                        playerInputSprites[currentPlayerAssigning] = MainMenu.instance.keyboardSprite;
                        MainMenu.instance.waitingForPlayerTwo = false;
                    }
                    currentPlayerAssigning++;
                    SaveManager.instance.amountOfActivePlayers = currentPlayerAssigning;
                    controllerIds.Add(ctrl.id);
                    // The remap index is fixed at 1 here rather than taken from
                    // currentPlayerAssigning.
                    RemapManagerKeyboard.instance.Initialize(1);

                    if (MainMenu.instance != null && MainMenu.instance.insideUnlock)
                    {
                        MainMenu.instance.UpdateUnlockPlayers();
                    }
                    
                    if (MainMenu.instance != null && MainMenu.instance.insideFindOtherPlayers)
                    {
                        MainMenu.instance.AddNewPlayer();
                    }


                } else {
                    // Starts true and turns false if any joined player lacks this joystick. For
                    // example, with player 0 on pad A, a press on pad B gives false and pad B
                    // joins as player 1, while a press on pad A is ignored. With no players
                    // joined, the loop is skipped and nothing is added.
                    bool isConnected = true;

                    for (int i = 0; i < currentPlayerAssigning; i++)
                    {
                        if (!ReInput.players.GetPlayer(i).controllers.ContainsController(ctrl)) {
                            isConnected = false;
                        }
                    }

                    Debug.LogError("Controller is connected: " + isConnected);

                    if (!isConnected) {
                        controllerIds.Add(ctrl.id);
                        ReInput.players.GetPlayer(currentPlayerAssigning).controllers.AddController<Joystick>(ctrl.id, true);
                        Debug.LogError("Added Joystick to player " + currentPlayerAssigning.ToString());
                        Debug.LogError("Controller name is: " + ctrl.name);
                        playerInputType.Add(ctrl.hardwareTypeGuid.ToString());

                        if (MainMenu.instance != null) {
                            playerInputSprites[currentPlayerAssigning] = MainMenu.instance.controllerSprite;
                            MainMenu.instance.waitingForPlayerTwo = false;
                        }
                        currentPlayerAssigning++;
                        SaveManager.instance.amountOfActivePlayers = currentPlayerAssigning;
                        RemapManagerT.instance.Initialize(1);

                        if (MainMenu.instance != null && MainMenu.instance.insideUnlock)
                        {
                            MainMenu.instance.UpdateUnlockPlayers();
                        }

                        if (MainMenu.instance != null && MainMenu.instance.insideFindOtherPlayers)
                        {
                            MainMenu.instance.AddNewPlayer();
                        }
                    }


                }
            }
        }
    }

    /// <summary>
    /// Gives the first pressed device to Rewired player 0 and sets foundFirstPlayer, so later calls
    /// do nothing. Devices always go to player 0, while the sprite index and the logs use
    /// currentPlayerAssigning, so the two match only when it starts at 0.
    /// </summary>
    public void FindFirstPlayer()
    {

        if (foundFirstPlayer) {
            return;
        }

        foreach (Controller ctrl in ReInput.controllers.Controllers)
        {
            if (ctrl.GetAnyButtonDown()) // player pressed a button on this Controller
            {
                Debug.Log(ctrl.ToString() + " controller pressed");

                if (ctrl.name == "Mouse")
                {
                    Debug.Log("mouse was pressed so skipping");
                    return;
                }

                bool isConnected = false;

                if (ctrl.identifier.controllerType.ToString() == "Keyboard")
                {

                    // The keyboard is refused when already assigned or when versionIndex is 5. The
                    // return ends the scan for this call.
                    if (keyboardAssigned || PlatformScript.instance.versionIndex == 5) {
                        return;
                    }

                    keyboardAssigned = true;
                    // assign the Controller to a Player automatically (without user interaction with the UI) and Enable it
                    ReInput.players.GetPlayer(0).controllers.AddController<Keyboard>(ctrl.id, true);
                    Debug.Log("Added Keyboard to player " + currentPlayerAssigning.ToString());
                    Debug.Log("Controller name is: " + ctrl.name);
                    Debug.LogFormat("hardware identifier: {0} and hardwaterGuid: {1}", ctrl.hardwareIdentifier, ctrl.hardwareTypeGuid);
                    playerInputType.Add(ctrl.hardwareTypeGuid.ToString());

                    if (MainMenu.instance != null) {
                        playerInputSprites[currentPlayerAssigning] = MainMenu.instance.keyboardSprite;
                    }
                    currentPlayerAssigning++;

                    SaveManager.instance.amountOfActivePlayers = currentPlayerAssigning;
                    foundFirstPlayer = true;
                    controllerIds.Add(ctrl.id);
                    if (RemapManagerKeyboard.instance != null) {
                        RemapManagerKeyboard.instance.Initialize();
                    }


                }
                else
                {

                    // Only player 0's controllers are checked, so a pad held by another player is
                    // still accepted here.
                    isConnected = ReInput.players.GetPlayer(0).controllers.ContainsController(ctrl);
                    Debug.Log("Controller is connected: " + isConnected);
                    Debug.LogFormat("hardware identifier: {0} and hardwaterGuid: {1}", ctrl.hardwareIdentifier, ctrl.hardwareTypeGuid);

                    if (!isConnected) {
                        controllerIds.Add(ctrl.id);
                        ReInput.players.GetPlayer(0).controllers.AddController<Joystick>(ctrl.id, true);
                        Debug.Log("Added Joystick to player " + currentPlayerAssigning.ToString());
                        Debug.Log("Controller name is: " + ctrl.name);
                        playerInputType.Add(ctrl.hardwareTypeGuid.ToString());

                        if (MainMenu.instance != null) {
                            playerInputSprites[currentPlayerAssigning] = MainMenu.instance.controllerSprite;
                        }
                        currentPlayerAssigning++;
                        SaveManager.instance.amountOfActivePlayers = currentPlayerAssigning;
                        foundFirstPlayer = true;

                        if (RemapManagerT.instance != null) {
                            RemapManagerT.instance.Initialize();
                        }
                    }


                }
            }
        }
    }

    /// <summary>
    /// Maps a hardware-type string, as stored in playerInputType, to an icon font. The strings in
    /// PS_Id and KB_Id are checked before the platform test, so they get their own fonts even on
    /// versionIndex 5. Every other string, empty included, gets NintendoSwitchFont on versionIndex
    /// 5 and xboxFont otherwise.
    /// </summary>
    public Font GetIconFont(string iconString) {

        string PS_Id = "cd9718bf-a87a-44bc-8716-60a0def28a9f";
        string KB_Id = "ae4830f9-63db-4d4c-90b3-1beb46ecaf49";


        if (iconString == PS_Id) {
            return PlatformScript.instance.playstationFont;
        }
        
        if (iconString == KB_Id) {
            return PlatformScript.instance.keyboardFont;
        }

        if (PlatformScript.instance.versionIndex == 5) {
            return PlatformScript.instance.NintendoSwitchFont;
        }

        return PlatformScript.instance.xboxFont;

    }


}

/// <summary>
/// Serializable so Unity can show and save this nested string list in the inspector inside plIcons.
/// </summary>
[System.Serializable]
public class BelritoPlayerIcons {
    public List<string> iconStrings = new List<string>();
}
