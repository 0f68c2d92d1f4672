/*
 * Shows level progress as a row of dots with a ladybug that eases from dot to dot, plus a timer
 * marker that slides across the screen over the award time. Initialize rebuilds the dots and
 * resets the counts for a level. MoveNextStep turns the dot being left green and sends the ladybug
 * on, entering from offscreen on the first step and leaving offscreen after the last. Update
 * drives both animations, and the game mode reads the correct count and the elapsed timer time to
 * judge the level.
 */
using UnityEngine;

public class ProgressController : MonoBehaviour
{
	enum State {
		Idle,
		LadybugMoving
	}

	public GameObject dotObject;
	public GameObject ladybugObject;
	public GameObject timerObject;
	public float ladybugTime = 0.8f;
	
	public Sprite greenSprite;
	public Sprite orangeSprite;
	public Sprite medalSprite;
	public Sprite cupSprite;

	State state;
	int stepsCount;
	int successLimit;
	int correctCount;
	float awardTimerTime;
	float currentTimerTime;

	GameObject[] dotsInstances;
	int currentStep = -1;

	float elapsedLadybugTime;
	Vector3 ladybugStartPosition;
	Vector3 ladybugEndPosition;

	/// <summary>
	/// InitTimer runs only on the first enable, which parks the marker at the left edge and hides
	/// it before any level starts.
	/// </summary>
	bool isTimerInitialized = false;

	void  OnEnable()
	{
		if (!isTimerInitialized) {
			InitTimer();
			isTimerInitialized = true;
		}
	}
	
	void  Update()
	{
		if (state == State.LadybugMoving)
		{
			UpdateLadybugAnimation();
		}

		UpdateTimer();
	}
	
	void  UpdateLadybugAnimation()
	{
		if (elapsedLadybugTime <= ladybugTime)
		{
			// This is an ease-out curve: with t = elapsed / ladybugTime, the progress is 2t - t²,
			// so at t = 0.5 it is already 0.75 and the ladybug slows as it arrives.
			ladybugObject.transform.position = Vector3.Lerp(
				ladybugStartPosition, 
				ladybugEndPosition, 
				-(elapsedLadybugTime / ladybugTime) * (elapsedLadybugTime / ladybugTime - 2));
			elapsedLadybugTime += Time.deltaTime;
		}
		else {
			state = State.Idle;
		}
	}

	void  UpdateTimer()
	{
		if (timerObject.activeInHierarchy)
		{
			currentTimerTime += Time.deltaTime;
			
			// The marker moves screenWidth / awardTime per second, so it crosses the screen just
			// as the award time runs out and then hides. Time is counted only while the marker is
			// active, so the final value stays just above awardTime and the on-time check fails.
			if (currentTimerTime <= awardTimerTime)
			{
				timerObject.transform.Translate(Utils.GetScreenWidth() / awardTimerTime  * Time.deltaTime, 0, 0);
			}
			else 
			{
				timerObject.SetActive(false);
			}
		}
	}

	void  InitTimer()
	{
		float width = Utils.GetScreenWidth();

		Vector3 position = timerObject.transform.position;
		position.x = - width / 2 + 0.05f;
		timerObject.transform.position = position;

		timerObject.SetActive(false);

	}

	void  DestroyOldDots()
	{
		if (dotsInstances != null && dotsInstances.Length > 0) {
			// The loop runs to stepsCount, which still holds the previous count because Initialize
			// calls this before overwriting it.
			for (int i = 0; i < stepsCount; i++) {
				Destroy(dotsInstances[i]);
			}
		}
	}

	void  CreateNewDots()
	{
		float width = Utils.GetScreenWidth();
		float stepWidth = width / stepsCount;

		dotsInstances = new GameObject[stepsCount];
		for (int i = 0; i < stepsCount; i++)
		{
			CreateDot(i, stepWidth, width);
		}
	}
	
