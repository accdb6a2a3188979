/// <summary>
/// One matching pair of positions: in the first (source) sequence and in the second (target).
/// </summary>
internal struct IndexEntry
{
    public int SourcePosition;
    public int TargetPosition;
}
