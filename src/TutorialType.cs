/// <summary>
/// Names the kinds of tutorial, numbered 0 (PopCorrect) to 4 (Memory).
/// </summary>
public enum TutorialType
{
    PopCorrect,
    PopIncorrect,
    Awards,
    FlyOut,
    Memory
}
