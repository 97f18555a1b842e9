// The MainMenu scene's party screens: the join screen (a join prompt and a player entry for each of four players) and
// the party node with the short and the long party, which queue the versus levels.
using UnityEngine;

public static class PartyScreens
{
    public static void Build(MainMenu menu)
    {
        Transform prompts = MainMenuScene.NonNavigation("JoinPrompts", menu.partyFindPlayerNode);
        menu.joinControllerObjects = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            float x = -720f + 480f * i;
            GameObject prompt = Make.Label("PressToJoin" + (i + 1), prompts, "Party_PressToJoin", x, 0f).gameObject;
            menu.joinControllerObjects[i] = prompt;
            menu.plPressAnyKeyList.Add(prompt);
            MenuPlayerEntry entry = CoopJoin.Entry(menu.partyFindPlayerNode.transform, i);
            entry.name = "PartyPlayer" + (i + 1);
            entry.transform.localPosition = new Vector3(x, 0f, 0f);
            menu.menuPlayerPartyEntries.Add(entry);
        }
        MainMenuScene.Button(menu.partyNode, MenuButton.MenuButtonTypes.partyLevelsSmall, "Party_Small");
        MainMenuScene.Button(menu.partyNode, MenuButton.MenuButtonTypes.partyLevelsMedium, "Party_Medium");
        menu.versusLevelList.AddRange(Versus.Levels);
    }
}
