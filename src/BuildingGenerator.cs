/*
 * Creates and places background buildings. Editor buttons fill each block parent with a grid of
 * blocks of random height and material. At runtime the parents are laid end to end along x, one
 * building length (ROW_COUNT × WIDTH) apart, and reused in round-robin order. ResetBuilding hides
 * all parents, restarts the counters and places the first four. Each later call to Place_Building
 * extends the row by one more parent.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System.Collections.Generic;

public class BuildingGenerator : MonoBehaviour
{
    public static BuildingGenerator instance;
    public GameObject buildingSetup;
    public GameObject blockPrefab;
    public GameObject[] blockParent;
    public Material[] blockMat;
    public BoxCollider2D[] blockCollider;
    Vector3 startBlockPos;

    public int ROW_COUNT = 10;
    public int COLUMN_COUNT = 10;
    public float WIDTH = 10;
    public float _MIN_HEIGHT = 1, _MAX_HEIGHT = 1;

    int curretnBuildingCount = 0;
    int buildingIndex = 0;
    List<int> randomBuildingList;

    void Awake()
    {
        instance = this;
        // Start switches the setup off again for video builds. Nothing in this class switches it
        // back on.
        buildingSetup.SetActive(false);
    }
    void Start()
    {
        if(Test_Manager.instance._BUILD_TYPE ==  Test_Manager.BUILDTYPE.VIDEO_BUILD)
        {
            buildingSetup.SetActive(false);
        }

        // Every placement is measured from the first parent's starting position, so Start must run
        // before Place_Building.
        startBlockPos = blockParent[0].transform.localPosition;


        if (Application.isPlaying)
        {
            ResetBuilding();
        }

    }

    public void ResetBuilding()
    {
        randomBuildingList = RDGlobal.GenerateRandom(blockParent.Length - 1, blockParent.Length);
        curretnBuildingCount = 0;
        buildingIndex = 0;
        for (int i = 0; i < blockParent.Length; i++)
        {
            // blockCollider must be at least as long as blockParent. With ROW_COUNT 10 and WIDTH
            // 10, each offset x becomes 125, which is a quarter past the building's 100-unit
            // length.
            blockCollider[i].offset = new Vector2(ROW_COUNT * WIDTH * 1.25f, blockCollider[i].offset.y);
            blockParent[i].gameObject.SetActive(false);
        }

        // With fewer than four parents the index wraps. For example, with 3 parents the fourth
        // call moves parent 0 to x = 3 × ROW_COUNT × WIDTH.
        for (int i = 0; i < 4; i++)
        {
            Place_Building();
        }
    }

    public void SetFog()
    {
        // Fog takes the color of the theme currently selected in ThemeManager.
        RenderSettings.fogColor = ThemeManager.instance.themes[ThemeManager.currentThemeIndex].fogColor;
    }

    public void ChangeMode()
    {
        ResetBuilding();
    }

    public void Place_Building()
    {
        // The count keeps growing while the index wraps, so a reused parent is moved ahead of the
        // others. With ROW_COUNT 10, WIDTH 10 and count 2, it goes 200 units along x.
        blockParent[buildingIndex].transform.localPosition = startBlockPos + new Vector3(ROW_COUNT * WIDTH * curretnBuildingCount, 0, 0);
        blockParent[buildingIndex].gameObject.SetActive(true);

        curretnBuildingCount++;

        buildingIndex++;
        if (buildingIndex == blockParent.Length)
        {
            buildingIndex = 0;
        }
    }

    [Button("Clear Building", ButtonSizes.Medium)]
    void Clear_Buildings()
    {
        for (int j = 0; j < blockParent.Length; j++)
        {
            MeshRenderer[] rends = blockParent[j].GetComponentsInChildren<MeshRenderer>();

            foreach (MeshRenderer rend in rends)
            {
                DestroyImmediate(rend.gameObject);
            }
        }
    }
    [Button("Generate Building", ButtonSizes.Medium)]
    void Generate_Building()
    {
        // Columns below END_VALUE extend toward +z and the rest extend toward -z. With
        // COLUMN_COUNT 10, END_VALUE is 6: columns 0 to 5 sit at z 0 to 50 and columns 6 to 9 at z
        // -10 to -40.
        int END_VALUE = (int)(COLUMN_COUNT  * 0.65f);

        for (int j = 0; j < blockParent.Length; j++)
        {

            // Existing blocks are destroyed first, so running the button again replaces the grid
            // instead of adding to it.
            MeshRenderer[] rends = blockParent[j].GetComponentsInChildren<MeshRenderer>();

            foreach (MeshRenderer rend in rends)
            {
                DestroyImmediate(rend.gameObject);
            }


            for (int i = 0; i < ROW_COUNT; i++)
            {
                for (int k = 0; k < COLUMN_COUNT; k++)
                {
                    Vector3 currentPos = Vector3.zero;

                    GameObject block = Instantiate(blockPrefab);
                    block.transform.parent = blockParent[j].transform;
                    currentPos.x = i * WIDTH;
                    if (k < END_VALUE)
                    {
                        currentPos.z = k * WIDTH;
                    }
                    else
                    {
                        currentPos.z = -((k - (END_VALUE) + 1)) * WIDTH;
                    }


                    block.transform.localPosition = currentPos;



                    Vector3 _scale = new Vector3(WIDTH, WIDTH, WIDTH);

                    // The first column draws heights from _MIN_HEIGHT to _MIN_HEIGHT + 22. Other
                    // columns draw from _MIN_HEIGHT to _MAX_HEIGHT.
                    if (k != 0)
                    {
                        _scale.y = Random.Range(_MIN_HEIGHT, _MAX_HEIGHT);
                    }
                    else
                    {
                        _scale.y = Random.Range(_MIN_HEIGHT, _MIN_HEIGHT + 22);
                    }

                    block.transform.localScale = _scale;
                    // sharedMaterial assigns the asset directly, without creating a copy for each
                    // block.
                    block.GetComponent<MeshRenderer>().sharedMaterial = blockMat[Random.Range(0, blockMat.Length)];
                }
            }

        }
        // After the grid is rebuilt, the parents are placed again.
        ResetBuilding();
    }

}
