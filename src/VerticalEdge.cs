/// <summary>
/// Vertical edges; NotModified is 0, the default value of the type.
/// </summary>
public enum VerticalEdge
{
    NotModified,
    Top,
    Middle,
    Bottom
}
