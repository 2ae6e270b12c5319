/*
 * Rescales this object once, on Awake, against the screen, in one of three modes. Spawned objects
 * scale with screen width, canvases stretch vertically toward a 16:9 ratio, and other images scale
 * their height.
 */
using UnityEngine;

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
        float WantedAspectRatio = 1.7777778f;

        float AspectRatio = (float)Screen.width / Screen.height;
        // On a 4:3 screen (ratio 1.333), Scale is 1.7778 / 1.333 = 1.333, so the Y scale becomes
        // 1.333. X is always reset to 1, whatever it was before.
        float Scale = WantedAspectRatio / AspectRatio;

        gameObject.transform.localScale = new Vector2(1, Scale);
    }

    private void ImageResize()
    {
        float WantedAspectRatio = 1.7777778f;

        float AspectRatio = (float)Screen.width / Screen.height;
        // This is the inverse ratio, multiplied into the current Y scale; a 4:3 screen gives 0.75
        // times the existing height, and X is kept.
        float Scale = AspectRatio / WantedAspectRatio;

        gameObject.transform.localScale = new Vector2(gameObject.transform.localScale.x, Scale * gameObject.transform.localScale.y);
    }

    private void SpawnResize()
    {
        float WantedWidth = 1920;

        float Width = Screen.width;
        float size = WantedWidth / Width;

        // 1/size equals Width/1920, so on a 960-pixel-wide screen both axes are halved.
        gameObject.transform.localScale = new Vector2((1/size) * gameObject.transform.localScale.x, (1/size )* gameObject.transform.localScale.y);
    }
}
