using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

/// <summary>
/// The text comparison job: compares the original text (OriginalText) with the modified one
/// (ModifiedText), writes the report pages into a new report folder and opens the viewer on them.
/// </summary>
internal sealed class ExportSession : DiffReportBase
{
    private DownloadSettings settings;
    private StreamWriter compositeWriter;
    private StreamWriter originalWriter;
    private StreamWriter modifiedWriter;
    private HtmlSourceWriter writer;
    private TextSegment[] openSegments = new TextSegment[2];

    public ExportSession(DownloadSettings settings)
    {
        this.settings = settings;
    }

    protected override void Execute()
    {
        bool ignoreCase = settings.IgnoreCase;
        bool byCharacter = settings.OutputSpacing == DownloadStatus.IgnoreWhitespace;
        char[] originalSource = (settings.OriginalText ?? "").ToCharArray();
        char[] modifiedSource = (settings.ModifiedText ?? "").ToCharArray();
        char[] originalText = ignoreCase ? Array.ConvertAll(originalSource, char.ToLowerInvariant) : originalSource;
        char[] modifiedText = ignoreCase ? Array.ConvertAll(modifiedSource, char.ToLowerInvariant) : modifiedSource;
        bool ignoreSpaces = settings.OutputSpacing == DownloadStatus.CompareText;
        SegmentList original = new TextSegmenter(originalText, originalSource, ignoreSpaces, this).Tokenize();
        SegmentList modified = new TextSegmenter(modifiedText, modifiedSource, ignoreSpaces, this).Tokenize();
        Dictionary<TextSegment, int> groups = new Dictionary<TextSegment, int>();
        modified.AssignGroups(groups, original.AssignGroups(groups, 0));

        // Words or characters of both texts, each numbered by its equal text in Line.
        NodeCollection originalNodes = new NodeCollection(originalText);
        NodeCollection modifiedNodes = new NodeCollection(modifiedText);
        Dictionary<TextSpan, int> tokens = new Dictionary<TextSpan, int>();
        int[] originalFirst = AddNodes(original, originalNodes, byCharacter, tokens);
        int[] modifiedFirst = AddNodes(modified, modifiedNodes, byCharacter, tokens);
        IEnumerable<IndexEntry> matches;
        if (byCharacter)
        {
            TextDiff.PageIndex index = new TextDiff.PageIndex(originalNodes, modifiedNodes, this);
            index.BuildIndex();
            matches = index;
        }
        else
        {
            NodeIndex index = new NodeIndex(originalNodes, modifiedNodes, this);
            index.BuildIndex();
            matches = index;
        }
        // Rejects an empty side. Otherwise the longest common run of spans pairs them through
        // MatchPosition.
        ChainIndex spanChain = new ChainIndex(originalNodes.Count, modifiedNodes.Count, matches, this);
        spanChain.AddItems(1);
        int longestRun;
        int[,] table = spanChain.BuildTable(out longestRun);
        for (int row = 0; table != null && row < table.GetLength(0); row++)
        {
            originalNodes[table[row, 0]].MatchPosition = table[row, 1];
            modifiedNodes[table[row, 1]].MatchPosition = table[row, 0];
        }
        if (settings.LookForMoves && !byCharacter)
        {
            FindMoves(original, modified, originalNodes, modifiedNodes, originalFirst, modifiedFirst);
        }

        List<TextRange> originalRanges = BuildRanges(originalNodes, modifiedNodes, modifiedFirst, ReportPage.Original);
        List<TextRange> modifiedRanges = BuildRanges(modifiedNodes, originalNodes, originalFirst, ReportPage.Modified);
        string folder = DirectoryHelper.CreateNumberedDirectory(true, this).FullName + Path.DirectorySeparatorChar;
        List<ReportPage> differences = new List<ReportPage>();
        List<int> groupAnchors = new List<int>();
        if (settings.ShowDiffsTogether)
        {
            compositeWriter = OpenPage(folder + HtmlTemplates.CompositeFileName, HtmlTemplates.ComparisonResultsTitle);
        }
        else
        {
            originalWriter = OpenPage(folder + HtmlTemplates.OriginalFileName, HtmlTemplates.OriginalTitle);
            modifiedWriter = OpenPage(folder + HtmlTemplates.ModifiedFileName, HtmlTemplates.ModifiedTitle);
        }
        // The report is always written to files.
        writer = new HtmlSourceWriter(settings, originalSource, modifiedSource, compositeWriter, originalWriter, modifiedWriter, originalNodes, modifiedNodes, original, modified, true, differences, groupAnchors, settings.OutputSpacing);
        WriteRanges(originalRanges, originalNodes, modifiedRanges, modifiedNodes);
        writer.CloseSections();
        ClosePages();
        new PageReportWriter(settings.ShowDiffsTogether, differences, groupAnchors, folder, this, ignoreCase, original, modified, settings.BackgroundColor).WriteReport();
        WriteIndex(folder);
        ViewerLauncher.LaunchViewer(folder + HtmlTemplates.IndexFileName, folder);
    }

