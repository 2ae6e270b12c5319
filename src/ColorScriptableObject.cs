/*
 * An asset that pairs one Colors value with the sprite drawn for it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Color", menuName = "Color")]
public class ColorScriptableObject : ScriptableObject
{
    public Colors Color;
    public Sprite ColorSprite;
}
