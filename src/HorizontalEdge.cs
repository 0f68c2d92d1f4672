/// <summary>
/// Which screen edge an object is pinned to horizontally; NotModified leaves its x alone.
/// </summary>
public enum HorizontalEdge
{
    NotModified,
    Left,
    Middle,
    Right
}
