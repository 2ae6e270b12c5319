/*
 * Applies the same aspect-ratio rescale as CanvasResizer, without the spawned mode. Here
 * ImageResize sets X to 1 and replaces Y instead of multiplying the current scale.
 */
using UnityEngine;

public class CanvasResizer2 : MonoBehaviour
{
    public bool IsCanvas;

    private void Awake()
    {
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
        float Scale = WantedAspectRatio / AspectRatio;

        gameObject.transform.localScale = new Vector2(1, Scale);
    }

    private void ImageResize()
    {
        float WantedAspectRatio = 1.7777778f;

        float AspectRatio = (float)Screen.width / Screen.height;
        // A 4:3 screen gives a Y scale of 0.75.
        float Scale = AspectRatio / WantedAspectRatio;

        gameObject.transform.localScale = new Vector2(1, Scale);
    }
}
