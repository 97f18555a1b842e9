/*
 * Reads one level's JSON from the first available source, spawns every saved object whose tab and
 * asset indexes match an asset list, then sets parallax, mood, author, music, game mode and the
 * level ID. It uses the shared SaveManager and AssetHolder singletons. FillLevel runs once: in
 * Awake when mainMenuLevel is unassigned, otherwise in Start. SpawnObject builds one object and
 * copies its saved fields onto the spawned AssetData.
 */
using UnityEngine;
using System.IO;

//Checks if a custom level is going to be loaded and then loads that or the normal level
public class LevelLoader : MonoBehaviour
{
    public TextAsset mainMenuLevel;
    string levelJson;
    bool leftLevel;

    private void Awake()
    {
        // With mainMenuLevel assigned, loading waits until Start, which runs after every Awake in
        // the scene.
        if (mainMenuLevel == null)
            FillLevel();
    }

    void Start()
    {
        if (mainMenuLevel != null)
            FillLevel();
    }

    void FillLevel()
    {
        // Sources are tried in order: the queued versus level, the first custom level path,
        // SaveManager's currentLevel, and finally persistentDataPath plus "/" plus testLevelName
        // plus ".json". For example, testLevelName "Test" reads "Test.json" in that folder.
        if (SaveManager.instance.versusLevels.Count > 0)
        {
            levelJson = SaveManager.instance.versusLevels[0].myLevelAsset.ToString();
            // Removing the entry makes the next load take the following queued versus level; the
            // custom path list is not shortened here.
            SaveManager.instance.versusLevels.RemoveAt(0);
        }
        else if (SaveManager.instance.customLevelPath.Count > 0)
        {
            levelJson = File.ReadAllText(SaveManager.instance.customLevelPath[0]);
            Debug.Log("Loaded custom level");
        }
        else if (SaveManager.instance.currentLevel != null)
        {
            levelJson = SaveManager.instance.currentLevel.ToString();
        }
        else
        {
            levelJson = File.ReadAllText(Application.persistentDataPath + "/" + SaveManager.instance.testLevelName + ".json");
        }

        //This reads the level data and then spawns its objects
        LevelData loadedLevel = JsonUtility.FromJson<LevelData>(levelJson);
        // tabIndex picks the source list: 0 terrain, 1 decoration, 2 objects, 3 triggers, 4
        // vegetation, 5 dev, 6 foreground. Any other tab, or an assetIndex at or past that list's
        // count, spawns nothing and gives no error.
        for (int i = 0; i < loadedLevel.objectDatas.Length; i++)
        {
            if (loadedLevel.objectDatas[i].tabIndex == 0)
            {
                if (loadedLevel.objectDatas[i].assetIndex < AssetHolder.instance.terrainObjects.Count)
                    SpawnObject(loadedLevel, i, AssetHolder.instance.terrainObjects[loadedLevel.objectDatas[i].assetIndex]);
            }
            if (loadedLevel.objectDatas[i].tabIndex == 1)
            {
                if (loadedLevel.objectDatas[i].assetIndex < AssetHolder.instance.decorationObjects.Count)
                    SpawnObject(loadedLevel, i, AssetHolder.instance.decorationObjects[loadedLevel.objectDatas[i].assetIndex]);
            }
            if (loadedLevel.objectDatas[i].tabIndex == 2)
            {
                if (loadedLevel.objectDatas[i].assetIndex < AssetHolder.instance.objectObjects.Count)
                    SpawnObject(loadedLevel, i, AssetHolder.instance.objectObjects[loadedLevel.objectDatas[i].assetIndex]);
            }
            if (loadedLevel.objectDatas[i].tabIndex == 3)
            {
                if (loadedLevel.objectDatas[i].assetIndex < AssetHolder.instance.triggerObjects.Count)
                    SpawnObject(loadedLevel, i, AssetHolder.instance.triggerObjects[loadedLevel.objectDatas[i].assetIndex]);
            }
            if (loadedLevel.objectDatas[i].tabIndex == 4)
            {
                if (loadedLevel.objectDatas[i].assetIndex < AssetHolder.instance.vegetationObjects.Count)
                    SpawnObject(loadedLevel, i, AssetHolder.instance.vegetationObjects[loadedLevel.objectDatas[i].assetIndex]);
            }
            if (loadedLevel.objectDatas[i].tabIndex == 5)
            {
                // Dev objects spawn only when a currentHolder exists or the level editor is in
                // use; otherwise they are skipped. Both branches spawn the same prefab.
                if (loadedLevel.objectDatas[i].assetIndex < AssetHolder.instance.devObjects.Count && SaveManager.instance.currentHolder != null)
                    SpawnObject(loadedLevel, i, AssetHolder.instance.devObjects[loadedLevel.objectDatas[i].assetIndex]);
                else if (loadedLevel.objectDatas[i].assetIndex < AssetHolder.instance.devObjects.Count && SaveManager.instance.usingLevelEditor)
                    SpawnObject(loadedLevel, i, AssetHolder.instance.devObjects[loadedLevel.objectDatas[i].assetIndex]);
            }
            if (loadedLevel.objectDatas[i].tabIndex == 6)
            {
                if (loadedLevel.objectDatas[i].assetIndex < AssetHolder.instance.foregroundObjects.Count)
                    SpawnObject(loadedLevel, i, AssetHolder.instance.foregroundObjects[loadedLevel.objectDatas[i].assetIndex]);
            }
        }

        // levelID is the holder's levelId, except that a levelId of 100 and a missing holder both
        // give 0.
        if (SaveManager.instance.currentHolder != null)
        {
            if (SaveManager.instance.currentHolder.levelId != 100)
                AutoSplitterData.levelID = SaveManager.instance.currentHolder.levelId;
            else
                AutoSplitterData.levelID = 0;
        }
        else
            AutoSplitterData.levelID = 0;

        //Update Parallaxing
        if (loadedLevel.parallaxVectors.Count > 0)
        {
            // Saved vectors are copied by position. With 3 camera layers and 5 saved vectors, only
            // the first 3 vectors are used.
            CameraScript cameraScript = FindObjectOfType<CameraScript>();

            // Layers past the end of the saved list keep their own effect.
            for (int i = 0; i < cameraScript.parallaxes.Count && i < loadedLevel.parallaxVectors.Count; i++)
            {
                cameraScript.parallaxes[i].parallaxEffect = loadedLevel.parallaxVectors[i];
            }
        }


        // The level's start mood goes both to LevelManager.ChangeMood and to the music ambience
        // setup.
        LevelManager levelManager = FindObjectOfType<LevelManager>();

        levelManager.FillInstance();
        levelManager.ChangeMood(loadedLevel.backgroundStartMood);
        levelManager.levelAuthor = loadedLevel.levelAuthor;
        MusicManager.instance.SetupAmbience(loadedLevel.backgroundStartMood, loadedLevel.levelSong, loadedLevel.gameMode);
        GameModeManager.instance.SetUpGameMode(loadedLevel.gameMode);
    }

