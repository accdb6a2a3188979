/*
 * Holds the segments cut from one text in two forms: an indexed list in the order they were added,
 * and a doubly linked chain that RemoveAt can shrink while the indexed list keeps every segment.
 * AddSegment is the only way segments get in. It tallies markup-looking words for IsMostlyMarkup,
 * stamps each segment with its index and the running line number, then advances that number by the
 * line breaks in the segment's tag run. MarkBreak should run first so the count starts after any
 * leading separator run. Compare and AssignGroups relate several lists through their character
 * arrays and a shared group numbering.
 */
using System;
using System.Collections;
using System.Collections.Generic;

sealed class SegmentList : IEnumerable<TextSegment>
{
    private List<TextSegment> segments;
    private char[] chars;
    private char[] sourceChars;
    private int breakIndex = -1;
    private TextSegment first;
    private TextSegment last;
    /// <summary>
    /// Segments still in the linked chain; Count stays the same after RemoveAt, so the two differ
    /// once anything is removed.
    /// </summary>
    private int linkedCount;
    private bool noHash;
    private int markupCount;
    /// <summary>
    /// Set only when the very first segment's word begins with '&lt;' or '#'; IsMostlyMarkup then
    /// reports true regardless of the ratio.
    /// </summary>
    private bool startsWithMarkup;
    /// <summary>
    /// Line of the next segment, starting at 1 and raised by MarkBreak and CountTagLineBreaks.
    /// </summary>
    private int lineNumber = 1;

    public SegmentList(char[] text, char[] source, bool noHash)
    {
        segments = new List<TextSegment>(5000);
        chars = text;
        sourceChars = source;
        this.noHash = noHash;
        markupCount = 0;
        startsWithMarkup = false;
    }

    public char[] Chars
    {
        get { return chars; }
    }

    public TextSegment First
    {
        get { return first; }
    }

    public TextSegment Last
    {
        get { return last; }
    }

    public int LinkedCount
    {
        get { return linkedCount; }
    }

    public int Count
    {
        get { return segments.Count; }
    }

    public TextSegment this[int index]
    {
        get { return segments[index]; }
    }

    public bool IsMostlyMarkup()
    {
        int count = Count;
        if (count == 0)
        {
            return false;
        }
        if (startsWithMarkup)
        {
            return true;
        }
        // Integer percent with truncation: 3 markup words of 10 gives 30, which is not above the
        // limit, while 4 of 10 gives 40 and counts as mostly markup.
        int percent = 100 * markupCount / Count;
        if (percent > 30)
        {
            return true;
        }
        return false;
    }

    // Identical and CaseOnly are the names PageReportWriter reads.
    public enum MatchKind { Unequal = 0, Equal = 1, Overlapping = 2, Identical = Equal, CaseOnly = Overlapping }

    /// <summary>
    /// With checkSource, identical source arrays give Equal, and identical text arrays with
    /// different sources give Overlapping. Without it, only the text arrays are compared. The
    /// segments themselves are never consulted.
    /// </summary>
    public MatchKind Compare(SegmentList other, bool checkSource)
    {
        if (checkSource)
        {
            if (SameChars(sourceChars, other.sourceChars))
            {
                return MatchKind.Equal;
            }
            if (SameChars(chars, other.chars))
            {
                return MatchKind.Overlapping;
            }
            return MatchKind.Unequal;
        }
        if (SameChars(chars, other.chars))
        {
            return MatchKind.Equal;
        }
        return MatchKind.Unequal;
    }

