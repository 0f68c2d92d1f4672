/*
 * Flips the duck left to right by negating its x scale; two turns restore the original facing.
 */
using UnityEngine;

public class DuckController : MonoBehaviour
{
    // Turn the duck around
    private void Turn()
    {
        var scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
    }
}