	void  CreateDot(int index, float stepWidth, float screenWidth)
	{
		// Instantiate
		Vector3 position = dotObject.transform.position;
		// Each dot sits at the centre of an equal slice of the screen; for example, with width 10
		// and 5 steps, stepWidth is 2 and dot 0 sits at 0 - 5 + 1 = -4.
		position.x = index * stepWidth - screenWidth / 2f + stepWidth / 2f;
		dotsInstances[index] = Instantiate(
			dotObject,
			position,
			Quaternion.identity) as GameObject;
		dotsInstances[index].transform.parent = transform;
		
		// Dots from index successLimit - 1 onward are orange, and the last dot becomes the medal,
		// which overrides orange.
		if (index >= successLimit - 1) {
			dotsInstances[index].GetComponent<SpriteRenderer>().sprite = orangeSprite;
		}
		if (index == stepsCount - 1) {
			dotsInstances[index].GetComponent<SpriteRenderer>().sprite = medalSprite;
		}
	}

	void  MoveIndicator()
	{
		float stepWidth = Utils.GetScreenWidth() / stepsCount;

		// First step. Start ouside of the screen
		if (currentStep == 0) 
		{
			MoveFirstStep(stepWidth);
		}
		else if (currentStep <= stepsCount - 1) 
		{
			MoveStep();
		}
		else 
		{
			MoveLastStep(stepWidth);
		}
	}
	
	void  MoveFirstStep(float step)
	{
		state = State.LadybugMoving;
		
		Vector3 offscreenPosition = dotsInstances[0].transform.position;
		offscreenPosition.x -= step;
		
		ladybugStartPosition = offscreenPosition;
		ladybugEndPosition = dotsInstances[0].transform.position;
	}
	
	void  MoveStep()
	{
		state = State.LadybugMoving;
		
		ladybugStartPosition = ladybugObject.transform.position;
		ladybugEndPosition = dotsInstances[currentStep].transform.position;
	}
	
	void  MoveLastStep(float step)
	{
		state = State.LadybugMoving;
		
		ladybugStartPosition = ladybugObject.transform.position;
		Vector3 offscreenPosition = ladybugStartPosition;
		offscreenPosition.x += step;
		ladybugEndPosition = offscreenPosition;
	}
	
	public void  Initialize(int count, int completeLevelLimit, int timerTime)
	{
		DestroyOldDots();

		stepsCount = count;
		successLimit = completeLevelLimit;
		currentStep = -1;
		correctCount = 0;
		
		var position = ladybugObject.transform.position;
		// The ladybug is parked offscreen at x = -12 until the first MoveNextStep.
		position.x = -12;
		ladybugObject.transform.position = position;
		
		CreateNewDots();

		currentTimerTime = 0;
		awardTimerTime = timerTime;

	}
	
	public int GetCurrentStep()
	{
		return currentStep;
	}
	
	public int GetCorrectCount()
	{
		return correctCount;
	}

	public void IncrementCorrectCount()
	{
		correctCount ++;
	}
	
	public void StartTimer()
	{
		// InitTimer only moves the marker back to the left edge; currentTimerTime is reset by
		// Initialize.
		InitTimer();
		timerObject.SetActive(true);
	}

	public void StopTimer()
	{
		timerObject.SetActive(false);
	}

	public float GetTimerTime()
	{
		return currentTimerTime;
	}

	public void  MoveNextStep()
	{
		// The dot being left is turned green, and the first call, with currentStep at -1, skips
		// this.
		if (currentStep >= 0 && currentStep < stepsCount)
		{
			var sprite = dotsInstances[currentStep].GetComponent<SpriteRenderer>();
			sprite.sprite = greenSprite;
		}
		
		// Once past the last dot, further calls do nothing.
		if (currentStep < stepsCount) {
			currentStep ++;
			elapsedLadybugTime = 0;
		}
		else {
			return;
		}

		MoveIndicator();
	}
}
