using UnityEngine;

/// <summary>
/// One language in the settings list; languageString is the name the settings show.
/// </summary>
public class LanguageFile : ScriptableObject
{
    public string languageString;
}
