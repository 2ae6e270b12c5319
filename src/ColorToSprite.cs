/*
 * Defines the item colours, and on the first instance's Awake builds a colour-to-sprite lookup
 * that RecipeController uses to draw ingredients.
 */
using System.Collections.Generic;
using UnityEngine;

public enum Colors
{
    None,
    White,
    Black,
    Red,
    Green,
    Blue,
    Yellow
}

public class ColorToSprite : MonoBehaviour
{
    public static ColorToSprite Instance { get; private set; }
    public Colors[] colors;
    public Sprite[] sprites;

    public Dictionary<Colors, Sprite> Dictionary = new Dictionary<Colors, Sprite>();

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            // Pairs the arrays by index, so sprites needs at least as many entries as colors, and
            // each colour may appear only once or Add throws.
            for (int i = 0; i < colors.Length; i++)
            {
                Dictionary.Add(colors[i], sprites[i]);
            }
            return;
        }

        Debug.Log("Help");
    }
}
