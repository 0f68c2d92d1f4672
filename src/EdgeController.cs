/*
 * On its first enable, snaps an object to a chosen edge or to the center of the camera view on
 * each axis. The position is inset by half the sprite size and then shifted by offset. This only
 * happens on screens with an aspect ratio below 1.77.
 */
using UnityEngine;

public class EdgeController : MonoBehaviour
{
    private bool isInitialized = false;

    public VerticalEdge verticalEdge = VerticalEdge.NotModified;
    public HorizontalEdge horizontalEdge = HorizontalEdge.NotModified;
    public Vector3 offset = Vector3.zero;

    void OnEnable()
    {
        // Later enables keep whatever position the object has.
        if (isInitialized == false)
        {
            Initialize();
            isInitialized = true;
        }
    }

    // Update position of object relative to screen 
    // so that object stays on edge of screen in all resolutions 
    void Initialize()
    {
        var cam = Camera.main;
        var height = 2.0f * cam.orthographicSize;
        var width = height * cam.aspect;

        var position = transform.position;

        var renderer = GetComponent<SpriteRenderer>();
        // Without a SpriteRenderer the size is zero, so the object's center is placed on the edge
        // itself.
        var textureBounds = renderer != null ? renderer.sprite.textureRect : default(Rect);
        // Texture pixels become world units at 100 pixels per unit.
        textureBounds.width /= 100;
        textureBounds.height /= 100;

        // only update position for devices with width lower than Motorola Droid
        if (cam.aspect < 1.77f)
        {
            // NotModified matches no case and leaves that axis as authored.
            switch (verticalEdge)
            {
                case VerticalEdge.Top:
                    // Example: orthographicSize 5 gives height 10. A sprite 100 pixels tall is 1
                    // unit, so Top puts y at 4.5 and the sprite's top touches the screen edge.
                    position.y = (height - textureBounds.height) / 2;
                    break;
                case VerticalEdge.Middle:
                    position.y = 0;
                    break;
                case VerticalEdge.Bottom:
                    position.y = (-height + textureBounds.height) / 2;
                    break;
            }

            switch (horizontalEdge)
            {
                case HorizontalEdge.Left:
                    position.x = (-width + textureBounds.width) / 2;
                    break;
                case HorizontalEdge.Middle:
                    position.x = 0;
                    break;
                case HorizontalEdge.Right:
                    position.x = (width - textureBounds.width) / 2;
                    break;
            }

            position += offset;

            transform.position = position;
        }
    }
}
