/// <summary>
/// An enumeration with a single member, None, and nothing else.
/// </summary>
internal enum ScopeNode
{
    None,
}
