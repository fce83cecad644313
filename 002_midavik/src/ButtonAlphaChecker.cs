/*
 * Reports whether the mouse pointer lies over a pixel of a GUITexture's texture whose alpha is
 * under pMinAlpha (0.5 by default), for hit tests that look at transparency.
 */
using UnityEngine;

public class ButtonAlphaChecker {
    
    
     public static bool hitInAlphaPixel(UnityEngine.GUITexture pGUITexture, float pMinAlpha = 0.5f) {
        Vector3 lTouch = Input.mousePosition;

        // Screen position becomes rect-relative by subtracting the rect origin; for example, mouse
        // (110, 60) over a rect at (100, 50) samples pixel (10, 10).
        lTouch.x -= pGUITexture.GetScreenRect().x;
        lTouch.y -= pGUITexture.GetScreenRect().y; 
        
        Texture2D t2d = (Texture2D)pGUITexture.texture;
        // Without a texture the method returns false.
        if (t2d != null) {
            Color c = t2d.GetPixel(System.Convert.ToInt32(lTouch.x), System.Convert.ToInt32(lTouch.y));
            if (c.a < pMinAlpha){ // the pixel under the pointer is below the alpha threshold
                 return true;
            }
        }
        return false;
     }
}
