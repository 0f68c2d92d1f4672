/*
 * Moves a cloud sideways by a fixed amount each frame. Past the camera edge plus half the sprite
 * width, it either reverses or wraps to the opposite edge.
 */
using UnityEngine;

public class CloudController : MonoBehaviour
{
    public enum SlideOffScreenMode
    {
        ChangeDirection,
        StartFromOtherSideOfScreen
    }

    private float currentSpeed = 0;
    private float leftEdge = 0;
    private float rightEdge = 0;

    public float speed = 0.1f;
    public SlideOffScreenMode mode = SlideOffScreenMode.StartFromOtherSideOfScreen;

    // Use this for initialization
    void Start()
    {
        // Takes half the sprite width, so the edges lie just outside the view. Example:
        // orthographicSize 5 and aspect 1.6 give width 8, and a 4-unit cloud gives edges at ±10.
        var cloudWidth = (renderer as SpriteRenderer).sprite.bounds.size.x / 2;
        var cam = Camera.main;
        var height = cam.orthographicSize;
        var width = cam.aspect * height;

        rightEdge = width + cloudWidth;
        leftEdge = -width - cloudWidth;
        currentSpeed = speed;
    }

    // Update is called once per frame
    void Update()
    {
        var position = transform.position;
        // speed is applied per frame, not scaled by deltaTime.
        position.x += currentSpeed;

        // limit by right edge
        if (position.x > 0 && position.x >= rightEdge)
        {
            if (mode == SlideOffScreenMode.ChangeDirection)
                currentSpeed = -currentSpeed;
            else
                position.x = leftEdge;
        }
        // limit by left edge
        else if (position.x < 0 && position.x <= leftEdge)
        {
            if (mode == SlideOffScreenMode.ChangeDirection)
                currentSpeed = -currentSpeed;
            else
                position.x = rightEdge;
        }

        transform.position = position;
    }
}
