/// <summary>
/// What happened to a run at its place: kept, taken away from here or put here. A moved passage
/// is Deleted at its old place and Inserted at its new one.
/// </summary>
internal enum LineHandler
{
    Unchanged,
    Deleted,
    Inserted,
}
