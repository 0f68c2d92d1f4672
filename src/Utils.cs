/*
 * Static helpers: two read Camera.main's aspect and size, so they need a main camera, and Shuffle
 * reorders any list in place.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Utils
{
    public static bool IsIpad()
    {
        // iPad's screen is 4:3
        return Mathf.Abs(Camera.main.aspect - 4f / 3f) < 0.01f;
    }

    // Width of the camera's view in world units
    public static float GetScreenWidth()
    {
        var cam = Camera.main;
        return 2.0f * cam.orthographicSize * cam.aspect;
    }

    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            // j is drawn from 0 to i inclusive, since the int Range excludes its max; this is a
            // Fisher–Yates shuffle.
            int j = Random.Range(0, i + 1);
            T tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
    }
}
