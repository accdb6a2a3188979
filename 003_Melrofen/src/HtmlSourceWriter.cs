/*
 * Renders the result of a two-sided text comparison as HTML. When the palette's ShowDiffsTogether
 * is set, the output goes to one composite stream; otherwise the original and modified sides go to
 * separate streams. The constructor fixes the section wrappers, the table mode and every style
 * string from the palette. Callers then emit content with WriteToken or WriteBlock, end sections
 * with WriteSegment, and finish with CloseSections. Each stream has flags for an open table, block
 * and section, so a wrapper is written once and closed later. GetStyle chooses a style for each
 * side and numbers highlighted changes, adding to the anchorPages and sectionAnchors lists it
 * shares with the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

/// <summary>
/// Keeps separate state for the composite, original and modified streams because the two modes
/// write through different writers. In composite mode only the composite fields change; otherwise
/// only the original and modified fields do.
/// </summary>
internal sealed class HtmlSourceWriter {
    private const string SpanOpen = "<span>";
    private const string SpanClose = "</span>";
    private const string ColorSpanFormat = "<span style = \"color: {0}\">";
    private const string ColorDecorationSpanFormat = "<span style = \"color: {0}; text-decoration: {1}\">";
    private const string BackgroundSpanFormat = "<span style=\"background: {0}\">";
    private const string IdSpanFormat = "<span id=\"i{0}\">";
    private const string BackgroundDecorationSpanFormat = "<span style = \"background: {0}; text-decoration: {1}\">";
    private const string TableOpen = "<table>";
    private const string TableClose = "</table>";
    private const string RowStart = "<tr align=\"left\" valign=\"top\"><td bgcolor=\"";
    private const string RowMiddle = "\" width=\"40\"></td><td>";
    private const string RowEnd = "</td></tr>";
    private const string NumberedRowStart = "<tr align=\"left\" valign=\"top\"><td bgcolor=\"";
    private const string NumberedRowMiddle = "\" width=\"40\"><nobr>{0}</nobr></td><td>";
    private const string NumberedRowEnd = "</td></tr>";
    /// <summary>
    /// Header written once when a token block opens in table mode; it is built from the palette's
    /// line-number color.
    /// </summary>
    private readonly string blockHeader;
    /// <summary>
    /// Format string whose {0} receives the line label written before each block in table mode; it
    /// shares its prefix and color with blockHeader.
    /// </summary>
    private readonly string blockLabelFormat;
    /// <summary>
    /// Copied from ShowDiffsTogether; it decides which writer and which set of flags every write
    /// method uses.
    /// </summary>
    private bool isComposite;
    private DownloadSettings palette;
    /// <summary>
    /// Characters of each side, indexed by the Start, TrimStart and End positions of ranges and
    /// segments.
    /// </summary>
    private char[] original;
    private char[] modified;
    private StreamWriter compositeWriter;
    private StreamWriter originalWriter;
    private StreamWriter modifiedWriter;
    private NodeCollection originalNodes;
    private NodeCollection modifiedNodes;
    private SegmentList originalSegments;
    private SegmentList modifiedSegments;
    /// <summary>
    /// Foreground styles apply to ordinary tokens. The matching fill styles further down are the
    /// background variants, chosen instead when a token is whitespace only.
    /// </summary>
    private string originalLineStyle;
    private string modifiedLineStyle;
    private string originalDeletedStyle;
    private string originalInsertedStyle;
    private string modifiedDeletedStyle;
    private string modifiedInsertedStyle;
    private string unchangedStyle;
    private string originalLineFill;
    private string modifiedLineFill;
    private string originalDeletedFill;
    private string originalInsertedFill;
    private string modifiedDeletedFill;
    private string modifiedInsertedFill;
    /// <summary>
    /// Backgrounds that alternate between consecutive active tokens on the same stream.
    /// </summary>
    private string evenRowFill;
    private string oddRowFill;
    /// <summary>
    /// Row parity for each stream. It starts true, so the first active token gets evenRowFill and
    /// the next one oddRowFill.
    /// </summary>
    private bool compositeEvenRow;
    private bool originalEvenRow;
    private bool modifiedEvenRow;
    private bool appendLineMarker;
    /// <summary>
    /// True between the write of sectionStart and the matching sectionEnd on that stream.
    /// </summary>
    private bool compositeSectionOpen;
    private bool originalSectionOpen;
    private bool modifiedSectionOpen;
    /// <summary>
    /// The segment's TagLineBreaks, captured when a section opens and passed to WriteTrail when
    /// WriteSegment closes it.
    /// </summary>
    private int compositeTrail;
    private int originalTrail;
    private int modifiedTrail;
    /// <summary>
    /// Table flags are set on first use and cleared only by CloseSections, so one table spans many
    /// sections.
    /// </summary>
    private bool compositeTableOpen;
    private bool originalTableOpen;
    private bool modifiedTableOpen;
    /// <summary>
    /// Block flags are closed by WriteSegment in table mode, so each section of tokens gets its own
    /// block.
    /// </summary>
    private bool compositeBlockOpen;
    private bool originalBlockOpen;
    private bool modifiedBlockOpen;
    /// <summary>
    /// Makes sure sectionAnchors gets only the first anchored token of each section; WriteSegment
    /// resets it.
    /// </summary>
    private bool compositeAnchorAdded;
    private bool originalAnchorAdded;
    private bool modifiedAnchorAdded;
    private string sectionStart;
    private string sectionEnd;
    /// <summary>
    /// Next anchor number to hand out. It starts at zero and only increases.
    /// </summary>
    private int nextAnchor;
    /// <summary>
    /// One page entry is added per anchor number handed out. If the list arrives empty, entry n
    /// therefore names the page of anchor n.
    /// </summary>
    private List<ReportPage> anchorPages;
    private bool useTables;
    private List<int> sectionAnchors;
    private DownloadStatus status;

    /// <summary>
    /// Stores the inputs and derives the mode flags. It then builds the styles, so the palette must
    /// be set before InitStyles runs.
    /// </summary>
    public HtmlSourceWriter(DownloadSettings palette,
        char[] original,
        char[] modified,
        StreamWriter compositeWriter,
        StreamWriter originalWriter,
        StreamWriter modifiedWriter,
        NodeCollection originalNodes,
        NodeCollection modifiedNodes,
        SegmentList originalSegments,
        SegmentList modifiedSegments,
        bool toFile,
        List<ReportPage> anchorPages,
        List<int> sectionAnchors,
        DownloadStatus status
    ) {
        compositeEvenRow = true;
        originalEvenRow = true;
        modifiedEvenRow = true;
        this.palette = palette;

        // Composite mode is fixed for the life of the writer.
        this.isComposite = palette.ShowDiffsTogether;

        this.original = original;
        this.modified = modified;

        this.originalNodes = originalNodes;
        this.modifiedNodes = modifiedNodes;

        this.originalSegments = originalSegments;
        this.modifiedSegments = modifiedSegments;

        this.anchorPages = anchorPages;
        this.sectionAnchors = sectionAnchors;
        this.status = status;

        this.compositeWriter = compositeWriter;
        this.originalWriter = originalWriter;
        this.modifiedWriter = modifiedWriter;

        // The line marker is suppressed when the palette's OutputSpacing is IgnoreWhitespace.
        this.appendLineMarker = palette.OutputSpacing != DownloadStatus.IgnoreWhitespace;

        // Always and Never force the section wrappers. Otherwise the choice follows toFile,
        // where file output gets an empty sectionStart like Never.
        if (palette.AlgorithmLevel == ColorMode.Always) {
            this.sectionStart = ResourceText.bxq(29110);
            this.sectionEnd = ResourceText.bxq(29098);
        } else if (palette.AlgorithmLevel == ColorMode.Never) {
            this.sectionStart = "";
            this.sectionEnd = ResourceText.bxq(29101);
        } else if (toFile) {
            this.sectionStart = "";
            this.sectionEnd = ResourceText.bxq(29101);
        } else {
            this.sectionStart = ResourceText.bxq(29110);
            this.sectionEnd = ResourceText.bxq(29098);
        }

        // Table mode follows the same pattern as the section wrappers: Always and Never force it,
        // and otherwise it follows toFile.
        if (palette.CompareDirShow == DownloadHandler.Always) {
            this.useTables = true;
        } else if (palette.CompareDirShow == DownloadHandler.Never) {
            this.useTables = false;
        } else {
            this.useTables = toFile;
        }

        // Both block strings embed this color. A palette change after construction does not affect
        // them.
        string tableColor = ToHtmlColor(palette.LineNumberColor);
        this.blockHeader = string.Concat(ResourceText.bxq(29094), tableColor, ResourceText.bxq(29042));
        this.blockLabelFormat = string.Concat(ResourceText.bxq(29094), tableColor, ResourceText.bxq(28955));
        InitStyles();
    }

    /// <summary>
    /// UseStrikeThru decorates only the original side's styles and UseLineUnder only the modified
    /// side's. The moved-up and moved-down colors are the same on both sides, but each side keeps
    /// its own decoration. The unchanged style and the row fills have no decoration.
    /// </summary>
    private void InitStyles() {
        if (palette.UseStrikeThru) {
            this.originalLineStyle = ForegroundStyle(palette.DeletedColor, ResourceText.bxq(28988));
            this.originalDeletedStyle = ForegroundStyle(palette.MovedUpColor, ResourceText.bxq(28988));
            this.originalInsertedStyle = ForegroundStyle(palette.MovedDownColor, ResourceText.bxq(28988));
            this.originalLineFill = BackgroundStyle(palette.DeletedColor, ResourceText.bxq(28988));
            this.originalDeletedFill = BackgroundStyle(palette.MovedUpColor, ResourceText.bxq(28988));
            this.originalInsertedFill = BackgroundStyle(palette.MovedDownColor, ResourceText.bxq(28988));
        } else {
            this.originalLineStyle = ForegroundStyle(palette.DeletedColor);
            this.originalDeletedStyle = ForegroundStyle(palette.MovedUpColor);
            this.originalInsertedStyle = ForegroundStyle(palette.MovedDownColor);
            this.originalLineFill = BackgroundStyle(palette.DeletedColor);
            this.originalDeletedFill = BackgroundStyle(palette.MovedUpColor);
            this.originalInsertedFill = BackgroundStyle(palette.MovedDownColor);
        }

        if (palette.UseLineUnder) {
            this.modifiedLineStyle = ForegroundStyle(palette.AddedColor, ResourceText.bxq(28975));
            this.modifiedDeletedStyle = ForegroundStyle(palette.MovedUpColor, ResourceText.bxq(28975));
            this.modifiedInsertedStyle = ForegroundStyle(palette.MovedDownColor, ResourceText.bxq(28975));
            this.modifiedLineFill = BackgroundStyle(palette.AddedColor, ResourceText.bxq(28975));
            this.modifiedDeletedFill = BackgroundStyle(palette.MovedUpColor, ResourceText.bxq(28975));
            this.modifiedInsertedFill = BackgroundStyle(palette.MovedDownColor, ResourceText.bxq(28975));
        } else {
            this.modifiedLineStyle = ForegroundStyle(palette.AddedColor);
            this.modifiedDeletedStyle = ForegroundStyle(palette.MovedUpColor);
            this.modifiedInsertedStyle = ForegroundStyle(palette.MovedDownColor);
            this.modifiedLineFill = BackgroundStyle(palette.AddedColor);
            this.modifiedDeletedFill = BackgroundStyle(palette.MovedUpColor);
            this.modifiedInsertedFill = BackgroundStyle(palette.MovedDownColor);
        }

        this.unchangedStyle = ForegroundStyle(palette.NotChangedColor);
        this.evenRowFill = BackgroundStyle(palette.LocalReorderColor1);
        this.oddRowFill = BackgroundStyle(palette.LocalReorderColor2);
    }

    /// <summary>
    /// The palette stores colors as Win32 integers. FromWin32 reads them, and ToHtml yields either
    /// a known color name or a #RRGGBB string.
    /// </summary>
    private string ToHtmlColor(int win32Color) {
        Color color = ColorTranslator.FromWin32(win32Color);
        return ColorTranslator.ToHtml(color);
    }

    private string BackgroundStyle(int win32Color) {
        string html = ColorTranslator.ToHtml(ColorTranslator.FromWin32(win32Color));
        // The resource format takes the HTML color as its only argument.
        return string.Format(ResourceText.bxq(28965), html);
    }

    private string ForegroundStyle(int win32Color) {
        string html = ColorTranslator.ToHtml(ColorTranslator.FromWin32(win32Color));
        return string.Format(ResourceText.bxq(28870), html);
    }

    private string ForegroundStyle(int win32Color, string decoration) {
        string html = ColorTranslator.ToHtml(ColorTranslator.FromWin32(win32Color));
        // The decoration string is the second format argument, placed after the color.
        return string.Format(ResourceText.bxq(28898), html, decoration);
    }

    private string BackgroundStyle(int win32Color, string decoration) {
        string html = ColorTranslator.ToHtml(ColorTranslator.FromWin32(win32Color));
        return string.Format(ResourceText.bxq(28848), html, decoration);
    }

    /// <summary>
    /// Ends open sections on both pages, then closes any open tables. In composite mode
    /// WriteSegment ignores the page, so the second call finds nothing left to close. Tables are
    /// closed only here, so this call must come after the last write.
    /// </summary>
    public void CloseSections() {
        WriteSegment(ReportPage.Original);
        WriteSegment(ReportPage.Modified);

        if (!useTables)
            return;

        if (compositeTableOpen) {
            compositeWriter.WriteLine(ResourceText.bxq(28793));
            compositeTableOpen = false;
        }
        if (originalTableOpen) {
            originalWriter.WriteLine(ResourceText.bxq(28793));
            originalTableOpen = false;
        }
        if (modifiedTableOpen) {
            modifiedWriter.WriteLine(ResourceText.bxq(28793));
            modifiedTableOpen = false;
        }
    }

    /// <summary>
    /// Ends the current section. In composite mode everything shares the composite stream, so page
    /// is ignored. Otherwise only the stream for the given page is closed. The trail is written before
    /// sectionEnd.
    /// </summary>
    public void WriteSegment(ReportPage page) {
        if (isComposite) {
            if (compositeSectionOpen) {
                WriteTrail(compositeWriter, compositeTrail);
                compositeWriter.WriteLine(sectionEnd);
                compositeSectionOpen = false;
                compositeTrail = 0;
            }
            // In table mode the block is closed after sectionEnd, so the closing tags nest inside
            // the block.
            if (useTables && compositeBlockOpen) {
                compositeWriter.WriteLine(ResourceText.bxq(28784));
                compositeBlockOpen = false;
            }
            // Reset here so that the next section records its own first anchor.
            compositeAnchorAdded = false;
            return;
        }

        if (page == ReportPage.Original && originalSectionOpen) {
            WriteTrail(originalWriter, originalTrail);
            originalWriter.WriteLine(sectionEnd);
            originalSectionOpen = false;
            originalTrail = 0;
        }
        if (page == ReportPage.Modified && modifiedSectionOpen) {
            WriteTrail(modifiedWriter, modifiedTrail);
            modifiedWriter.WriteLine(sectionEnd);
            modifiedSectionOpen = false;
            modifiedTrail = 0;
        }
        if (useTables && originalBlockOpen && page == ReportPage.Original) {
            originalWriter.WriteLine(ResourceText.bxq(28784));
            originalBlockOpen = false;
        }
        if (useTables && modifiedBlockOpen && page == ReportPage.Modified) {
            modifiedWriter.WriteLine(ResourceText.bxq(28784));
            modifiedBlockOpen = false;
        }
        if (page == ReportPage.Original)
            originalAnchorAdded = false;
        if (page == ReportPage.Modified)
            modifiedAnchorAdded = false;
    }

    /// <summary>
    /// Uses range.Offset to find the span on the range's own side: originalNodes for Original,
    /// modifiedNodes for Modified.
    /// </summary>
    private TextSegment FindSegment(TextRange range, ReportPage page) {
        int index = range.Offset;
        TextSpan span;
        if (page == ReportPage.Original)
            span = originalNodes[index];
        else
            span = modifiedNodes[index];
        // The span's Context is the segment that contains the token. Its gap and line-break count
        // are used when a section opens.
        return span.Context;
    }

    /// <summary>
    /// Reports whether every character of the range is whitespace. A Start of -1 counts as
    /// whitespace only. The loop includes End: with Start 3 and End 5 it checks positions 3, 4 and
    /// 5.
    /// </summary>
    private bool IsWhitespaceOnly(TextRange range, char[] text) {
        if (range.Start == -1)
            return true;

        for (int i = range.Start; i <= range.End; i++) {
            if (!char.IsWhiteSpace(text[i]))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Writes one token of one side. When isComposite is set, both sides go to the composite stream.
    /// Otherwise Original goes to the original stream and Modified to the modified one. The section
    /// opened here stays open across calls until WriteSegment closes it.
    /// </summary>
    public void WriteToken(TextRange range, ReportPage page) {
        TextDocument source = range.Kind;
        LineHandler handler = range.Handler;
        char[] text = page == ReportPage.Original ? original : modified;
        bool active = range.IsActive;
        string prefix;
        int anchor;
        bool whitespaceOnly = false;
        // The check runs only when the status is IgnoreWhitespace. Otherwise the token always gets
        // its foreground style.
        if (status == DownloadStatus.IgnoreWhitespace)
            whitespaceOnly = IsWhitespaceOnly(range, text);

        // GetStyle runs before the stream is chosen. It may assign anchor numbers and record pages
        // even for a token that the composite branch then skips.
        string style = GetStyle(page, source, handler, range, null, out prefix, out anchor, whitespaceOnly);

        StreamWriter writer;
        // Default fill; it is replaced by a row color only for active tokens.
        string fill = ResourceText.bxq(28691);
        if (isComposite) {
            // In composite mode unchanged text appears once. The Original copy is written and the
            // Modified copy is dropped.
            bool unchanged = handler == LineHandler.Unchanged;
            if (unchanged && page == ReportPage.Modified)
                return;

            writer = compositeWriter;
            // Opening order is table, then block header, then anchor bookkeeping, then
            // sectionStart with the leading gap. WriteSegment and CloseSections undo this in
            // reverse.
            if (useTables && !compositeTableOpen) {
                writer.WriteLine(ResourceText.bxq(28781));
                compositeTableOpen = true;
            }
            if (useTables && !compositeBlockOpen) {
                writer.WriteLine(blockHeader);
                compositeBlockOpen = true;
            }
            // Only the first anchored token of a section is recorded in sectionAnchors. The flag is
            // cleared again when WriteSegment closes the section.
            if (!compositeAnchorAdded && anchor != -1) {
                sectionAnchors.Add(anchor);
                compositeAnchorAdded = true;
            }
            // The segment's TagLineBreaks is read when the section opens and kept in the trail field.
            // WriteTrail only uses it when the section closes.
            if (!compositeSectionOpen) {
                writer.WriteLine(sectionStart);
                compositeSectionOpen = true;
                TextSegment segment = FindSegment(range, page);
                compositeTrail = segment.TagLineBreaks;
                // Any gap before the segment's first token is written once, when the section
                // opens, not before every token.
                if (segment.SpanLength > 0)
                    CharClassifier.WriteGap(writer, text, segment.Start, segment.SpanLength);
            }
            // Parity changes only on active tokens, so inactive tokens in between do not break the
            // alternation.
            if (active) {
                fill = compositeEvenRow ? evenRowFill : oddRowFill;
                compositeEvenRow = !compositeEvenRow;
            }
        } else if (page == ReportPage.Original) {
            writer = originalWriter;
            if (useTables && !originalTableOpen) {
                writer.WriteLine(ResourceText.bxq(28781));
                originalTableOpen = true;
            }
            if (useTables && !originalBlockOpen) {
                writer.WriteLine(blockHeader);
                originalBlockOpen = true;
            }
            if (!originalAnchorAdded && anchor != -1) {
                sectionAnchors.Add(anchor);
                originalAnchorAdded = true;
            }
            if (!originalSectionOpen) {
                writer.WriteLine(sectionStart);
                originalSectionOpen = true;
                TextSegment segment = FindSegment(range, page);
                originalTrail = segment.TagLineBreaks;
                if (segment.SpanLength > 0)
                    CharClassifier.WriteGap(writer, text, segment.Start, segment.SpanLength);
            }
            if (active) {
                fill = originalEvenRow ? evenRowFill : oddRowFill;
                originalEvenRow = !originalEvenRow;
            }
        } else {
            writer = modifiedWriter;
            if (useTables && !modifiedTableOpen) {
                writer.WriteLine(ResourceText.bxq(28781));
                modifiedTableOpen = true;
            }
            if (useTables && !modifiedBlockOpen) {
                writer.WriteLine(blockHeader);
                modifiedBlockOpen = true;
            }
            if (!modifiedAnchorAdded && anchor != -1) {
                sectionAnchors.Add(anchor);
                modifiedAnchorAdded = true;
            }
            if (!modifiedSectionOpen) {
                writer.WriteLine(sectionStart);
                modifiedSectionOpen = true;
                TextSegment segment = FindSegment(range, page);
                modifiedTrail = segment.TagLineBreaks;
                if (segment.SpanLength > 0)
                    CharClassifier.WriteGap(writer, text, segment.Start, segment.SpanLength);
            }
            if (active) {
                fill = modifiedEvenRow ? evenRowFill : oddRowFill;
                modifiedEvenRow = !modifiedEvenRow;
            }
        }

        // Up to three wrappers are opened in order: fill, anchor prefix, then style. The same
        // closing string is later written once for each one opened.
        if (active)
            writer.Write(fill);
        if (prefix != string.Empty)
            writer.Write(prefix);
        writer.Write(style);
        CharClassifier.WriteHtmlEncoded(writer, text, range.Start, range.Length);
        // appendLineMarker is false only when the palette's OutputSpacing is IgnoreWhitespace.
        if (appendLineMarker)
            writer.Write(ResourceText.bxq(28773));
        // This closes the style, which is always written. The next two closings match the prefix
        // and fill only when those were written.
        writer.Write(ResourceText.bxq(28699));
        if (prefix != string.Empty)
            writer.Write(ResourceText.bxq(28699));
        if (active)
            writer.Write(ResourceText.bxq(28699));
    }

    /// <summary>
    /// Writes extra line breaks for a closing section. A count of 0 or 1 writes nothing, and a
    /// count of 3 writes LineBreakTrail(2), one less than the count.
    /// </summary>
    private void WriteTrail(StreamWriter writer, int count) {
        if (count <= 1)
            return;
        string trail = CharClassifier.LineBreakTrail(count - 1);
        writer.WriteLine(trail);
    }

    private void WriteTrail(StreamWriter writer, TextSegment segment) {
        WriteTrail(writer, segment.TagLineBreaks);
    }

    /// <summary>
    /// Writes a whole segment as a self-contained section. Unlike WriteToken, it opens and closes
    /// the section in one call and leaves no section flag set. Only the table flag persists, to be
    /// closed by CloseSections.
    /// </summary>
    public void WriteBlock(TextSegment segment, ReportPage page, TextDocument source, LineHandler handler, bool addAnchor) {
        char[] text = page == ReportPage.Original ? original : modified;
        string prefix;
        int anchor;
        // Passes a null range and whitespaceOnly false. GetStyle reads range.Kind only when
        // whitespaceOnly is true, so the null range is not reached here.
        string style = GetStyle(page, source, handler, null, segment, out prefix, out anchor, false);

        // A block's anchor goes into sectionAnchors only when the caller asks. WriteToken instead
        // records the first anchor of each section.
        if (addAnchor && anchor != -1)
            sectionAnchors.Add(anchor);

        StreamWriter writer;
        // The table is opened before the early return, so a skipped block can still open the table
        // on the composite stream.
        if (isComposite) {
            writer = compositeWriter;
            if (useTables && !compositeTableOpen) {
                writer.WriteLine(ResourceText.bxq(28692));
                compositeTableOpen = true;
            }

            bool unchanged = handler == LineHandler.Unchanged;
            if (unchanged && page == ReportPage.Modified)
                return;

            if (useTables) {
                string label;
                // An unchanged original block in composite mode shows both line numbers, for
                // example 12, then the separator string, then 15, taking 15 from the modified
                // counterpart via CounterpartIndex. A modified-only block gets the separator
                // string before its number, and other original blocks get their number alone.
                if (page == ReportPage.Original && unchanged) {
                    int level = segment.LineNumber;
                    int otherLevel = ModifiedSegmentAt(segment).LineNumber;
                    label = string.Format(blockLabelFormat, string.Concat(level.ToString(), ResourceText.bxq(28684), otherLevel.ToString()));
                } else if (page == ReportPage.Original) {
                    label = string.Format(blockLabelFormat, segment.LineNumber.ToString());
                } else {
                    label = string.Format(blockLabelFormat, string.Concat(ResourceText.bxq(28684), segment.LineNumber.ToString()));
                }
                writer.WriteLine(label);
            }
        } else {
            // In separate mode the label is the segment's own line number, with no counterpart.
            writer = page == ReportPage.Original ? originalWriter : modifiedWriter;
            if (useTables && !originalTableOpen && page == ReportPage.Original) {
                writer.WriteLine(ResourceText.bxq(28692));
                originalTableOpen = true;
            }
            if (useTables && !modifiedTableOpen && page == ReportPage.Modified) {
                writer.WriteLine(ResourceText.bxq(28692));
                modifiedTableOpen = true;
            }
            if (useTables)
                writer.WriteLine(string.Format(blockLabelFormat, segment.LineNumber.ToString()));
        }

        // Same layout as a token: sectionStart, the gap, then the optional prefix and the style,
        // then the text.
        writer.WriteLine(sectionStart);
        if (segment.SpanLength > 0)
            CharClassifier.WriteGap(writer, text, segment.Start, segment.SpanLength);
        if (prefix != string.Empty)
            writer.Write(prefix);
        writer.Write(style);
        // Segments that need encoding go through CharClassifier.WriteHtmlEncoded. Other segments are written as raw
        // characters, and only when Length is above zero.
        if (segment.NeedsEncoding)
            CharClassifier.WriteHtmlEncoded(writer, text, segment.TrimStart, segment.Length);
        else if (segment.Length > 0)
            writer.Write(text, segment.TrimStart, segment.Length);
        // One closing for the style and a second only if an anchor prefix was written. The trail
        // is then written before sectionEnd, matching WriteSegment.
        writer.WriteLine();
        writer.WriteLine(ResourceText.bxq(28673));
        if (prefix != string.Empty)
            writer.WriteLine(ResourceText.bxq(28673));
        WriteTrail(writer, segment);
        writer.WriteLine(sectionEnd);
        // In table mode each block ends its row here. The table itself stays open.
        if (useTables)
            writer.WriteLine(ResourceText.bxq(28729));
    }

    /// <summary>
    /// Returns the opposite side's range for a token; GetStyle uses it to store the second anchor
    /// number of a pair.
    /// </summary>
    private TextRange GetCounterpart(TextRange range, ReportPage page) {
        if (page == ReportPage.Original)
            return ModifiedRangeAt(range);
        return OriginalRangeAt(range);
    }

    /// <summary>
    /// Counterpart lookups index by range.Position into the opposite side's collection:
    /// modifiedNodes for Original, originalNodes for Modified.
    /// </summary>
    private TextRange ModifiedRangeAt(TextRange range) {
        int index = range.Position;
        TextSpan span = modifiedNodes[index];
        return span.Target;
    }

    private TextRange OriginalRangeAt(TextRange range) {
        int index = range.Position;
        TextSpan span = originalNodes[index];
        return span.Target;
    }

    /// <summary>
    /// Segment equivalent of GetCounterpart. The returned segment's Shift field stores the anchor
    /// number given to it.
    /// </summary>
    private TextSegment GetCounterpartSegment(TextSegment segment, ReportPage page) {
        if (page == ReportPage.Original)
            return ModifiedSegmentAt(segment);
        return OriginalSegmentAt(segment);
    }

    /// <summary>
    /// Segment counterparts are found by CounterpartIndex: originalSegments gives the Original segment and
    /// modifiedSegments the Modified one.
    /// </summary>
    private TextSegment OriginalSegmentAt(TextSegment segment) {
        int index = segment.CounterpartIndex;
        return originalSegments[index];
    }

    private TextSegment ModifiedSegmentAt(TextSegment segment) {
        int index = segment.CounterpartIndex;
        return modifiedSegments[index];
    }

    /// <summary>
    /// Maps Original to Modified, and any other page to Original.
    /// </summary>
    private ReportPage Opposite(ReportPage page) {
        if (page == ReportPage.Original)
            return ReportPage.Modified;
        return ReportPage.Original;
    }

    /// <summary>
    /// Checks whether the unchanged text next to a range lines up on the other side. The node
    /// before Offset and the node after Limit are examined. If such a neighbour is unchanged, its
    /// match on the opposite side is found via MatchPosition. A null node beside that match, after
    /// it for the previous neighbour or before it for the following one, gives false. For example,
    /// with Offset 5 and an unchanged node 4 matched to a node whose Position is 7, a null at
    /// opposite[8] gives false.
    /// </summary>
    private bool NeighboursAligned(TextRange range, ReportPage page) {
        NodeCollection current = page == ReportPage.Original ? originalNodes : modifiedNodes;
        NodeCollection opposite = page == ReportPage.Original ? modifiedNodes : originalNodes;

        int index = range.Offset;
        if (index - 1 >= 0) {
            TextSpan previous = current[index - 1];
            TextRange previousTarget = previous.Target;
            if (previousTarget.Handler == LineHandler.Unchanged) {
                TextSpan counterpart = opposite[previous.MatchPosition];
                int last = opposite.Count - 1;
                int next = counterpart.Position + 1;
                if (next <= last && opposite[next] == null)
                    return false;
            }
        }

        index = range.Limit;
        // The bound check against Count keeps Limit + 1 inside the current collection. The other
        // bounds checks do the same for each index they guard.
        if (index + 1 < current.Count) {
            TextSpan following = current[index + 1];
            TextRange followingTarget = following.Target;
            if (followingTarget.Handler == LineHandler.Unchanged) {
                TextSpan counterpart = opposite[following.MatchPosition];
                int previousIndex = counterpart.Position - 1;
                if (previousIndex >= 0 && opposite[previousIndex] == null)
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the style for one token or block and, for highlighted changes, the anchor number and
    /// the prefix that carries it. Exactly one of range and segment is non-null for the callers
    /// shown. The range path keeps pair numbers in Anchor and the segment path in Shift. If nothing
    /// is highlighted, prefix stays empty and anchor stays -1.
    /// </summary>
    private string GetStyle(ReportPage page, TextDocument source, LineHandler handler, TextRange range, TextSegment segment, out string prefix, out int anchor, bool whitespaceOnly) {
        prefix = string.Empty;
        anchor = -1;
        bool highlighted;
        bool needsPair;
        string style;
        if (page == ReportPage.Original)
            style = GetOriginalStyle(source, handler, out highlighted, out needsPair, whitespaceOnly);
        else
            style = GetModifiedStyle(source, handler, out highlighted, out needsPair, whitespaceOnly);

        // A whitespace-only change whose unchanged neighbours do not line up on the other side
        // gets a fixed plain style. It also gets no anchor, so it is not numbered.
        if (whitespaceOnly && range.Kind == TextDocument.Changed) {
            if (!NeighboursAligned(range, page)) {
                highlighted = false;
                style = ResourceText.bxq(28726);
            }
        }

        if (!highlighted)
            return style;

        // An unpaired change takes one number and adds one page entry to anchorPages. This keeps
        // anchorPages in step with nextAnchor, one entry per number handed out.
        if (!needsPair) {
            anchorPages.Add(page);
            anchor = nextAnchor;
            prefix = string.Format(ResourceText.bxq(28719), nextAnchor++);
            return style;
        }

        // For a paired change, whichever side is rendered first takes both numbers. With nextAnchor
        // at 4, this side gets 4, the counterpart's Anchor gets 5, and the counter moves to 6.
        // When the counterpart is rendered later, its Anchor is no longer -1, so it reuses 5 and
        // adds nothing to anchorPages.
        if (range != null) {
            int rangeAnchor = range.Anchor;
            if (rangeAnchor != -1) {
                anchor = rangeAnchor;
                prefix = string.Format(ResourceText.bxq(28719), rangeAnchor);
                return style;
            }
            ReportPage other = Opposite(page);
            anchorPages.Add(page);
            anchorPages.Add(other);
            anchor = nextAnchor;
            prefix = string.Format(ResourceText.bxq(28719), nextAnchor++);
            GetCounterpart(range, page).Anchor = nextAnchor++;
            return style;
        }

        // Same scheme as the range branch, using the segment's Shift. -1 means no number has been
        // given yet, and a counterpart segment reuses the number stored by its partner.
        int shift = segment.Shift;
        if (shift != -1) {
            anchor = shift;
            prefix = string.Format(ResourceText.bxq(28719), shift);
            return style;
        }
        ReportPage otherPage = Opposite(page);
        anchorPages.Add(page);
        anchorPages.Add(otherPage);
        anchor = nextAnchor;
        prefix = string.Format(ResourceText.bxq(28719), nextAnchor++);
        GetCounterpartSegment(segment, page).Shift = nextAnchor++;
        return style;
    }

    /// <summary>
    /// Maps a change kind and handler to an original-side style. Unknown kinds throw. Changed and
    /// Replaced are highlighted without a pair. Matched, similar and moved kinds are plain when
    /// unchanged and paired when deleted or inserted; any other handler throws. whitespaceOnly
    /// selects the background variant, and a kind outside the switch keeps the resource default.
    /// </summary>
    private string GetOriginalStyle(TextDocument source, LineHandler handler, out bool highlighted, out bool needsPair, bool whitespaceOnly) {
        string style = ResourceText.bxq(4062);
        highlighted = true;
        needsPair = false;
        switch (source) {
        case TextDocument.Unknown:
            throw new ApplicationFailureException(ResourceText.bxq(4077));
        case TextDocument.Changed:
        case TextDocument.Replaced:
            style = whitespaceOnly ? originalLineFill : originalLineStyle;
            break;
        case TextDocument.Matched:
        case TextDocument.Similar:
        case TextDocument.Moved:
        case TextDocument.MovedSimilar:
            if (handler == LineHandler.Unchanged) {
                style = unchangedStyle;
                highlighted = false;
            } else if (handler == LineHandler.Deleted) {
                style = whitespaceOnly ? originalDeletedFill : originalDeletedStyle;
                needsPair = true;
            } else if (handler == LineHandler.Inserted) {
                style = whitespaceOnly ? originalInsertedFill : originalInsertedStyle;
                needsPair = true;
            } else {
                throw new ApplicationFailureException(ResourceText.bxq(4055));
            }
            break;
        }
        return style;
    }

    /// <summary>
    /// Mirrors GetOriginalStyle with the modified side's styles, so both sides classify a change
    /// the same way and disagree only in color and decoration.
    /// </summary>
    private string GetModifiedStyle(TextDocument source, LineHandler handler, out bool highlighted, out bool needsPair, bool whitespaceOnly) {
        string style = ResourceText.bxq(4024);
        highlighted = true;
        needsPair = false;
        switch (source) {
        case TextDocument.Unknown:
            throw new ApplicationFailureException(ResourceText.bxq(3919));
        case TextDocument.Changed:
        case TextDocument.Replaced:
            style = whitespaceOnly ? modifiedLineFill : modifiedLineStyle;
            break;
        case TextDocument.Matched:
        case TextDocument.Similar:
        case TextDocument.Moved:
        case TextDocument.MovedSimilar:
            if (handler == LineHandler.Unchanged) {
                style = unchangedStyle;
                highlighted = false;
            } else if (handler == LineHandler.Deleted) {
                style = whitespaceOnly ? modifiedDeletedFill : modifiedDeletedStyle;
                needsPair = true;
            } else if (handler == LineHandler.Inserted) {
                style = whitespaceOnly ? modifiedInsertedFill : modifiedInsertedStyle;
                needsPair = true;
            } else {
                throw new ApplicationFailureException(ResourceText.bxq(4017));
            }
            break;
        }
        return style;
    }
}
