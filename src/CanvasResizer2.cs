using UnityEngine;

/// <summary>
/// Same ratio logic as CanvasResizer, but images get their x scale reset to 1 and y set outright
/// instead of multiplied.
/// </summary>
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
        float Wantedeight = 1.7777778f;

        float Height = (float)Screen.width / (float)Screen.height;
        float XXX = Wantedeight / Height;

        gameObject.transform.localScale = new Vector2(1, XXX);
    }

    private void ImageResize()
    {
        float Wantedeight = 1.7777778f;

        float Height = (float)Screen.width / (float)Screen.height;
        // Overwrites any authored scale, unlike CanvasResizer.ImageResize, which multiplies into
        // it.
        float XXX = Height / Wantedeight;

        gameObject.transform.localScale = new Vector2(1, XXX);
    }
}
