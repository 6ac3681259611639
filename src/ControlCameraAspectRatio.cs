using UnityEngine;

public class ControlCameraAspectRatio : MonoBehaviour
{
    void Start()
    {
        // A screen at exactly this width/height ratio gets the full viewport.
        float designedratio = 1.6410257f;
        float currentratio = (float)Screen.width / Screen.height;
        float scaleHeight = currentratio / designedratio;

        Camera camera = GetComponent<Camera>();

        // Narrower screens keep full width and are letterboxed; e.g. scaleHeight 0.8 gives height 0.8
        // centred at y 0.1.
        if (scaleHeight < 1)
        {
            Rect rect = camera.rect;
            rect.width = 1;
            rect.height = scaleHeight;
            rect.x = 0;
            rect.y = (1 - scaleHeight) / 2;
            camera.rect = rect;
        }
        else
        {
            // Wider screens keep full height and are pillarboxed, with width 1/scaleHeight centred
            // horizontally.
            float scaleWidth = 1 / scaleHeight;
            Rect rect = camera.rect;
            rect.width = scaleWidth;
            rect.height = 1;
            rect.x = (1 - scaleWidth) / 2;
            rect.y = 0;
            camera.rect = rect;
        }
        
    }
}
