/*
 * Slides a face up from below the view to the center, pauses, then slides it off the top.
 * inTransition is true from Show until the exit ends. Update moves through the In, Rest and Out
 * phases in turn and resets elapsed time between them. Hide does nothing.
 */
using UnityEngine;

public class FaceTransition : BaseTransition
{
    private enum State
    {
        Idle,
        In,
        Rest,
        Out
    }

    private const float InTime = 0.8f;
    private const float RestTime = 1.2f;
    private const float OutTime = 0.6f;
    private State state = State.Idle;
    private float elapsedTime = 0;
    /// <summary>
    /// Stored as Vector2, so z is dropped and the face moves at z = 0.
    /// </summary>
    private Vector2 startPosition = new Vector3(0, -6.5f, 0);
    private Vector2 restPosition = new Vector3(0, 0, 0);
    private Vector2 endPosition = new Vector3(0, 6.5f, 0);

    void Start()
    {
        // 2.6 seconds in total, set in Start to the length of the whole sequence.
        showTime = InTime + RestTime + OutTime;
    }

    // Update is called once per frame
    void Update()
    {
        if (state == State.In)
        {
            UpdateIn();
        }
        else if (state == State.Rest)
        {
            UpdateRest();
        }
        else if (state == State.Out)
        {
            UpdateOut();
        }
    }

    private void UpdateIn()
    {
        if (elapsedTime <= InTime)
        {
            // Ease-out quad: at half of InTime, the face has covered 75% of the way.
            transform.position = Vector3.Lerp(startPosition, restPosition, -(elapsedTime / InTime) * (elapsedTime / InTime - 2));
            elapsedTime += Time.deltaTime;
        }
        else
        {
            state = State.Rest;
            elapsedTime = 0;
        }
    }

    private void UpdateRest()
    {
        elapsedTime += Time.deltaTime;

        if (elapsedTime >= RestTime)
        {
            state = State.Out;
            elapsedTime = 0;
        }
    }

    private void UpdateOut()
    {
        if (elapsedTime <= OutTime)
        {
            transform.position = Vector3.Lerp(restPosition, endPosition, -(elapsedTime / OutTime) * (elapsedTime / OutTime - 2));
            elapsedTime += Time.deltaTime;
        }
        else
        {
            state = State.Idle;            
            inTransition = false;
        }
    }

    public override void Show()
    {
        // Show can restart mid-sequence and always jumps back to the start position.
        transform.position = startPosition;
        inTransition = true;
        state = State.In;
        elapsedTime = 0;
    }

    public override void Hide()
    {
        // do nothing
    }
}