    /// <summary>
    /// Adds the spans of every segment and returns the position of each segment's first span.
    /// </summary>
    private int[] AddNodes(SegmentList segments, NodeCollection nodes, bool byCharacter, Dictionary<TextSpan, int> tokens)
    {
        int[] firstSpans = new int[segments.Count];
        foreach (TextSegment segment in segments)
        {
            int first = nodes.Count;
            firstSpans[segment.Index] = first;
            if (byCharacter)
            {
                segment.SplitInto(nodes);
            }
            else
            {
                segment.BuildText(nodes);
            }
            for (int position = first; position < nodes.Count; position++)
            {
                TextSpan span = nodes[position];
                int line;
                if (!tokens.TryGetValue(span, out line))
                {
                    line = tokens.Count;
                    tokens.Add(span, line);
                }
                span.Line = line;
            }
        }
        return firstSpans;
    }

    /// <summary>
    /// A segment that is not kept unchanged in place and equals such a segment of the other text
    /// has moved. Only those segments stay in the chains; their longest common run gives the
    /// candidates, and a run of at least the minimum of adjacent segments is taken as moved. The
    /// spans of a moved segment lose the matches they had elsewhere.
    /// </summary>
    private void FindMoves(SegmentList original, SegmentList modified, NodeCollection originalNodes, NodeCollection modifiedNodes, int[] originalFirst, int[] modifiedFirst)
    {
        UnlinkUnchanged(original, originalNodes, originalFirst, modifiedNodes);
        UnlinkUnchanged(modified, modifiedNodes, modifiedFirst, originalNodes);
        SegmentIndex index = new SegmentIndex(original, modified, this);
        index.WriteGroups();
        ChainIndex chain = new ChainIndex(original.Count, modified.Count, index, this);
        chain.AddItems(2);
        int longestRun;
        int[,] table = chain.BuildTable(out longestRun);
        if (table == null || longestRun < settings.MinAdjacentMatchesForMove)
        {
            return;
        }
        // The pairs come in order on both sides; a run of adjacent pairs ends where either
        // position jumps.
        int rows = table.GetLength(0);
        for (int start = 0, end = 0; start < rows; start = end)
        {
            for (end = start + 1; end < rows && table[end, 0] == table[end - 1, 0] + 1 && table[end, 1] == table[end - 1, 1] + 1; end++)
            {
            }
            for (int row = start; end - start >= settings.MinAdjacentMatchesForMove && row < end; row++)
            {
                TextSegment left = original[table[row, 0]];
                TextSegment right = modified[table[row, 1]];
                left.CounterpartIndex = right.Index;
                right.CounterpartIndex = left.Index;
                left.IsMarked = right.IsMarked = true;
                Unmatch(originalNodes, originalFirst[left.Index], left, modifiedNodes);
                Unmatch(modifiedNodes, modifiedFirst[right.Index], right, originalNodes);
            }
        }
    }

    private void UnlinkUnchanged(SegmentList segments, NodeCollection nodes, int[] firstSpans, NodeCollection otherNodes)
    {
        foreach (TextSegment segment in segments)
        {
            if (Counterpart(segment, nodes, firstSpans[segment.Index], otherNodes) != null)
            {
                segments.RemoveAt(segment.Index);
            }
        }
    }

    private void Unmatch(NodeCollection nodes, int first, TextSegment segment, NodeCollection otherNodes)
    {
        for (int position = first; position < nodes.Count && nodes[position].Context == segment; position++)
        {
            if (nodes[position].MatchPosition != -1)
            {
                otherNodes[nodes[position].MatchPosition].MatchPosition = -1;
                nodes[position].MatchPosition = -1;
            }
        }
    }

