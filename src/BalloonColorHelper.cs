/*
 * Hands out balloon colors in a repeating cycle through seven colors. Reset reshuffles the order,
 * while the counter carries on from where it stood.
 */
using UnityEngine;

public class BalloonColorHelper
{
    private int colorIndex = 0;

    private BalloonColor[] balloonsColors = new BalloonColor[] {             
        BalloonColor.Red,
        BalloonColor.Blue,
        BalloonColor.Yellow,
        BalloonColor.Orange,
        BalloonColor.Purple,
        BalloonColor.Green,
        BalloonColor.Teal};

    public BalloonColor GetNextColor()
    {
        return balloonsColors[colorIndex++ % balloonsColors.Length];
    }

    public void Reset()
    {
        balloonsColors.Shuffle();
    }
}
