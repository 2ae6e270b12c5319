using UnityEngine;

/// <summary>
/// Rescales UI for screens that are not 16:9, chosen by the two flags; IsSpawned wins over
/// IsCanvas.
/// </summary>
public class CanvasResizer : MonoBehaviour
{
    public bool IsCanvas;
    public bool IsSpawned;

    private void Awake()
    {
        if(IsSpawned)
        {
            SpawnResize();
            return;
        }

        if (IsCanvas)
        {
            CanvasResize();
            return;
        }

        ImageResize();
    }

    private void CanvasResize()
    {
        // 16:9 reference aspect ratio, 1920 divided by 1080.
        float Wantedeight = 1.7777778f;

        // Despite the name, this holds the screen aspect ratio (width over height).
        float Height = (float)Screen.width / (float)Screen.height;
        // On a 4:3 screen: 1.7778 / 1.3333 = 1.333, so the canvas is stretched vertically by a
        // third.
        float XXX = Wantedeight / Height;

        gameObject.transform.localScale = new Vector2(1, XXX);
    }

    private void ImageResize()
    {
        float Wantedeight = 1.7777778f;

        float Height = (float)Screen.width / (float)Screen.height;
        // Inverse of the canvas factor, and multiplied into the existing scale, so an image under
        // a stretched canvas ends up at its authored proportions.
        float XXX = Height / Wantedeight;

        gameObject.transform.localScale = new Vector2(gameObject.transform.localScale.x, XXX * gameObject.transform.localScale.y);
    }

    private void SpawnResize()
    {
        // Reference width in pixels; items spawned at runtime are scaled relative to it.
        float WantedeWidth = 1920;

        float Width = Screen.width;
        float size = WantedeWidth / Width;

        // 1/size equals Screen.width / 1920, so at 960 pixels wide both axes halve; the existing
        // scale is kept as the base.
        gameObject.transform.localScale = new Vector2((1/size) * gameObject.transform.localScale.x, (1/size )* gameObject.transform.localScale.y);
    }
}