    /// <summary>
    /// The segment of the other text that this one is kept as, unchanged: all its spans match
    /// spans of that segment, and the two are equal. Null when there is none.
    /// </summary>
    private TextSegment Counterpart(TextSegment segment, NodeCollection nodes, int first, NodeCollection otherNodes)
    {
        if (nodes[first].MatchPosition == -1)
        {
            return null;
        }
        TextSegment other = otherNodes[nodes[first].MatchPosition].Context;
        for (int position = first; position < nodes.Count && nodes[position].Context == segment; position++)
        {
            if (nodes[position].MatchPosition == -1 || otherNodes[nodes[position].MatchPosition].Context != other)
            {
                return null;
            }
        }
        return segment.Equals(other) ? other : null;
    }

    /// <summary>
    /// One range per run of spans of a segment that are all matched or all unmatched. A segment
    /// kept unchanged is one block, an unmatched segment that did not move is one block of text of
    /// its side only, and a moved segment is one active range paired with its counterpart's.
    /// </summary>
    private List<TextRange> BuildRanges(NodeCollection nodes, NodeCollection otherNodes, int[] otherFirst, ReportPage page)
    {
        List<TextRange> ranges = new List<TextRange>();
        LineHandler ownHandler = page == ReportPage.Original ? LineHandler.Deleted : LineHandler.Inserted;
        for (int first = 0, last; first < nodes.Count; first = last + 1)
        {
            TextSegment segment = nodes[first].Context;
            bool matched = nodes[first].MatchPosition != -1;
            bool whole = first == 0 || nodes[first - 1].Context != segment;
            last = first;
            while (last + 1 < nodes.Count && nodes[last + 1].Context == segment && (segment.IsMarked || (nodes[last + 1].MatchPosition != -1) == matched))
            {
                last++;
            }
            whole = whole && (last + 1 == nodes.Count || nodes[last + 1].Context != segment);
            TextRange range;
            TextSegment counterpart = whole && matched ? Counterpart(segment, nodes, first, otherNodes) : null;
            if (segment.IsMarked)
            {
                range = new TextRange(TextDocument.Moved, nodes[first].StartIndex, nodes[last].EndIndex, first, segment.Index);
                range.Handler = ownHandler;
                range.IsActive = true;
                range.position = otherFirst[segment.CounterpartIndex];
            }
            else if (counterpart != null || (whole && !matched))
            {
                range = new TextRange(matched ? TextDocument.Matched : TextDocument.Replaced, segment.TrimStart, segment.TrimEnd, first, segment.Index);
                range.Handler = matched ? LineHandler.Unchanged : ownHandler;
                segment.CounterpartIndex = matched ? counterpart.Index : -1;
            }
            else
            {
                range = new TextRange(matched ? TextDocument.Similar : TextDocument.Changed, nodes[first].StartIndex, nodes[last].EndIndex, first, segment.Index);
                range.Handler = matched ? LineHandler.Unchanged : ownHandler;
                range.position = nodes[first].MatchPosition;
            }
            range.limit = last;
            for (int position = first; position <= last; position++)
            {
                nodes[position].Target = range;
            }
            ranges.Add(range);
        }
        return ranges;
    }

    /// <summary>
    /// Writes both sides in one order: text of one side only before the matched text that follows
    /// it, the original side's first, so the composite page reads in order.
    /// </summary>
    private void WriteRanges(List<TextRange> originalRanges, NodeCollection originalNodes, List<TextRange> modifiedRanges, NodeCollection modifiedNodes)
    {
        int i = 0;
        int j = 0;
        while (i < originalRanges.Count || j < modifiedRanges.Count)
        {
            if (i < originalRanges.Count && !IsMatched(originalRanges[i]))
            {
                Write(originalRanges[i++], ReportPage.Original, originalNodes, modifiedNodes);
            }
            else if (j < modifiedRanges.Count && !IsMatched(modifiedRanges[j]))
            {
                Write(modifiedRanges[j++], ReportPage.Modified, modifiedNodes, originalNodes);
            }
            else if (i < originalRanges.Count)
            {
                int last = originalRanges[i].Limit;
                Write(originalRanges[i++], ReportPage.Original, originalNodes, modifiedNodes);
                while (j < modifiedRanges.Count && IsMatched(modifiedRanges[j]) && modifiedNodes[modifiedRanges[j].Offset].MatchPosition <= last)
                {
                    Write(modifiedRanges[j++], ReportPage.Modified, modifiedNodes, originalNodes);
                }
            }
            else
            {
                Write(modifiedRanges[j++], ReportPage.Modified, modifiedNodes, originalNodes);
            }
        }
    }

