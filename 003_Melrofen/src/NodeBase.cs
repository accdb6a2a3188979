/// <summary>
/// Common base of the span indexes (NodeIndex, TextDiff.PageIndex).
/// </summary>
internal abstract class NodeBase
{
}
