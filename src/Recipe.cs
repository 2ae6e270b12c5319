/*
 * An asset describing one craftable recipe: its ingredient colours, its star count and its sprite.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Recipe", menuName = "Recipe")]
public class Recipe : ScriptableObject
{
    public Colors[] CraftingRecipe;
    public int Stars;
    public Sprite Sprite;
}
