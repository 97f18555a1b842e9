/*
 * At Start, builds a string of the distinct characters of allStrings, in first-seen order.
 */
using System.Collections.Generic;
using UnityEngine;

public class UniqueCharacterScript : MonoBehaviour
{
    public string allStrings;
    public string uniqueCharacters;
    // Start is called before the first frame update
    void Start()
    {
        uniqueCharacters = RemoveDupes(allStrings);
    }

    /// <summary>
    /// Keeps the first occurrence of each character, for example "aabca" becomes "abc".
    /// </summary>
    string RemoveDupes(string s)
    {
        string result = string.Empty;
        List<char> alphabet = new List<char>();

        foreach(var character in s)
        {
            if (!alphabet.Contains(character))
            {
                result += character;
                alphabet.Add(character);
            }
        }

        return result;
    }
}
