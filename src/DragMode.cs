/*
 * Drag mode shows a fixed message on the pad when a level loads and otherwise only logs. Its
 * screen hooks return without acting.
 */
using UnityEngine;

public class DragMode : BaseMode
{
    private GameController game;

    private void Awake()
    {
        // Same-object lookup as in the other modes.
        game = GetComponent<GameController>();
    }

    public override void OnShowScreen()
    {
        if (!enabled)
            return;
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
        game.pad.SetText("Hello, Drag mode!");
        print("show level");
    }

    public override void RestartLevel()
    {
        print("restart level");        
    }
}
