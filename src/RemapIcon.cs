/*
 * Turns a binding's display name into a single icon character and shows it on a UI Text.
 * SetIconAtStart maps gamepad names and single letters to characters, then, for keyboard rows,
 * lets a second table of key names override that result. The chosen character is stored in
 * currentIcon, which the remap rows copy into the player icon table every frame. myPrimaryLabel is
 * the only input and must be set before the call.
 */
using UnityEngine;

public class RemapIcon : MonoBehaviour {

    /// <summary>
    /// Fetched in Awake from this object, so Awake must have run before SetIconAtStart writes to
    /// it.
    /// </summary>
    public UnityEngine.UI.Text myText;
    /// <summary>
    /// Name matched by SetIconAtStart. The remap rows copy it into their label every frame.
    /// </summary>
    public string myPrimaryLabel;
    public string originalIcon;
    /// <summary>
    /// String form of myChar from the last SetIconAtStart call. It is empty until that call.
    /// </summary>
    public string currentIcon;
    public char myChar;

	// Use this for initialization
	void Awake ()
    {
        myText = GetComponent<UnityEngine.UI.Text>();
    }
	
	void Start ()
    {
		
	}

    public void SetIconAtStart(bool keyboardButton)
    {
        // Fallback for names that match no case in either switch.
        myChar = '∧';

        // Different pads' names for the same position share one character: for example "Circle"
        // and "B" both give 'Ⓑ', and "Square", "X" and "D" all give 'Ⓓ'.
        switch (myPrimaryLabel)
        {          
            case "B":
            case "Circle":
                myChar = 'Ⓑ';
                break;
            case "X":
            case "Square":
            case "D":
                myChar = 'Ⓓ';
                break;
            case "A":
            case "Cross":
                myChar = 'Ⓐ';
                break;
            case "Y":
            case "Triangle":
            case "C":
                myChar = 'Ⓒ';
                break;
            case "D-Pad Right":
            case "H":
            case "Right Button":
            case "Left Stick Right":
            case "Stick Right":
                myChar = 'Ⓗ';
                break;
            case "D-Pad Left":
            case "F":
            case "Left Button":
            case "Left Stick Left":
            case "Stick Left":
                myChar = 'Ⓕ';
                break;
            case "D-Pad Up":
            case "G":
            case "Up Button":
            case "Left Stick Up":
            case "Stick Up":
                myChar = 'Ⓖ';
                break;
            case "D-Pad Down":
            case "E":
            case "Down Button":
            case "Left Stick Down":
            case "Stick Down":
                myChar = 'Ⓔ';
                break;
            case "Left Shoulder":
            case "L1":
            case "I":
                myChar = 'Ⓘ';
                break;
            case "Touchpad Button":
            case "K":
            case "Back" :
                myChar = 'Ⓚ';
                break;
            case "Right Shoulder":
            case "R1":
            case "L":
                myChar = 'Ⓛ';
                break;
            case "Start":
            case "Options":
            case "Share":
            case "J":
                myChar = 'Ⓙ';
                break;
            case "Left Trigger":
            case "M":
                myChar = 'Ⓜ';
                break;
            case "Right Trigger":
            case "N":
                myChar = 'Ⓝ';
                break;
            case "Right Stick Button":
            case "P":
                myChar = 'Ⓟ';
                break;
            case "Left Stick Button":
            case "O":
                myChar = 'Ⓞ';
                break;
        }

        // Runs after the first switch, so names found in both tables end with the keyboard
        // character. With keyboardButton true, "X" first becomes 'Ⓓ' and then 'Ⓧ', and "Y" goes
        // from 'Ⓒ' to 'Ⓨ'. Names matched only by the first switch, such as "D", keep their first
        // character.
        if(keyboardButton)
        {
            switch (myPrimaryLabel)
            {
                case "Q":
                    myChar = 'Ⓠ';
                    break;
                case "R":
                    myChar = 'Ⓡ';
                    break;
                case "S":
                    myChar = 'Ⓢ';
                    break;
                case "T":
                    myChar = 'Ⓣ';
                    break;
                case "U":
                    myChar = 'Ⓤ';
                    break;
                case "V":
                    myChar = 'Ⓥ';
                    break;
                case "W":
                    myChar = 'Ⓦ';
                    break;
                case "X":
                    myChar = 'Ⓧ';
                    break;
                case "Y":
                    myChar = 'Ⓨ';
                    break;
                case "Z":
                    myChar = 'Ⓩ';
                    break;
                // Top-row digits and keypad digits share one character; the same holds for Return
                // and Keypad Enter, and for the left and right modifier keys.
                case "1":
                case "Keypad 1":
                    myChar = '①';
                    break;
                case "2":
                case "Keypad 2":
                    myChar = '②';
                    break;
                case "3":
                case "Keypad 3":
                    myChar = '③';
                    break;
                case "4":
                case "Keypad 4":
                    myChar = '④';
                    break;
                case "5":
                case "Keypad 5":
                    myChar = '⑤';
                    break;
                case "6":
                case "Keypad 6":
                    myChar = '⑥';
                    break;
                case "7":
                case "Keypad 7":
                    myChar = '⑦';
                    break;
                case "8":
                case "Keypad 8":
                    myChar = '⑧';
                    break;
                case "9":
                case "Keypad 9":
                    myChar = '⑨';
                    break;
                case "0":
                case "Keypad 0":
                    myChar = '⓪';
                    break;
                case "F1":
                    myChar = '❶';
                    break;
                case "F2":
                    myChar = '❷';
                    break;
                case "F3":
                    myChar = '❸';
                    break;
                case "F4":
                    myChar = '❹';
                    break;
                case "F5":
                    myChar = '❺';
                    break;
                case "F6":
                    myChar = '❻';
                    break;
                case "F7":
                    myChar = '❼';
                    break;
                case "F8":
                    myChar = '❽';
                    break;
                case "F9":
                    myChar = '❾';
                    break;
                case "F10":
                    myChar = '❿';
                    break;
                case "F11":
                    myChar = '∞';
                    break;
                case "F12":
                    myChar = '∮';
                    break;
                case "Tab":
                    myChar = '≠';
                    break;
                case "Caps Lock":
                    myChar = '≡';
                    break;
                case "Space":
                    myChar = '∠';
                    break;
                case "ESC":
                    myChar = '∩';
                    break;
                case "Return":
                case "Keypad Enter":
                    myChar = '∪';
                    break;
                case "Backspace":
                    myChar = '∫';
                    break;
                case "Left Shift":
                case "Right Shift":
                    myChar = '∴';
                    break;
                case "Keypad -":
                case "-":
                    myChar = '－';
                    break;
                case "Left Alt":
                case "Right Alt":
                    myChar = '≥';
                    break;
                case "Left Control":
                case "Right Control":
                    myChar = '≦';
                    break;
                case "Keypad +":
                case "+":
                    myChar = '＋';
                    break;
                case "Keypad *":
                    myChar = '×';
                    break;
                case "Right Arrow":
                      myChar = '▶';
                    break;
                case "Down Arrow":
                    myChar = '▼';
                    break;
                case "Left Arrow":
                    myChar = '◀';
                    break;
                case "Up Arrow":
                    myChar = '▲';
                    break;
            }
        }

        // "None", the text the remap rows show for a missing binding, gets its own character
        // instead of the fallback.
        if (myPrimaryLabel == "None")
            myChar = '"';


        // currentIcon and the visible text are set together, so they match after every call.
        myText.text =(currentIcon = myChar.ToString());
    }

	
}
