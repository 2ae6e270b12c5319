/*
 * Records which item fills each vertical stage of the container, in three parallel static arrays
 * indexed by stage. ItemController fills them as items fall, and RecipeController reads and clears
 * them when crafting. Each instance's Awake reallocates the arrays.
 */
using UnityEngine;

public class ContainerScript : MonoBehaviour
{
    public static GameObject[] ContainerObjects;
    public static Colors[] AllColorsInContainer;
    public static ItemController [] AllItemControllers;

    public int NumberOfStages = 10;
    public float StageSize;


    private void Awake()
    {
        ContainerObjects = new GameObject[NumberOfStages];
        AllColorsInContainer = new Colors[NumberOfStages];
        AllItemControllers = new ItemController[NumberOfStages];
        // This is the height of one stage; a 500-unit rect with 10 stages gives 50, which
        // ItemSpawner uses as the step size.
        StageSize = transform.GetComponent<RectTransform>().rect.height/NumberOfStages;
    }

    public bool CheckNewObjectOnStage(int Stage, GameObject G, Colors color, ItemController I)
    {
        if (ContainerObjects[Stage] == null)
        {
            ContainerObjects[Stage] = G;
            AllColorsInContainer[Stage] = color;
            AllItemControllers[Stage] = I;

            // Entering a stage frees the stage above it, which the item has just left; stage 0 has
            // no stage above it.
            if (Stage-1 >= 0)
            {
                ContainerObjects[Stage - 1] = null;
                AllColorsInContainer[Stage - 1] = Colors.None;
                AllItemControllers[Stage - 1] = null;
            }

            return true;
        }

        return false;
    }

    public static void RemoveObjectOnStage(int Stage)
    {
        if(ContainerObjects[Stage] != null)
        {
            Destroy(ContainerObjects[Stage]);
            ContainerObjects[Stage] = null;
            AllColorsInContainer[Stage] = Colors.None;
            AllItemControllers[Stage] = null;
        }
    }
}
