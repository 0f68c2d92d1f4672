// The value indexes the balloons' sprites and sets their sorting order
public enum BalloonColor
{
    Red,
    Blue,
    Yellow,
    Orange,
    Purple,
    Green,
    Teal
}
