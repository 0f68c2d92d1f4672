/*
 * Base for screen transitions, with start methods, a busy flag and durations.
 */
using UnityEngine;

public abstract class BaseTransition : MonoBehaviour
{
    [HideInInspector]
    public bool inTransition;
    public float showTime;
    public float hideTime;

    public abstract void Show();
    public abstract void Hide();
}
