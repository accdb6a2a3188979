using System.Collections.Generic;

/// <summary>
/// The spans of one text, kept by position and, like SegmentList, as a chain that runs backward:
/// a new span's Next is the previous last span, whose Previous becomes the new span.
/// </summary>
internal sealed class NodeCollection
{
    private List<TextSpan> spans = new List<TextSpan>();
    private char[] chars;
    private TextSpan first;
    private TextSpan last;

    public NodeCollection(char[] text)
    {
        chars = text;
    }

    public TextSpan this[int index]
    {
        get { return spans[index]; }
    }

    public int Count
    {
        get { return spans.Count; }
    }

    /// <summary>
    /// The length of the chain, which the indexes use as their progress total.
    /// </summary>
    public int Depth
    {
        get { return spans.Count; }
    }

    public TextSpan First
    {
        get { return first; }
    }

    public TextSpan Last
    {
        get { return last; }
    }

    public TextSpan InsertNode(int start, int end, int hash, TextSegment owner)
    {
        TextSpan span = new TextSpan(start, end, hash, spans.Count, chars, owner);
        if (first == null)
        {
            first = span;
        }
        else
        {
            last.Previous = span;
            span.Next = last;
        }
        last = span;
        spans.Add(span);
        return span;
    }
}
