/*
 * Spawns falling items on a timer and gives each one a weighted-random colour along with the
 * shared geometry it moves by. Start places the entry point one stage above a fixed corner. It
 * places the spawn point a whole number of stages above that, so the stepped falls land exactly on
 * the entry point.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemSpawner : MonoBehaviour
{
    /// <summary>
    /// Seconds between spawns; the field is static so that the score and restart code can change
    /// it.
    /// </summary>
    public static float SpawnVelocity = 4f;

    public List<ColorScriptableObject> AllColors;

    public ContainerScript CS;

    float DistancePerSecond;

    Vector2 ContainerStartVector = new Vector2(-730, 322f);
    Vector2 StartPosition;

    int CurrentID;

    System.Random random = new System.Random();

    float elapsed;

    void Start()
    {
        DistancePerSecond = CS.StageSize;

        ContainerStartVector += new Vector2(0f, DistancePerSecond);
        // Rounded to one decimal, the same rounding ItemController applies before it compares
        // positions.
        ContainerStartVector = new Vector2 (Mathf.Round(ContainerStartVector.x*10f)/10f, Mathf.Round(ContainerStartVector.y * 10f) / 10f);

        StartPosition = ContainerStartVector;

        // Steps up one stage at a time until y reaches 540. For example, an entry y of 372 with
        // 50-unit stages gives a spawn y of 572.
        while (StartPosition.y < 540f)
        {
            StartPosition += new Vector2(0f, DistancePerSecond);
        }

        SpawnObject();
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= SpawnVelocity)
        {
            elapsed = 0f;
            SpawnObject();
        }
    }

    private void SpawnObject()
    {
        GameObject Item = Instantiate(Resources.Load("Prefabs/Item") as GameObject);

        ColorScriptableObject ColorInfo = RandomColorSprite();

        Item.GetComponent<Image>().sprite = ColorInfo.ColorSprite;
        Item.transform.SetParent(this.transform);

        RectTransform RT = Item.GetComponent<RectTransform>();

        RT.localPosition = StartPosition;


        ItemController IC = Item.GetComponent<ItemController>();
        IC.CS = CS;
        IC.DistancePerSecond = DistancePerSecond;
        IC.ContainerStartVector = ContainerStartVector;
        IC.RT = RT;
        IC.ColorInfo = ColorInfo;
        // CurrentID was set by RandomColorSprite just above and chooses the item's colour
        // animation.
        IC.anim.SetInteger("Color", CurrentID);
    }

    private ColorScriptableObject RandomColorSprite()
    {
        ColorScriptableObject ColorInfo;
        int  RandomNr= random.Next(100);

        // The weights out of 100 for indexes 0 to 5 are 11, 12, 11, 16, 22 and 28, so AllColors
        // needs six entries.
        if(RandomNr < 11)
        {
            ColorInfo = AllColors[0];
            CurrentID = 0;
        }
        else if(RandomNr < 23)
        {
            ColorInfo = AllColors[1];
            CurrentID = 1;
        }
        else if (RandomNr < 34)
        {
            ColorInfo = AllColors[2];
            CurrentID = 2;
        }
        else if (RandomNr < 50)
        {
            ColorInfo = AllColors[3];
            CurrentID = 3;
        }
        else if (RandomNr < 72)
        {
            ColorInfo = AllColors[4];
            CurrentID = 4;
        }
        else
        {
            ColorInfo = AllColors[5];
            CurrentID = 5;
        }

        return ColorInfo;
    }
}