    private bool IsMatched(TextRange range)
    {
        return range.Handler == LineHandler.Unchanged;
    }

    /// <summary>
    /// Closes the open section when the range belongs to another segment. On the composite page
    /// a segment shares its section with the segment of the other text that its matched spans
    /// belong to, and unchanged modified text is not written again.
    /// </summary>
    private void Write(TextRange range, ReportPage page, NodeCollection nodes, NodeCollection otherNodes)
    {
        bool composite = settings.ShowDiffsTogether;
        int side = (int)page;
        TextSegment segment = nodes[range.Offset].Context;
        if (composite && page == ReportPage.Modified && IsMatched(range))
        {
            return;
        }
        // Matched and Replaced ranges stand for whole segments.
        if (range.Kind == TextDocument.Matched || range.Kind == TextDocument.Replaced)
        {
            writer.WriteSegment(page);
            writer.WriteBlock(segment, page, range.Kind, range.Handler, !IsMatched(range));
            openSegments[side] = null;
            openSegments[1 - side] = composite ? null : openSegments[1 - side];
            return;
        }
        TextSegment partner = Partner(segment, nodes, range.Offset, otherNodes);
        if (openSegments[side] != segment)
        {
            if (openSegments[side] != null || (composite && openSegments[1 - side] != null && openSegments[1 - side] != partner))
            {
                writer.WriteSegment(page);
            }
            openSegments[side] = segment;
            openSegments[1 - side] = composite ? partner : openSegments[1 - side];
        }
        writer.WriteToken(range, page);
    }

    /// <summary>
    /// The segment of the other text that the first matched span of this segment belongs to.
    /// </summary>
    private TextSegment Partner(TextSegment segment, NodeCollection nodes, int position, NodeCollection otherNodes)
    {
        while (position > 0 && nodes[position - 1].Context == segment)
        {
            position--;
        }
        for (; position < nodes.Count && nodes[position].Context == segment; position++)
        {
            if (nodes[position].MatchPosition != -1)
            {
                return otherNodes[nodes[position].MatchPosition].Context;
            }
        }
        return null;
    }

    private StreamWriter OpenPage(string path, string title)
    {
        StreamWriter page = CharClassifier.CreateUtf8Writer(path);
        page.WriteLine(string.Format(HtmlTemplates.PageHeaderWithBackgroundTemplate, title, HtmlTemplates.MonospaceFontFamily, ColorTranslator.ToHtml(ColorTranslator.FromWin32(settings.BackgroundColor))));
        return page;
    }

    private void ClosePages()
    {
        foreach (StreamWriter page in new StreamWriter[] { compositeWriter, originalWriter, modifiedWriter })
        {
            if (page != null)
            {
                page.WriteLine(HtmlTemplates.PageFooterHtml);
            }
        }
        Dispose(true);
    }

    /// <summary>
    /// The frameset that shows the navigation above the composite page, or above the original and
    /// modified pages side by side (vertical frames) or one above the other.
    /// </summary>
    private void WriteIndex(string folder)
    {
        string title = settings.Title ?? HtmlTemplates.ComparisonResultsFrameTitle;
        string index;
        if (settings.ShowDiffsTogether)
        {
            index = string.Format(HtmlTemplates.TwoPaneFramesetTemplate, title, HtmlTemplates.NavigationFileName, HtmlTemplates.CompositeFileName, HtmlTemplates.CompositeFrameName);
        }
        else
        {
            index = string.Format(settings.UseVerticalFrames ? HtmlTemplates.ThreePaneFramesetTemplate : HtmlTemplates.NestedRowsFramesetTemplate, title, HtmlTemplates.NavigationFileName, HtmlTemplates.OriginalFileName, HtmlTemplates.OriginalFrameName, HtmlTemplates.ModifiedFileName, HtmlTemplates.ModifiedFrameName);
        }
        File.WriteAllText(folder + HtmlTemplates.IndexFileName, index);
    }

    /// <summary>
    /// Closes the pages still open, also after a cancelled or failed run.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        foreach (StreamWriter page in new StreamWriter[] { compositeWriter, originalWriter, modifiedWriter })
        {
            if (page != null)
            {
                page.Close();
            }
        }
        compositeWriter = originalWriter = modifiedWriter = null;
    }
}
