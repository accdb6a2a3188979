/*
 * Writes the difference list as a series of page files in the output folder, twenty entries per
 * page. WriteReport copies two resource files, builds the title and then a header (aggregate or
 * per-entry form), and streams one formatted line per entry into the current page. When a page is
 * full it is closed with a link forward and the next page opens with a link back. OpenPage and
 * ClosePage depend on the header, title, styleLink and footerLink fields, so WriteReport must set
 * them before the first page is opened.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
 internal sealed class PageReportWriter {
   /// <summary>
   /// Entries written to one page before the next page file is started.
   /// </summary>
   private const int PageSize = 20;
   private bool isAggregate;
   private List<ReportPage> differences;
   private List<int> ids;
   private string outputFolder;
   /// <summary>
   /// Taken once in the constructor, so entries added to the list later are not written.
   /// </summary>
   private int differenceCount;
   private string header;
   private DiffReportBase report;
   private bool ignoreCase;
   private SegmentList left;
   private SegmentList right;
   private string title;
   private int colour;
   /// <summary>
   /// Both links are assigned only after both copies succeed, so they keep their initial value when
   /// a copy throws.
   /// </summary>
   private string styleLink = "";
   private string footerLink = "";
   public PageReportWriter(bool aggregate, List<ReportPage> differences, List<int> ids, string outputFolder, DiffReportBase report, bool ignoreCase, SegmentList left, SegmentList right, int colour) {
     isAggregate = aggregate;
     this.differences = differences;
     differenceCount = differences.Count;
     this.ids = ids;
     this.outputFolder = outputFolder;
     this.report = report;
     this.ignoreCase = ignoreCase;
     this.left = left;
     this.right = right;
     this.colour = colour;
   }
   private void CopyResources() {
     try {
       string sourceFolder = CharClassifier.GetProgramFolder();
       // The true argument overwrites files left in the output folder by an earlier run.
       File.Copy(sourceFolder + ResourceText.bxq(17722), outputFolder + ResourceText.bxq(17681), true);
       File.Copy(sourceFolder + ResourceText.bxq(17716), outputFolder + ResourceText.bxq(17701), true);
       styleLink = string.Format(ResourceText.bxq(17757), ResourceText.bxq(17681));
       footerLink = string.Format(ResourceText.bxq(17613), ResourceText.bxq(17701));
     } catch {
     }
   }
   public void WriteReport() {
     string line = default(string);
     string progress = StringTable.PassThrough(StringTable.Text060);
     report.ReportProgress(progress, 0, 1);
     // Must run before OpenPage, whose back-link line is formatted with styleLink.
     CopyResources();
     // The title is built before the header because both header builders format the title into it.
     title = BuildTitle();
     if (isAggregate) {
       header = BuildAggregateHeader();
     } else {
       header = BuildHeader();
     }
     StreamWriter writer = null;
     try {
       int pageIndex = 0;
       int linesOnPage = 0;
       // The id starts at 1 and rises once per entry, so it is always i + 1, while FormatEntry
       // also receives the zero-based i.
       int id = 1;
       writer = OpenPage(0, null);
       for (int i = 0; i < differenceCount; i++ ) {
         report.ReportProgress(progress, i, differenceCount);
         // A page is opened only when another entry remains, so there is never an empty trailing
         // page. For example, 45 entries give entries 0–19 on page 0, 20–39 on page 1 and 40–44 on
         // page 2. With zero entries, page 0 still holds its header and title.
         if ((linesOnPage == PageSize)) {
           linesOnPage = 0;
           ClosePage(writer, PageLink((pageIndex + 1)));
           writer = null;
           pageIndex = (pageIndex + 1);
           writer = OpenPage(pageIndex, PageLink((pageIndex - 1)));
         }
         ReportPage page = differences[i];
         line = FormatEntry(i, page, id++);
         writer.WriteLine(line);
         linesOnPage = (linesOnPage + 1);
       }
     } finally {
       // Closes the last page with no forward link, including when an exception left the loop
       // early.
       if ((writer != null)) {
         ClosePage(writer, null);
       }
       writer = null;
     }
   }
   /// <summary>
   /// The label prefix depends on the mode (aggregate, default entry, or other) and is followed by
   /// the zero-based index.
   /// </summary>
   private string FormatEntry(int index, ReportPage page, int id) {
     string label = null;
     string description = null;
     if (isAggregate) {
       label = ResourceText.bxq(17592) + index.ToString();
       description = ResourceText.bxq(17538);
     } else if ((page == default(ReportPage))) {
       label = ResourceText.bxq(17574) + index.ToString();
       description = ResourceText.bxq(17485);
     } else {
       label = ResourceText.bxq(17476) + index.ToString();
       description = ResourceText.bxq(17507);
     }
     return string.Format(ResourceText.bxq(17434), label, description, id.ToString());
   }
   private StreamWriter OpenPage(int index, string previousLink) {
     StreamWriter writer = CharClassifier.CreateUtf8Writer(PagePath(index));
     writer.WriteLine(header);
     writer.WriteLine(ResourceText.bxq(17221));
     writer.WriteLine(ResourceText.bxq(17353));
     writer.WriteLine(ResourceText.bxq(17457));
     writer.WriteLine(title);
     writer.WriteLine(ResourceText.bxq(17457));
     writer.WriteLine(ResourceText.bxq(17450));
     // Only pages after the first pass a back link; page 0 is opened with null.
     if ((previousLink != null)) {
       string navigation = string.Format(ResourceText.bxq(17266), previousLink, styleLink);
       writer.WriteLine(navigation);
     }
     return writer;
   }
   private void ClosePage(StreamWriter writer, string nextLink) {
     if ((nextLink != null)) {
       string navigation = string.Format(ResourceText.bxq(17174), nextLink, footerLink);
       writer.WriteLine(navigation);
     }
     writer.WriteLine(ResourceText.bxq(17212));
     writer.WriteLine(ResourceText.bxq(17054));
     writer.WriteLine(ResourceText.bxq(17205));
     // Flushes and closes the writer, so the caller must not use it afterwards; WriteReport clears
     // its reference straight away.
     writer.Flush();
     writer.Close();
   }
   private string ColorToHtml(int value) {
     // FromWin32 reads the value with red in the low byte, so 255 gives the string "#FF0000".
     Color color = ColorTranslator.FromWin32(value);
     return ColorTranslator.ToHtml(color);
   }
   private string BuildAggregateHeader() {
     StringBuilder builder = new StringBuilder();
     string idList = JoinIds();
     string info = string.Format(ResourceText.bxq(24183), idList, differenceCount);
     builder.AppendFormat(ResourceText.bxq(27667), ResourceText.bxq(27564), info, ResourceText.bxq(27481), ColorToHtml(colour));
     builder.Append(string.Format(ResourceText.bxq(16878), title));
     builder.Append(ResourceText.bxq(16806));
     return builder.ToString();
   }
   /// <summary>
   /// Joins the ids with commas, so [3, 7, 9] gives "3,7,9". An empty list makes last -1, the loop
   /// is skipped and the result is empty.
   /// </summary>
   private string JoinIds() {
     StringBuilder builder = new StringBuilder((ids.Count * 5));
     int last = (ids.Count - 1);
     for (int i = 0; i <= last; i++ ) {
       builder.Append(ids[i].ToString());
       if ((i != last)) {
         builder.Append(',');
       }
     }
     return builder.ToString();
   }
   private string BuildHeader() {
     StringBuilder builder = new StringBuilder();
     // The capacity equals the entry count because exactly one character is appended per entry.
     StringBuilder kinds = new StringBuilder(differenceCount);
     for (int i = 0; i < differenceCount; i++ ) {
       ReportPage page = differences[i];
       // One character per entry: 'o' for a default entry and 'm' otherwise, so the string length
       // always equals differenceCount.
       char kind = ((page == default(ReportPage)) ? 'o' : 'm');
       kinds.Append(kind);
     }
     string idList = JoinIds();
     string info = string.Format(ResourceText.bxq(26611), kinds.ToString(), idList, differenceCount);
     builder.AppendFormat(ResourceText.bxq(29393), ResourceText.bxq(29282), info, ResourceText.bxq(29215), ColorToHtml(colour));
     builder.Append(string.Format(ResourceText.bxq(26683), title));
     builder.Append(ResourceText.bxq(27498));
     return builder.ToString();
   }
   private string PageLink(int index) {
     // Page 0 gets a fixed name and later pages a name formatted from the index; PagePath makes
     // the same split for file paths.
     if ((index == 0)) {
       return ResourceText.bxq(29224);
     }
     return string.Format(ResourceText.bxq(29143), index);
   }
   private string PagePath(int index) {
     if ((index == 0)) {
       return outputFolder + ResourceText.bxq(29171);
     }
     return outputFolder + string.Format(ResourceText.bxq(29082), index);
   }
   private string BuildTitle() {
     string result = string.Empty;
     // With no differences, the sides are compared again to choose the title: identical, differing
     // only in case (checked only when ignoreCase is set), or otherwise different. Exactly one
     // difference and several differences each have their own format text.
     if ((differences.Count == 0)) {
       if (ignoreCase) {
         SegmentList.MatchKind kind = left.Compare(right, ignoreCase);
         if ((kind == SegmentList.MatchKind.Identical)) {
           result = StringTable.PassThrough(StringTable.Text082);
         } else if ((kind == SegmentList.MatchKind.CaseOnly)) {
           result = StringTable.PassThrough(StringTable.Text083);
         } else {
           result = StringTable.PassThrough(StringTable.Text084);
         }
       } else {
         SegmentList.MatchKind kind = left.Compare(right, ignoreCase);
         if ((kind == SegmentList.MatchKind.Identical)) {
           result = StringTable.PassThrough(StringTable.Text082);
         } else {
           result = StringTable.PassThrough(StringTable.Text085);
         }
       }
     } else if ((differences.Count == 1)) {
       result = string.Format(StringTable.PassThrough(StringTable.Text087), differences.Count);
     } else {
       result = string.Format(StringTable.PassThrough(StringTable.Text086), differences.Count);
     }
     return result;
   }
 }