    //Loads objects (this is a big long method but it does the trick)
    void SpawnObject(LevelData levelData, int i, GameObject prefab)
    {
        // The object is placed at its saved position and rotation; its saved scale is applied
        // below, after the AssetData fields are set.
        GameObject go = Instantiate(prefab, levelData.objectDatas[i].position, levelData.objectDatas[i].rotation);
        AssetData assetData = go.GetComponent<AssetData>();

        assetData.tabIndex = levelData.objectDatas[i].tabIndex;
        assetData.assetIndex = levelData.objectDatas[i].assetIndex;
        // The name comes from the prefab, not the instance, so it has no "(Clone)" suffix.
        assetData.assetName = prefab.name;
        assetData.idIndex = levelData.objectDatas[i].idIndex;
        assetData.objectValue = levelData.objectDatas[i].objectValue;
        assetData.sortingIndex = levelData.objectDatas[i].sortingIndex;
        assetData.saveIndex = levelData.objectDatas[i].saveIndex;
        // A sortingIndex of 0 keeps the prefab's own sorting order. Objects without a
        // SpriteRenderer ignore the value.
        if (assetData.sortingIndex != 0 && go.GetComponent<SpriteRenderer>() != null)
            go.GetComponent<SpriteRenderer>().sortingOrder = assetData.sortingIndex;

        go.transform.localScale = levelData.objectDatas[i].scale;

        // Saved properties are copied into objValue by position, so objValue needs at least as
        // many slots as the saved list. Prefabs without useObjectProperties keep their default
        // values.
        if (assetData.useObjectProperties)
        {
            for (int ii = 0; ii < levelData.objectDatas[i].objectProperty.Count; ii++)
            {
                assetData.objValue[ii] = levelData.objectDatas[i].objectProperty[ii];
            }
        }
        
    }

    void Update()
    {
        // The cursor is hidden again on every frame while this component is enabled.
        Cursor.visible = false;
    }
}
