using UnityEngine;

// Transition of a screen's part (a button, a tree, a pad...): it grows in to its full size and shrinks out
public class ScaleTransition : BaseTransition
{
	private enum State
	{
		Idle,
		In,
		Out
	}

	private State state = State.Idle;
	private float elapsedTime = 0;

	private void Update()
	{
		if (state == State.Idle)
			return;

		elapsedTime += Time.deltaTime;
		float t = Mathf.Min(elapsedTime / (state == State.In ? showTime : hideTime), 1);
		transform.localScale = Vector3.one * (state == State.In ? t : 1 - t);

		if (t >= 1)
		{
			state = State.Idle;
			inTransition = false;
		}
	}

	public override void Show()
	{
		transform.localScale = Vector3.zero;
		inTransition = true;
		state = State.In;
		elapsedTime = 0;
	}

	public override void Hide()
	{
		inTransition = true;
		state = State.Out;
		elapsedTime = 0;
	}
}
