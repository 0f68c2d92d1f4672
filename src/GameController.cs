/*
 * Runs the ambient animal animations on the game screen and opens the pause screen from its
 * button. Update counts the seconds since the last animation and, after 20 of them, plays an idle
 * animation on one of two rabbits. PlayAnimalAnimations reacts to an answer with a happy or angry
 * rabbit and owl, and it restarts that count. Disabling the screen clears the rabbit sprites and
 * resets the woodpecker's rotation.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Index 0 is the left rabbit and index 1 is the right one.
	/// </summary>
	public GameObject[] rabbitsObjects = new GameObject[2];
	public GameObject pauseObject;
	public GameObject questionObject;
	public GameObject progressObject;
	public GameObject skyObject;
	public GameObject owlObject;
	public GameObject woodpeckerObject;
	
	[HideInInspector]
	public SkyController sky;
	[HideInInspector]
	public QuestionController pad;
	[HideInInspector]
	public ProgressController progress;
	private RabbitController rabbitLeft;
	private RabbitController rabbitRight;
	
	private float idleRabbitTime = 0;
	private float idleRabbitTimeout = 20;
	/// <summary>
	/// Bias added to Random.value in GetRandomRabbit; after each pick it moves 0.25 away from the
	/// rabbit just chosen.
	/// </summary>
	private float randomRabbitBalance = 0.0f;
	
	private OwlController owl;
	
	private void Awake()
	{
		sky = skyObject.GetComponent<SkyController>();
		pad = questionObject.GetComponent<QuestionController>();
		progress = progressObject.GetComponent<ProgressController>();
		rabbitLeft = rabbitsObjects[0].GetComponent<RabbitController>();
		rabbitRight = rabbitsObjects[1].GetComponent<RabbitController>();
		owl = owlObject.GetComponent<OwlController>();
	}
	
	private void OnEnable()
	{
		pauseObject.GetComponent<ButtonController>().Click += new OnClickHandler(PauseClick);
	}
	
	private void OnDisable()
	{
		ResetAnimations();
		pauseObject.GetComponent<ButtonController>().Click -= new OnClickHandler(PauseClick);
	}
	
	private void Update()
	{
		idleRabbitTime += Time.deltaTime;
		if (idleRabbitTime > idleRabbitTimeout)
		{
			PlayIdleRabbitAnimation();
			idleRabbitTime = 0;
		}
	}
	
	private void ResetAnimations()
	{
		rabbitsObjects[0].GetComponent<SpriteRenderer>().sprite = null;
		rabbitsObjects[1].GetComponent<SpriteRenderer>().sprite = null;
		woodpeckerObject.transform.rotation = Quaternion.identity;
	}
	
	private void PauseClick(GameObject sender)
	{
		ScreenController.ShowPauseScreen();
	}
	
	private void PlayIdleRabbitAnimation()
	{
		RabbitController rabbit = GetRandomRabbit();
		rabbit.PlayNormalAnimation();
	}
	
	private RabbitController GetRandomRabbit()
	{
		RabbitController rabbit;
		// Example: a balance of 0 and a value of 0.7 picks left and sets the balance to -0.25.
		// Another left then needs a value above 0.75, and after two lefts (-0.5) left cannot win,
		// so streaks stay short.
		float randVal = Random.value + randomRabbitBalance;
		if (randVal > 0.5f)
		{
			rabbit = rabbitLeft;
			randomRabbitBalance -= 0.25f;
		}
		else
		{
			rabbit = rabbitRight;
			randomRabbitBalance += 0.25f;
		}
		return rabbit;
	}
	
	public void ResetIdleTime()
	{
		idleRabbitTime = 0;
	}
	
	public void PlayAnimalAnimations(bool correct)
	{
		idleRabbitTime = 0;
		
		RabbitController rabbit = GetRandomRabbit();
		
		if (correct)
		{
			rabbit.PlayHappyAnimation();
			owl.PlayHappyAnimation();
		}
		else
		{
			rabbit.PlayAngryAnimation();
			owl.PlayAngryAnimation();
		}
	}
}
