/*
 * Holds references to one recipe panel's sprite, ingredient images, star images and button label.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RecipeObject : MonoBehaviour
{
    public GameObject Prefab;
    public Image Image;
    public Image[] RecipeImages;
    public Image[] StarImages;

    public TextMeshProUGUI CraftButtonText;
}
