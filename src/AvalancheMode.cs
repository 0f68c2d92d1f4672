/*
 * Runs the avalanche game mode. The first item of a level supplies the prompt for the pad and a
 * queue of answer subitems. A coroutine tries every 1.2 seconds to place the next answer on a
 * random free slot among five fixed positions, and each slot reuses one balloon object. A slot is
 * marked taken when its balloon spawns and is freed when a pop callback finds that balloon popped
 * or destroyed. Correct pops update game.progress. Once the queue is empty and a slot is free, the
 * level ends and the success or failure screen is shown. ShowLevel must run before OnShowScreen
 * starts spawning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AvalancheMode : BaseMode
{
    private const float SpawnInterval = 1.2f;
    private const int SlotsCount = 5;

    private GameController game;
    private Level level;
    private bool isLevelCompleted = false;

    private BalloonColorHelper colors = new BalloonColorHelper();

    /// <summary>
    /// True marks a slot whose balloon is on screen and not popped. Index i pairs with positions[i]
    /// and balloonsInstances[i], so all three arrays need SlotsCount entries.
    /// </summary>
    private bool[] slots = new bool[SlotsCount];
    private Vector3[] positions = new Vector3[] { new Vector3(-6.39f, 0.0f, 0.0f), 
        new Vector3(-3.17f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f),
        new Vector3(3.35f, 0.0f, 0.0f), new Vector3(6.5f, 0.0f, 0.0f) };   
    /// <summary>
    /// Holds the answers still to be shown. ShowLevel fills it in subitem order, after any shuffle.
    /// </summary>
    private Queue<Item> answers = new Queue<Item>();

    /// <summary>
    /// The balloon objects are reused: CreateBalloon moves and reshows an existing entry rather
    /// than creating a new one.
    /// </summary>
    public GameObject[] balloonsInstances = new GameObject[SlotsCount];

    private void Awake()
    {
        // Modes sit on the same GameObject as GameController, which supplies progress and the pad.
        game = GetComponent<GameController>();
    }

    private void OnEnable()
    {
        // Spawning stopped when the pause made the game scene inactive: it goes on after the pause
        if (level != null && ScreenController.IsPauseActive())
            StartCoroutine("SpawnBalloonCoroutine");
    }

    /// <summary>
    /// Counts the items flagged correct. This is the highest number of correct pops possible, and
    /// the target for a flawless result.
    /// </summary>
    private int GetLevelCorrectItems(List<Item> items)
    {
        var correctItems = 0;

        foreach (var item in items)
            if (item.correct)
                ++correctItems;

        return correctItems;
    }

    // Get empty slot number from '0' to '4'
    // Or return '-1' if there're no empty slots        
    private int GetEmptySlot()
    {
        var emptySlots = new List<int>();

        for (int i = 0; i < slots.Length; i++)
            if (slots[i] == false)
                emptySlots.Add(i);

        // The slot is chosen at random among the free ones, not by lowest index.
        if (emptySlots.Count > 0)
            return emptySlots[Random.Range(0, emptySlots.Count)];
        else
            return -1;   
    }

    // Check popped balloons and free related slots
    private void FreeSlots()
    {
        // Only ever sets slots to false, so a slot whose balloon is still afloat stays taken.
        for (int i = 0; i < balloonsInstances.Length; i++)
        {
            if (IsBalloonPopped(balloonsInstances[i]))
                slots[i] = false;
        }
    }
    
    private bool IsBalloonPopped(GameObject balloon)
    {
        if (balloon == null) // balloon was removed
            return true;

        return balloon.GetComponent<BalloonController>().IsPopped();
    }

    private void SpawnBalloon()
    {
        // When every slot is taken, nothing happens on this tick, not even the end check. A level
        // therefore cannot finish until some balloon is popped.
        var emptySlot = GetEmptySlot();
        if (emptySlot == -1)
            return;

        // we're out of answers
        if (answers.Count == 0)
        {
            // Setting this ends the spawn loop and makes later pops be ignored.
            isLevelCompleted = true;

            int correctCount = game.progress.GetCorrectCount();
            // Example: with 4 correct subitems, 4 correct pops is flawless. 3 of 4 is not
            // flawless, but still succeeds if successLimit is 3.
            bool isFlawless = correctCount == GetLevelCorrectItems(level.items[0].subitems);
            // awardTime is compared directly with the timer value, so both must use the same unit.
            bool isOnTime = game.progress.GetTimerTime() <= level.awardTime;

            if (correctCount >= level.successLimit)
                ScreenController.ShowSuccessScreen(isFlawless, isOnTime, isFlawless && isOnTime);
            else
                ScreenController.ShowFailureScreen();
            return;
        }
                    
        // The slot is taken before the balloon is shown, so the next tick cannot pick the same
        // slot.
        slots[emptySlot] = true;

        var currentColor = colors.GetNextColor();
        var answer = answers.Dequeue();

        CreateBalloon(emptySlot, currentColor, answer);
    }

    private void CreateBalloon(int index, BalloonColor color, Item answer)
    {
        balloonsInstances[index].transform.position = positions[index];

        var controller = balloonsInstances[index].GetComponent<BalloonController>();

        controller.Show();        
        controller.SetColor(color);
        controller.SetText(answer.content);
        controller.answer = answer;
        // Reassigned on every reuse, so a reused balloon reports to this mode's handler.
        controller.popped = OnBalloonPopped;
    }

    private void OnBalloonPopped(Item answer)
    {
        // Pops after the end, for example of balloons still afloat, don't change the score.
        if (isLevelCompleted)
            return;
                
        print("pop!");

        if (answer.correct)
        {
            // Wrong answers only free their slot; they don't lower the score.
            game.progress.IncrementCorrectCount();
            game.progress.MoveNextStep();
        }

        // The balloon marks itself popped before it calls back, so this scan frees its slot.
        FreeSlots();
    }   

    private IEnumerator SpawnBalloonCoroutine()
    {
        // Put all the code inside "while" loop, because it seems simpler to 
        // fix some bugs related to balloon animation and sounds, so they won't
        // be independent from the game scene (game object state)
        while (!isLevelCompleted)
        {   
            // The first spawn happens at once, and later ones follow each 1.2 s wait. After
            // completion, the loop exits when the next wait ends.
            SpawnBalloon();
            yield return new WaitForSeconds(SpawnInterval);
        }
    }

    public override void OnShowScreen()
    {        
        // Every mode on the object receives these calls; only the enabled one acts.
        if (!enabled)
            return;

        // callback for transition
        foreach (var item in balloonsInstances)
            item.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

        // The timer starts together with spawning, so the on-time check measures from this moment.
        game.progress.StartTimer();
        StartCoroutine("SpawnBalloonCoroutine");
    }

    public override void OnHideScreenPart1()
    {
        if (!enabled)
            return;
    }

    public override void OnHideScreenPart2()
    {
        if (!enabled)
            return;
    }

    public override void ShowLevel(Level level)
    {
        this.level = level;
        colors.Reset();
        isLevelCompleted = false;
        answers.Clear();
        // A fresh array frees every slot, which matches the balloons hidden below.
        slots = new bool[SlotsCount];

        // balloons left from an earlier level
        foreach (var item in balloonsInstances)
            item.GetComponent<BalloonController>().Hide();

        // Only the first item is used: its subitems are the answers and its content is the pad
        // prompt.
        if (level.items[0].shuffle)
            level.items[0].subitems.Shuffle();

        foreach (var item in level.items[0].subitems)
            answers.Enqueue(item);

        int correctItems = GetLevelCorrectItems(level.items[0].subitems);

        // progress receives the highest possible correct count, the pass mark and the time limit.
        game.progress.Initialize(correctItems, level.successLimit, level.awardTime);
        game.ResetIdleTime();
        game.pad.SetText(level.items[0].content);
    }

    public override void RestartLevel()
    {
        game.progress.MoveNextStep();
        game.progress.StartTimer();
    }
}
