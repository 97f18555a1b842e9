/*
 * Outside the level editor, this object replaces itself at start with an instance of
 * objectToSpawnAtStart at the same position and rotation. It configures that instance from its own
 * AssetData and then deactivates itself. Inside the editor it stays in place, and Update can keep
 * AssetData.idIndex equal to one of its values rounded down.
 */
using UnityEngine;

public class ObjectSpawnAtStart : MonoBehaviour
{
    private AssetData ad;
    public GameObject objectToSpawnAtStart;
    public bool setIdInUpdate;
    public int valueIndex;
    public bool spawningPlayer;
    public bool scaleObjectOnStart;

    private void Start()
    {
        // ad is set before the editor check so that Update can use it while in the editor.
        ad = this.GetComponent<AssetData>();

        if (LevelEditor.instance != null)
        {
            return;
        }
        else
        {
            GameObject obj = Instantiate(objectToSpawnAtStart, this.transform.position, this.transform.rotation);
            if (obj.GetComponent<QuestItem>() != null)
                obj.GetComponent<QuestItem>().questId = this.GetComponent<AssetData>().idIndex;
            if (obj.GetComponent<TurretScript>() != null)
            {
                // Turret value 0 is raised to at least 0.1 before setup. Values 1 and 2 are
                // truncated, so 2.9 gives 2.
                if (ad.objValue[0] < 0.1f)
                    ad.objValue[0] = 0.1f;
                obj.GetComponent<TurretScript>().SetupTurret(ad.objValue[0], (int)ad.objValue[1], (int)ad.objValue[2]);

            }
            if (obj.GetComponent<PushBox>() != null)
                obj.GetComponent<PushBox>().SetupMe(this.GetComponent<AssetData>());
            if (scaleObjectOnStart)
                obj.transform.localScale = transform.localScale;
            this.gameObject.SetActive(false);
        }
    }
    private void Update()
    {
        if (!setIdInUpdate)
            return;

        // For example, 4.7 gives id 4.
        ad.idIndex = Mathf.FloorToInt(ad.objValue[valueIndex]);
    }
}
