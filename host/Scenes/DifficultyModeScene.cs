// The scene "DifficultyMode": the play style picker, a spinning box with four legs and their button icons.
using UnityEngine;
using UnityEngine.UI;

public static class DifficultyModeScene
{
    public static void Build()
    {
        Make.Camera();
        DifficultyModeSelect select = Make.Object<DifficultyModeSelect>("DifficultyMode");
        Transform canvas = select.transform;
        Make.Label("Title", canvas, "Mode_Title", 0f, 300f);
        select.modeStrings = new[] { "Mode_Casual", "Mode_Competitive" };
        select.descStrings = new[] { "Mode_CasualDesc", "Mode_CompetitiveDesc" };
        select.modeString = Make.Text("Mode", canvas, "", 0f, -200f);
        select.descString = Make.Text("Description", canvas, "", 0f, -280f);

        // Legs and icon slots in the pad's order: a at the bottom, b right, y top, x left.
        Vector2[] around = { new Vector2(0f, -1f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(-1f, 0f) };
        select.cubeObj = Make.Object("Box", canvas).transform;
        select.aSlideCheck = Make.Object("Leg A", select.cubeObj, around[0].x, around[0].y).transform;
        select.bSlideCheck = Make.Object("Leg B", select.cubeObj, around[1].x, around[1].y).transform;
        select.ySlideCheck = Make.Object("Leg Y", select.cubeObj, around[2].x, around[2].y).transform;
        select.xSlideCheck = Make.Object("Leg X", select.cubeObj, around[3].x, around[3].y).transform;
        select.allLegBases = new[] { select.aSlideCheck, select.bSlideCheck, select.ySlideCheck, select.xSlideCheck };
        // SetUiPos is called with x and y swapped (a, b, x, y into a, b, y, x), so the icons are listed a, b, y, x.
        string[] icons = { "Ⓐ", "Ⓑ", "Ⓒ", "Ⓓ" };
        for (int i = 0; i < 4; i++)
        {
            select.uiPosList.Add(Make.Object("Slot " + i, canvas, 2f * around[i].x, 2f * around[i].y).transform);
            select.uiIcons.Add(Make.Object<Text>("Icon " + icons[i], canvas).gameObject);
            select.uiIcons[i].GetComponent<Text>().text = icons[i];
        }
    }
}
