/// <summary>
/// How a written run relates to the other text: Changed and Replaced are text of one side only,
/// the others are paired with their counterpart. Unknown is never written.
/// </summary>
internal enum TextDocument
{
    Unknown,
    Changed,
    Replaced,
    Matched,
    Similar,
    Moved,
    MovedSimilar,
}
