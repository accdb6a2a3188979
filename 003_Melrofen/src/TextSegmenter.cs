/*
 * Splits a character array into TextSegments with a single-pass state machine. Each segment is an
 * optional whitespace gap, a word run, and the separator run that follows it. Tokenize skips the
 * leading separators and counts their line breaks, then passes each character to the current
 * state. When a state ends, it drops to Idle and the same character starts the next run. Flush
 * passes the collected start and end indexes to SegmentList.AddSegment, attaches the running hash
 * unless hashing is off, and resets every index to -1.
 */
using System;

sealed class TextSegmenter
{
    /// <summary>
    /// Gap is non-separator whitespace, Word is a run of non-separators that may contain inner
    /// whitespace, and Tag is a run of separators.
    /// </summary>
    enum ScanState { Idle, Gap, Word, Tag }

    private char[] chars;
    private char[] sourceChars;
    private int lastWordChar = -1;
    private int gapStart = -1;
    private int gapEnd = -1;
    private int wordStart = -1;
    private int wordEnd = -1;
    private int tagStart = -1;
    private int tagEnd = -1;
    private SegmentList segments;
    private TextHasher hasher;
    private bool noHash;
    private int wordCount;
    private bool hasSignificant;
    private DiffReportBase report;
    private string progressText;

    public TextSegmenter(char[] text, char[] source, bool noHash, DiffReportBase report)
    {
        chars = text;
        sourceChars = source;
        this.noHash = noHash;
        this.report = report;
        progressText = StringTable.PassThrough(StringTable.Text053);
        segments = new SegmentList(text, source, noHash);
        if (!noHash)
        {
            hasher = new TextHasher();
        }
    }

    public SegmentList Tokenize()
    {
        int length = chars.Length;
        if (length == 0)
        {
            return segments;
        }
        int start = -1;
        for (int index = 0; index < length; index++)
        {
            char c = chars[index];
            if (!CharClassifier.IsSeparator(c))
            {
                start = index;
                break;
            }
        }
        // The text is all separators: their line breaks are counted and an empty list is returned.
        if (start == -1)
        {
            segments.MarkBreak(length - 1);
            return segments;
        }
        if (start > 0)
        {
            segments.MarkBreak(start - 1);
        }
        else
        {
            segments.MarkBreak(-1);
        }
        ScanState state = ScanState.Idle;
        bool previousWhiteSpace = false;
        for (int i = start; i < length; i++)
        {
            report.ReportProgress(progressText, i, length);
            char c = chars[i];
            bool separator = CharClassifier.IsSeparator(c);
            bool whiteSpace = false;
            bool wordChar = false;
            if (!separator)
            {
                whiteSpace = char.IsWhiteSpace(c);
                wordChar = !whiteSpace;
            }
            switch (state)
            {
                // Any non-whitespace ends the gap without flushing, so the gap stays pending for
                // the word that follows.
                case ScanState.Gap:
                    if (!whiteSpace)
                    {
                        state = ScanState.Idle;
                    }
                    else
                    {
                        gapEnd = i;
                    }
                    break;
                case ScanState.Word:
                    // A word ends only at a separator. Whitespace inside it extends wordEnd but
                    // not lastWordChar, so "ab cd" stays one run with wordCount 2.
                    if (separator)
                    {
                        state = ScanState.Idle;
                        break;
                    }
                    if (wordChar)
                    {
                        lastWordChar = i;
                        if (previousWhiteSpace)
                        {
                            wordCount++;
                        }
                        if (!hasSignificant && CharClassifier.NeedsHtmlEncoding(c))
                        {
                            hasSignificant = true;
                        }
                    }
                    wordEnd = i;
                    if (!noHash)
                    {
                        // Every non-separator in the run is hashed, trailing whitespace included.
                        hasher.Feed(c);
                    }
                    break;
                case ScanState.Tag:
                    // The end of a tag run completes a segment, so Flush runs before this
                    // character opens a new gap or word.
                    if (!separator)
                    {
                        Flush();
                        state = ScanState.Idle;
                    }
                    else
                    {
                        tagEnd = i;
                    }
                    break;
            }
            // Also reached right after another state ended, so the character that ended the old
            // run opens the new one.
            if (state == ScanState.Idle)
            {
                if (whiteSpace)
                {
                    state = ScanState.Gap;
                    gapStart = i;
                    gapEnd = i;
                }
                else if (wordChar)
                {
                    state = ScanState.Word;
                    wordCount = 1;
                    lastWordChar = i;
                    wordEnd = i;
                    wordStart = i;
                    if (!noHash)
                    {
                        hasher.Feed(c);
                    }
                    if (CharClassifier.NeedsHtmlEncoding(c))
                    {
                        hasSignificant = true;
                    }
                }
                else
                {
                    state = ScanState.Tag;
                    tagStart = i;
                    tagEnd = i;
                }
            }
            previousWhiteSpace = whiteSpace;
        }
        // At the end, Flush runs only when a gap or word is pending; a pending tag-only run is
        // left as is.
        if (gapStart != -1)
        {
            Flush();
        }
        else if (wordStart != -1)
        {
            Flush();
        }
        return segments;
    }

    private void Flush()
    {
        // With no word, a gap and tag produce no segment; only the tag's line breaks are counted.
        if (wordStart == -1)
        {
            segments.CountTagLineBreaks(tagStart, tagEnd);
        }
        else
        {
            int trailStart = -1;
            int trailEnd = -1;
            // Trims trailing whitespace into the trail: a word spanning 10..15 whose last
            // non-whitespace is at 13 becomes word 10..13 with trail 14..15.
            if (wordEnd != lastWordChar)
            {
                trailStart = lastWordChar + 1;
                trailEnd = wordEnd;
                wordEnd = lastWordChar;
            }
            TextSegment segment = segments.AddSegment(gapStart, gapEnd, wordStart, wordEnd, trailStart, trailEnd, tagStart, tagEnd, wordCount, hasSignificant);
            if (!noHash)
            {
                segment.SetHashCode(hasher.GetHash());
            }
        }
        if (!noHash)
        {
            hasher.Reset();
        }
        lastWordChar = -1;
        tagEnd = -1;
        tagStart = -1;
        wordEnd = -1;
        wordStart = -1;
        gapEnd = -1;
        gapStart = -1;
        wordCount = 0;
        hasSignificant = false;
    }
}
