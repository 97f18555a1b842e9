// The options screen's unlock-code page: its entry on the settings main node, the field the code is typed
// into, the check button, and CodeSystem (with CodeGeneration) with the notice that slides in for an item.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class UnlockCodes
{
    public static void Build(SettingsScript settings)
    {
        MenuNodeScript node = settings.unlockCodeNode = SettingsMenu.Page(settings, SettingsButton.SettingsButtonTypes.unlockCodes, "Settings_UnlockCodes");
        TMP_InputField field = Make.Object<TMP_InputField>("CodeField", MainMenuScene.NonNavigation("Code", node), 0f, 200f);
        field.textComponent = Make.Text("CodeText", field.transform, "");
        SettingsMenu.Button(node, SettingsButton.SettingsButtonTypes.checkCode, "Settings_CheckCode");

        CodeSystem codes = Make.Object<CodeSystem>("CodeSystem", node.transform);
        codes.codeGen = codes.gameObject.AddComponent<CodeGeneration>();
        codes.codeStringText = (TextMeshProUGUI)field.textComponent;
        codes.unlockNode = Make.Object("CodeUnlock", codes.transform, 400f, 0f).transform;
        codes.unlockImage = Make.Object<Image>("CodeUnlockImage", codes.unlockNode);
        codes.slideCurve = Make.Curve(0f, 1f);
        codes.demoLevelUnlock = Cosmetics.Find(Cosmetics.CodeBox);
        codes.demoParUnlock = new[] { Cosmetics.Find(Cosmetics.CodeLegs), Cosmetics.Find(Cosmetics.CodeFace), Cosmetics.Find(Cosmetics.CodeHat) };
    }
}