    /// <summary>
    /// Element-by-element comparison; arrays of different length are unequal without scanning.
    /// </summary>
    private bool SameChars(char[] left, char[] right)
    {
        int length = left.Length;
        if (length != right.Length)
        {
            return false;
        }
        for (int i = 0; i < length; i++)
        {
            if (left[i] != right[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Yields every segment ever added, in add order, including ones already unlinked by RemoveAt.
    /// </summary>
    IEnumerator<TextSegment> IEnumerable<TextSegment>.GetEnumerator()
    {
        foreach (TextSegment segment in segments)
        {
            yield return segment;
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return ((IEnumerable<TextSegment>)this).GetEnumerator();
    }

    /// <summary>
    /// Index is the last position of the leading separator run, or -1 when there is none; the
    /// breaks in chars[0..index] inclusive are added before any segment is stamped.
    /// </summary>
    public void MarkBreak(int index)
    {
        breakIndex = index;
        if (index != -1)
        {
            lineNumber += CharClassifier.CountLineBreaks(chars, 0, index + 1);
        }
    }

    /// <summary>
    /// Start of -1 means no tag run; otherwise the range is inclusive, so start 4 and end 6 scans
    /// three characters.
    /// </summary>
    public void CountTagLineBreaks(int start, int end)
    {
        if (start == -1)
        {
            return;
        }
        lineNumber += CharClassifier.CountLineBreaks(chars, start, end - start + 1);
    }

    /// <summary>
    /// Unlinks a segment from the chain without touching the indexed list. In the chain, Next
    /// points to the segment added earlier and Previous to the one added later, so a null Next
    /// marks the oldest segment (first) and a null Previous marks the newest (last).
    /// </summary>
    public void RemoveAt(int index)
    {
        // With one linked segment left, the chain just empties, whatever index was passed.
        if (linkedCount == 1)
        {
            first = null;
            last = null;
        }
        else
        {
            TextSegment segment = segments[index];
            TextSegment next = segment.Next;
            TextSegment previous = segment.Previous;
            if (next == null)
            {
                first = previous;
                previous.Next = null;
            }
            else if (previous == null)
            {
                next.Previous = null;
                last = next;
            }
            else
            {
                next.Previous = previous;
                previous.Next = next;
            }
        }
        linkedCount--;
    }

    /// <summary>
    /// Tallies a word as markup when it opens with '#', '/', '&lt;' or '{', or closes with ';',
    /// '&gt;', '{' or '}'.
    /// </summary>
    private void CountMarkup(int start, int end)
    {
        if (start == -1)
        {
            return;
        }
        char firstChar = chars[start];
        // Checked while the list is still empty, so this branch applies only to the first segment.
        if (segments.Count == 0 && (firstChar == '<' || firstChar == '#'))
        {
            startsWithMarkup = true;
            markupCount++;
            return;
        }
        switch (firstChar)
        {
            case '#':
            case '/':
            case '<':
            case '{':
                markupCount++;
                return;
        }
        char lastChar = chars[end];
        if (lastChar == ';' || lastChar == '>' || lastChar == '{' || lastChar == '}')
        {
            markupCount++;
        }
    }

    /// <summary>
    /// All bounds are inclusive indexes into chars, with -1 for an absent part.
    /// </summary>
    public TextSegment AddSegment(int gapStart, int gapEnd, int wordStart, int wordEnd, int trailStart, int trailEnd, int tagStart, int tagEnd, int wordCount, bool hasSignificant)
    {
        CountMarkup(wordStart, wordEnd);
        int index = segments.Count;
        TextSegment result = new TextSegment(gapStart, gapEnd, wordStart, wordEnd, trailStart, trailEnd, tagStart, tagEnd, chars, sourceChars, noHash, wordCount, hasSignificant, lineNumber);
        // The line number is captured first, so a segment carries the line it starts on, and
        // breaks inside its own tag run count toward the next segment.
        CountTagLineBreaks(tagStart, tagEnd);
        result.Index = index;
        if (first == null)
        {
            first = result;
            result.Next = null;
            result.Previous = null;
            linkedCount = 1;
        }
        else
        {
            // The new segment goes before the old last in Next order, which makes Next walk
            // backward toward first.
            TextSegment previousLast = last;
            previousLast.Previous = result;
            result.Next = previousLast;
            result.Previous = null;
            linkedCount++;
        }
        last = result;
        segments.Add(result);
        return result;
    }

    /// <summary>
    /// Segments already keyed in groups take their stored number; others get consecutive new
    /// numbers. Starting at 5 with two new segments gives them 5 and 6 and returns 7, so a
    /// following list continues the same numbering.
    /// </summary>
    public int AssignGroups(Dictionary<TextSegment, int> groups, int nextGroup)
    {
        foreach (TextSegment segment in segments)
        {
            int group;
            if (groups.TryGetValue(segment, out group))
            {
                segment.Group = group;
            }
            else
            {
                segment.Group = nextGroup;
                groups.Add(segment, nextGroup);
                nextGroup++;
            }
        }
        return nextGroup;
    }
}
