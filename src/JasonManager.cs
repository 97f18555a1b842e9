/*
 * Saves and loads editor levels as JSON files under Application.persistentDataPath and rebuilds
 * scene objects from the saved records. Save gathers the level settings from LevelEditor.instance
 * and reads every GameObject in listOfBoxes through its AssetData component. It writes the same
 * JSON twice: once as a root file and once inside a folder named after the level. Load clears the
 * scene, parses the root file, and spawns prefabs from the AssetHolder list that each record's
 * tabIndex picks. SpawnObject adds each new object back to listOfBoxes so a later Save captures
 * it, and the static instance is null until Awake runs.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class JasonManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it holds whichever component awoke last and is null before any Awake.
    /// </summary>
    public static JasonManager instance;
    
    /// <summary>
    /// Every entry must carry an AssetData component, because Save and ClearLevel call
    /// GetComponent&lt;AssetData&gt;() on each one without a null check.
    /// </summary>
    public List<GameObject> listOfBoxes = new List<GameObject>();

    void Awake()
    {
        instance = this;
    }

    public List<LevelData> storedData = new List<LevelData>();
    public int currentUndo;
    private int maxUndos = 20;

    /// <summary>
    /// Builds one LevelData from the editor state and the objects in listOfBoxes, then writes it to
    /// persistentDataPath/name.json and to persistentDataPath/name/name.json.
    /// </summary>
    public void Save()
    {
        Debug.Log("Saving File");

        string levelFolderName = LevelEditor.instance.currentLevelName;

        // The folder must exist before the second WriteAllText at the end writes into it.
        if (!Directory.Exists(Application.persistentDataPath + "/" + levelFolderName))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/" + levelFolderName);
        }

        // Removes the earlier copies in both locations before the new JSON is written.
        if (File.Exists(Application.persistentDataPath + "/" + levelFolderName + "/" + LevelEditor.instance.currentLevelName + ".json"))
        {
            File.Delete(Application.persistentDataPath + "/" + levelFolderName + "/" + LevelEditor.instance.currentLevelName + ".json");
        }

        if (File.Exists((Application.persistentDataPath + "/" + LevelEditor.instance.currentLevelName + ".json")))
        {
            File.Delete(Application.persistentDataPath + "/" + LevelEditor.instance.currentLevelName + ".json");
        }


        LevelData levelData = new LevelData();

        levelData.parallaxVectors.Clear();
        // Parallax layers are stored by position, and Load writes them back to the same indexes.
        for (int i = 0; i < LevelEditor.instance.parallaxLayers.Count; i++)
        {
            levelData.parallaxVectors.Add(LevelEditor.instance.parallaxLayers[i]);
        }

        levelData.levelSong = LevelEditor.instance.levelMusic;
        levelData.backgroundStartMood = LevelEditor.instance.levelMood;
        levelData.gameMode = LevelEditor.instance.lvlGameMode;
        levelData.levelDescription = LevelEditor.instance.uLevelDescText.text;
        levelData.editorVersion = LevelEditor.instance.dataScript.editorVersion;

        for (int i = 0; i < LevelEditor.instance.uTags.Count; i++)
        {
            levelData.levelTags.Add(LevelEditor.instance.uTags[i]);
        }

        List<ObjectData> newObjectDatas = new List<ObjectData>();

        // Each object becomes one record, keeping its world position and rotation but its local
        // scale.
        for (int i = 0; i < listOfBoxes.Count; i++)
        {
            ObjectData tempObject = new ObjectData();

            tempObject.objectName = listOfBoxes[i].GetComponent<AssetData>().assetName;
            tempObject.tabIndex = listOfBoxes[i].GetComponent<AssetData>().tabIndex;
            tempObject.assetIndex = listOfBoxes[i].GetComponent<AssetData>().assetIndex;
            tempObject.idIndex = listOfBoxes[i].GetComponent<AssetData>().idIndex;
            tempObject.sortingIndex = listOfBoxes[i].GetComponent<AssetData>().sortingIndex;
            tempObject.objectValue = listOfBoxes[i].GetComponent<AssetData>().objectValue;
            tempObject.saveIndex = listOfBoxes[i].GetComponent<AssetData>().saveIndex;
            tempObject.position = listOfBoxes[i].transform.position;
            tempObject.scale = listOfBoxes[i].transform.localScale;
            tempObject.rotation = listOfBoxes[i].transform.rotation;

            // Properties are copied in order, because SpawnObject restores them by matching index.
            for (int j = 0; j < listOfBoxes[i].GetComponent<AssetData>().objValue.Count; j++)
            {
                tempObject.objectProperty.Add(listOfBoxes[i].GetComponent<AssetData>().objValue[j]);
            }

            newObjectDatas.Add(tempObject);
        }

        levelData.objectDatas = newObjectDatas.ToArray();

        // The second argument turns on pretty-printing, so the file is indented and readable.
        string json = JsonUtility.ToJson(levelData, true);
        // The root copy is the one that Load, listOfLevelsInFolder, DeleteLevel and RenamedLevel
        // use.
        File.WriteAllText(Application.persistentDataPath + "/" + LevelEditor.instance.currentLevelName + ".json", json);

        File.WriteAllText(Application.persistentDataPath + "/" + levelFolderName + "/" + LevelEditor.instance.currentLevelName + ".json", json);
    }


    /// <summary>
    /// Replaces the current scene with the level stored in persistentDataPath/levelToLoad.json and
    /// copies its settings back into LevelEditor.
    /// </summary>
    public void Load(string levelToLoad)
    {
        Debug.Log("Loading File");

        // Starts shrinking the old objects and empties the object and spawn lists before anything
        // new is spawned.
        ClearLevel();

        LevelEditor.instance.uLevelDescText.text = "";
        // Cleared here because the saved tags are appended, not assigned, further down.
        LevelEditor.instance.uTags.Clear();

        listOfBoxes.Clear();

        // ReadAllText throws if the root file is missing, and by then the old scene has already
        // been cleared.
        string json = File.ReadAllText(Application.persistentDataPath + "/" + levelToLoad + ".json");
        LevelData levelData = JsonUtility.FromJson<LevelData>(json);

        // A record spawns only when its tabIndex is 0 to 6 and its assetIndex is below that list's
        // Count; other records are skipped. For example, tabIndex 2 with assetIndex 5 and five
        // objectObjects is skipped.
        for (int i = 0; i < levelData.objectDatas.Length; i++)
        {
            if (levelData.objectDatas[i].tabIndex == 0 && levelData.objectDatas[i].assetIndex < AssetHolder.instance.terrainObjects.Count)
            {
                SpawnObject(levelData, i, AssetHolder.instance.terrainObjects[levelData.objectDatas[i].assetIndex]);
            }

            if (levelData.objectDatas[i].tabIndex == 1 && levelData.objectDatas[i].assetIndex < AssetHolder.instance.decorationObjects.Count)
            {
                SpawnObject(levelData, i, AssetHolder.instance.decorationObjects[levelData.objectDatas[i].assetIndex]);
            }

            if (levelData.objectDatas[i].tabIndex == 2 && levelData.objectDatas[i].assetIndex < AssetHolder.instance.objectObjects.Count)
            {
                SpawnObject(levelData, i, AssetHolder.instance.objectObjects[levelData.objectDatas[i].assetIndex]);
            }

            if (levelData.objectDatas[i].tabIndex == 3 && levelData.objectDatas[i].assetIndex < AssetHolder.instance.triggerObjects.Count)
            {
                SpawnObject(levelData, i, AssetHolder.instance.triggerObjects[levelData.objectDatas[i].assetIndex]);
            }

            if (levelData.objectDatas[i].tabIndex == 4 && levelData.objectDatas[i].assetIndex < AssetHolder.instance.vegetationObjects.Count)
            {
                SpawnObject(levelData, i, AssetHolder.instance.vegetationObjects[levelData.objectDatas[i].assetIndex]);
            }

            if (levelData.objectDatas[i].tabIndex == 5 && levelData.objectDatas[i].assetIndex < AssetHolder.instance.devObjects.Count)
            {
                SpawnObject(levelData, i, AssetHolder.instance.devObjects[levelData.objectDatas[i].assetIndex]);
            }

            if (levelData.objectDatas[i].tabIndex == 6 && levelData.objectDatas[i].assetIndex < AssetHolder.instance.foregroundObjects.Count)
            {
                SpawnObject(levelData, i, AssetHolder.instance.foregroundObjects[levelData.objectDatas[i].assetIndex]);
            }
        }       

        // Writes by index, so LevelEditor.parallaxLayers needs at least as many entries as the
        // saved list.
        for (int i = 0; i < levelData.parallaxVectors.Count; i++)
        {
            LevelEditor.instance.parallaxLayers[i] = levelData.parallaxVectors[i];
        }

        LevelEditor.instance.levelMusic = levelData.levelSong;
        LevelEditor.instance.levelMood = levelData.backgroundStartMood;
        LevelEditor.instance.lvlGameMode = levelData.gameMode;        
        LevelEditor.instance.uLevelDescText.text = levelData.levelDescription;

        for (int i = 0; i < levelData.levelTags.Count; i++)
        {
            LevelEditor.instance.uTags.Add(levelData.levelTags[i]);
        }

        Debug.Log("Loaded the text");
    }

    /// <summary>
    /// Instantiates prefab obj at the saved position and rotation, copies record i into its
    /// AssetData, registers it, and starts it growing from zero scale.
    /// </summary>
    private void SpawnObject(LevelData levelData, int i, GameObject obj)
    {
        GameObject tempObj = Instantiate(obj, levelData.objectDatas[i].position, levelData.objectDatas[i].rotation);

        AssetData assetScript = tempObj.GetComponent<AssetData>();
        assetScript.tabIndex = levelData.objectDatas[i].tabIndex;
        assetScript.assetIndex = levelData.objectDatas[i].assetIndex;
        // The name comes from the prefab, not from the saved objectName.
        assetScript.assetName = obj.name;
        assetScript.idIndex = levelData.objectDatas[i].idIndex;
        assetScript.sortingIndex = levelData.objectDatas[i].sortingIndex;
        assetScript.saveIndex = levelData.objectDatas[i].saveIndex;
        
        // A sortingIndex of 0 keeps the prefab's own sortingOrder, as does an object with no
        // SpriteRenderer.
        if (assetScript.sortingIndex != 0)
        {
            if (tempObj.GetComponent<SpriteRenderer>() != null) 
            {
                tempObj.GetComponent<SpriteRenderer>().sortingOrder = assetScript.sortingIndex;
            }
        }

        assetScript.objectValue = levelData.objectDatas[i].objectValue;

        // Assigns by index, so the prefab's objValue list must already hold at least as many
        // entries as the saved properties.
        if (assetScript.useObjectProperties)
        {
            for (int g = 0; g < levelData.objectDatas[i].objectProperty.Count; g++)
            {
                assetScript.objValue[g] = levelData.objectDatas[i].objectProperty[g];
            }
        }

        // Records with tabIndex 3 and assetIndex 0 are tracked as player spawns, and ClearLevel
        // empties that list.
        if (assetScript.tabIndex == 3 && assetScript.assetIndex == 0)
        {
            LevelEditor.instance.playerSpawnsList.Add(assetScript);
        }

        // The object starts invisible at zero scale, and the saved scale is passed on as
        // targetScale for the Scale coroutine to reach.
        tempObj.transform.localScale = Vector2.zero;
        listOfBoxes.Add(tempObj);

        //Target size scaling        
        assetScript.targetScale = levelData.objectDatas[i].scale;
        // The coroutine runs on this component, not on the spawned object.
        StartCoroutine(assetScript.Scale(assetScript.scaleUp));        
    }

    /// <summary>
    /// Starts the scaleDown coroutine on each object, then drops every reference at once, so
    /// nothing here waits for the coroutines or destroys the objects.
    /// </summary>
    public void ClearLevel()
    {
        for (int i = 0; i < listOfBoxes.Count; i++)
        {
            StartCoroutine(listOfBoxes[i].GetComponent<AssetData>().Scale(listOfBoxes[i].GetComponent<AssetData>().scaleDown));
        }

        listOfBoxes.Clear();
        LevelEditor.instance.playerSpawnsList.Clear();
    }

    /// <summary>
    /// Returns the base names of the .json files directly in persistentDataPath. Files in
    /// subfolders are not listed, because GetFiles without a SearchOption searches only the top
    /// folder.
    /// </summary>
    public List<string> listOfLevelsInFolder()
    {
        List<string> levelList = new List<string>();
        DirectoryInfo levelDirInfo = new DirectoryInfo(Application.persistentDataPath + "/");
        FileInfo[] jsonFileInfo = levelDirInfo.GetFiles("*.json");

        foreach (FileInfo file in jsonFileInfo)
        {
            // Takes the text after the last (back)slash and then the part before the first dot, so a
            // name like "a.b.json" comes back as "a".
            string[] tempStringFilePath = file.ToString().Split(new string[] { "\\", "/" }, System.StringSplitOptions.None);
            string[] tempStringNoJson = tempStringFilePath[tempStringFilePath.Length - 1].Split(new string[] { "." }, System.StringSplitOptions.None);
            levelList.Add(tempStringNoJson[0]);
        }

        return levelList;
    }

    /// <summary>
    /// Deletes only the root file of the current level, leaving the copy inside its folder, then
    /// clears the scene.
    /// </summary>
    public void DeleteLevel()
    {
        if (File.Exists((Application.persistentDataPath + "/" + LevelEditor.instance.currentLevelName + ".json")))
        {
            File.Delete(Application.persistentDataPath + "/" + LevelEditor.instance.currentLevelName + ".json");
        }

        ClearLevel();
    }

    /// <summary>
    /// Removes only the old root file, leaving the old folder copy in place and writing no file
    /// under the new name.
    /// </summary>
    public void RenamedLevel(string oldLevel)
    {
        if (File.Exists((Application.persistentDataPath + "/" + oldLevel + ".json")))
        {
            File.Delete(Application.persistentDataPath + "/" + oldLevel + ".json");
        }
    }
}
