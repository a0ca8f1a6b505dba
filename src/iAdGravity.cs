/// <summary>
/// Names two vertical placements, top and bottom, as enumeration values.
/// </summary>
public enum iAdGravity
{
    TOP,
    BOTTOM
}
