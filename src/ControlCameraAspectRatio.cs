using UnityEngine;

public class ControlCameraAspectRatio : MonoBehaviour
{
    void Start()
    {
        // A screen at exactly this width/height ratio gets the full viewport.
        float designedratio = 1.6410257f;
        float currentratio = (float)Screen.width / (float)Screen.height;
        float huba = currentratio / designedratio;

        Camera camera = GetComponent<Camera>();

        // Narrower screens keep full width and are letterboxed; e.g. huba 0.8 gives height 0.8
        // centred at y 0.1.
        if (huba < 1)
        {
            Rect rect = camera.rect;
            rect.width = 1;
            rect.height = huba;
            rect.x = 0;
            rect.y = (1 - huba) / 2;
            camera.rect = rect;
        }
        else
        {
            // Wider screens keep full height and are pillarboxed, with width 1/huba centred
            // horizontally.
            float huba1 = 1 / huba;
            Rect rect = camera.rect;
            rect.width = huba1;
            rect.height = 1;
            rect.x = (1 - huba1) / 2;
            rect.y = 0;
            camera.rect = rect;
        }
        
    }
}
