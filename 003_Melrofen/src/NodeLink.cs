/// <summary>
/// A TextSpan is either a piece of text or a placeholder standing for a whole segment.
/// </summary>
internal enum NodeLink
{
    Text,
    Segment,
}
