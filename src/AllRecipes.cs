/*
 * Holds every recipe asset and exposes the first instance to awaken through the static Instance.
 */
using UnityEngine;

public class AllRecipes : MonoBehaviour
{
    public static AllRecipes Instance { get; private set; }

    public Recipe[] EveryRecipes;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            return;
        }

        Debug.Log("Help");
    }
}
