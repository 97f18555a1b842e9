using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

// The options screen and the translations, through the start program's launch and scene builders on a
// temporary data folder.
public class SettingsTests : GameTest
{
    void Play(string script, int frames = 0) => Play(script, frames, 1);

    // Language (0 English, 1 French), "do not share", casual; then MainMenu.
    void FirstLaunch(int language = 0) => FirstLaunch(before: language == 1 ? "@0.5s tap DownArrow\n" : "");

    // Up to MainMenu's "press any button".
    void LaterLaunch() => LaterLaunch("", 180);

    // Joins with the keyboard, opens the options screen, then its entry at that row.
    void OpenOptions(int entry)
    {
        Play("+0.5s tap S" + string.Concat(Enumerable.Repeat("\n+0.2s tap DownArrow", 5)) + "\n+0.3s tap S"
            + string.Concat(Enumerable.Repeat("\n+0.3s tap DownArrow", entry)) + "\n+0.7s tap S\n+0.6s tap S");
    }

    static string Shown(string name) => Engine.AllObjects.First(go => go.name == name).GetComponent<TextMeshProUGUI>().text;

    [Fact]
    public void ChangedSettingsAreSavedAndLoadedAtTheNextLaunch()
    {
        FirstLaunch();
        LaterLaunch();
        OpenOptions(2);
        // Audio: master is already 10, so right keeps it there; left gives 9; B goes back and saves.
        Play("+0.5s tap RightArrow\n+0.3s tap LeftArrow\n+0.3s tap D");
        Assert.Equal(9, SystemSaveSettings.instance.masterIndex);
        // Graphics: 1280x720 waits for X.
        Play("+0.6s tap UpArrow\n+0.3s tap S\n+0.6s tap LeftArrow");
        Assert.Equal(1920, Screen.width);
        Play("+0.1s tap A\n+0.3s tap D");
        Assert.Equal(1280, Screen.width);

        LaterLaunch();
        Assert.Equal(9, SystemSaveSettings.instance.masterIndex);
        Assert.Equal(1, SystemSaveSettings.instance.resolutionIndex);
        Assert.Equal(720, Screen.height);
        Assert.Equal(0.9f, MusicManager.instance.myLevelSongSource.volume, 3);
    }

    [Fact]
    public void LanguageChosenAtFirstLaunchAndChangedInOptionsRelabelsAndIsSaved()
    {
        FirstLaunch(1);
        Assert.Equal("Appuyez sur un bouton", Shown("PressAnyButton"));
        OpenOptions(3);
        Assert.Equal("Langue", Shown("Settings_Language"));
        Play("+0.3s tap LeftArrow\n+0.3s tap D");
        Assert.Equal("Language", Shown("Settings_Language"));
        Assert.Equal("Tokens: 0", Shown("Tokens"));

        LaterLaunch();
        Assert.Equal(0, SystemSaveSettings.instance.languageIndex);
        Assert.Equal("Press any button", Shown("PressAnyButton"));
    }

    // The dyslexia font gives way to the scene's own font in languages 6 to 9.
    [Fact]
    public void TheDyslexiaFontGivesWayInLanguagesSixToNine()
    {
        FirstLaunch();
        LaterLaunch();
        TextMeshProUGUI row = Engine.AllObjects.First(go => go.name == "Settings_Dyslexia").GetComponent<TextMeshProUGUI>();
        TMP_FontAsset own = row.font;
        SystemSaveSettings.instance.dyslexiaIndex = 1;
        TranslationsManager.instance.ReplaceFontOnAllTexts();
        Assert.Same(TranslationsManager.instance.tmpDyslexiaFont, row.font);
        SystemSaveSettings.instance.languageIndex = 7;
        TranslationsManager.instance.ReplaceFontOnAllTexts();
        Assert.Same(own, row.font);
    }

    // A blank line in a translation file, or the newline that ends it, leaves the lines after it translated.
    [Fact]
    public void ABlankTranslationLineLeavesTheOthers()
    {
        FirstLaunch();
        TranslationsManager t = TranslationsManager.instance;
        BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
        typeof(TranslationsManager).GetField("myTextFile", own).SetValue(t, new TextAsset("Menu_Play,,Play\n\nMenu_Quit,,Quit\n"));
        typeof(TranslationsManager).GetMethod("SplitAllLines", own).Invoke(t, null);
        Assert.Equal("Quit", t.FindOutput("Menu_Quit"));
    }

    [Fact]
    public void CameraShakeOffAndRotationStrengthSurviveARelaunchAndApplyInALevel()
    {
        FirstLaunch();
        SystemSaveSettings.instance.camshake = 1;
        SystemSaveSettings.instance.plRotStrength[0] = 12;
        PlatformScript.instance.SaveSettings();
        LaterLaunch();
        Assert.Equal(1.2f, SystemSaveSettings.instance.rotationVolumeList[0], 3);
        // Solo, Story, the first level; a push off the ground does not shake the camera.
        Play("+0.5s tap S\n+1s tap S\n+1.5s tap S\n+1.3s tap S\n+1.8s hold S 0.2s");
        Assert.Equal("TestScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(Vector3.zero, CameraScript.instance.offset);
        Assert.NotEqual(0f, CameraScript.instance.timer);
    }

    [Fact]
    public void SettingsPlacedUnderAnotherObjectOutliveASceneChange()
    {
        FirstLaunch();
        SystemSaveSettings.instance = null;
        SystemSaveSettings settings = Make.Object<SystemSaveSettings>("Settings", new GameObject("Holder").transform);
        Play("+1 load MainMenu", 0, 2);
        Assert.False(settings == null);
        Assert.Same(settings, SystemSaveSettings.instance);
    }

    [Fact]
    public void ResolutionWaitsForConfirmLeavingKeepsItPendingAndReturnAppliesIt()
    {
        FirstLaunch();
        LaterLaunch();
        OpenOptions(1);
        Play("+0.5s tap LeftArrow\n+0.3s tap D");
        Assert.Equal(2, SystemSaveSettings.instance.resolutionIndex);
        Assert.Equal(1920, Screen.width);
        Play("+0.6s tap S\n+0.6s tap Return");
        Assert.Equal(1, SystemSaveSettings.instance.resolutionIndex);
        Assert.Equal(1280, Screen.width);
    }

    [Fact]
    public void FrenchHasEveryEnglishIdAndLinesKeepTheirCommas()
    {
        string Ids(string language) => string.Join("\n", File.ReadAllLines(Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), "*_" + language + "_Export.txt").Single()).Select(l => l.Split(',')[0]));
        Assert.Equal(Ids("English"), Ids("French"));

        FirstLaunch(1);
        Assert.Equal("Oui, partager des données anonymes", TranslationsManager.instance.FindOutput("Analytics_OptIn"));
        Assert.Equal("Menu_Nothing", TranslationsManager.instance.FindOutput("Menu_Nothing"));
    }
}
