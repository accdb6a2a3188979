using System;

/// <summary>
/// A sealed holder of constants and static tables; with the private constructor at the end it
/// cannot be instantiated or derived from, so every member is reached through the type name.
/// </summary>
internal sealed class HtmlTemplates {
    /// <summary>
    /// 51200 bytes is 50 × KilobyteSize, so a size compared against this threshold is 50 KB.
    /// </summary>
    public const int LargeFileThreshold = 51200;
    /// <summary>
    /// 5000 is exactly two ChunkSize blocks of 2500.
    /// </summary>
    public const int MediumSizeLimit = 5000;
    /// <summary>
    /// The divisor for turning byte counts into kilobytes; for example, 51200 / 1024 = 50 and
    /// 512000 / 1024 = 500.
    /// </summary>
    public const int KilobyteSize = 1024;
    /// <summary>
    /// 20000 characters is eight ChunkSize blocks: 8 × 2500.
    /// </summary>
    public const int CharacterLimit = 20000;
    /// <summary>
    /// The block length that MediumSizeLimit and CharacterLimit are whole multiples of.
    /// </summary>
    public const int ChunkSize = 2500;
    public const int MinimumWordLength = 10;
    /// <summary>
    /// Same value as ReadBufferSize, and half of WriteBufferSize and CopyBufferSize.
    /// </summary>
    public const int HeaderBufferSize = 512;
    public const int DefaultColumnWidth = 52;
    public const int ReadBufferSize = 512;
    /// <summary>
    /// Twice ReadBufferSize and equal to KilobyteSize.
    /// </summary>
    public const int WriteBufferSize = 1024;
    public const int MaxDifferenceCount = 100;
    public const int MaxGroupCount = 100;
    public const int ContextLineCount = 5;
    public const int TitleIndent = 14;
    public const int TitleMaxLength = 30;
    /// <summary>
    /// Equal to WriteBufferSize and KilobyteSize, so a copy loop using it moves at most one
    /// kilobyte per pass.
    /// </summary>
    public const int CopyBufferSize = 1024;
    /// <summary>
    /// 512000 bytes is 500 × KilobyteSize (500 KB), which is ten times LargeFileThreshold.
    /// </summary>
    public const int MaxFileBytes = 512000;
    /// <summary>
    /// BackslashChar and BackslashText are the same single backslash, as a char and as a string, so
    /// both char-based and string-based Replace and IndexOf calls can use it.
    /// </summary>
    public const char BackslashChar = '\\';
    public const string BackslashText = "\\";
    /// <summary>
    /// Two backslash characters. This is the form one backslash must take inside a double-quoted
    /// JavaScript literal such as the one in ScriptWriteTemplate; otherwise the browser reads it as
    /// the start of an escape sequence.
    /// </summary>
    public const string EscapedBackslashText = "\\\\";
    /// <summary>
    /// 35 is the character code of '#', the same character the scripts put between a page name and
    /// a span id to build an anchor location.
    /// </summary>
    public const int HashSymbolCode = 35;
    /// <summary>
    /// 12 is the character code of the form feed control character.
    /// </summary>
    public const int FormFeedCode = 12;
    public const int TextPaddingWidth = 20;
    public const int SpacingPadding = 18;
    /// <summary>
    /// LineFeedChar and CarriageReturnChar are LF and CR; the header and frameset templates end
    /// their lines with the CR LF pair.
    /// </summary>
    public const char LineFeedChar = '\n';
    public const char CarriageReturnChar = '\r';
    /// <summary>
    /// These hold the same values as LineFeedChar and CarriageReturnChar, so a test against either
    /// pair matches exactly the same characters.
    /// </summary>
    public const char SecondLineFeedChar = '\n';
    public const char SecondCarriageReturnChar = '\r';
    /// <summary>
    /// U+0085, U+2028 and U+2029 are the Unicode next-line, line-separator and paragraph-separator
    /// characters, which Unicode treats as line breaks in addition to CR and LF.
    /// </summary>
    public const char NextLineChar = '\u0085';
    public const char LineSeparatorChar = '\u2028';
    public const char ParagraphSeparatorChar = '\u2029';
    /// <summary>
    /// The three characters that carry markup meaning in HTML text. Each one pairs with the entity
    /// three lines below it.
    /// </summary>
    public const char LessThanChar = '<';
    public const char GreaterThanChar = '>';
    public const char AmpersandChar = '&';
    /// <summary>
    /// When text is escaped with these entities, replacing &amp; with &amp;amp; before &lt; and
    /// &gt; keeps the &amp; inside &amp;lt; and &amp;gt; from being escaped a second time, which
    /// would turn &amp;lt; into &amp;amp;lt;.
    /// </summary>
    public const string EncodedLessThan = "&lt;";
    public const string EncodedGreaterThan = "&gt;";
    public const string EncodedAmpersand = "&amp;";
    /// <summary>
    /// Browsers collapse runs of ordinary spaces, so a non-breaking space entity is how a single
    /// visible space is kept in rendered text.
    /// </summary>
    public const string NonBreakingSpace = "&nbsp;";
    /// <summary>
    /// Four NonBreakingSpace entities in a row, so one indent level always renders as four visible
    /// spaces.
    /// </summary>
    public const string IndentSpaces = "&nbsp;&nbsp;&nbsp;&nbsp;";

    //<summary>
    // The filter to be used for default document formats. 
    //</summary>
    public const string AllFilesFilter = "All Files (*.*)|*.*"
        + "|Plain Text (*.txt)|*.txt"
        + "|Rich Text Format (*.rtf)|*.rtf"
        + "|XML Files|*.xml"
        + "|All Word Documents|*.docx;*.docm;*.dotx;*.dotm;*.doc;*.dot;*.wps"
        + "|Comma Separated Values Files|*.csv"
        + "|Log Files|*.log";

    //<summary>
    // The filter to be used for Web documents. 
    //</summary>
    public const string WebFilesFilter = "Web Files"
        + "|*.htm;*.html;*.xhtml;*.css;*.js;*.jsp;*.php;*.pl;*.asp";

    //<summary>
    // The filter to be used for source code documents. 
    //</summary>
    public const string SourceCodeFilter = "Source Code Files"
        + "|*.cs;*.vb;*.c;*.cpp;*.h;*.sql;*.php;*.pl;*.java;*.js";
    /// <summary>
    /// Joins filter strings in the description|pattern form that file dialogs expect. For example,
    /// AllFilesFilter + FilterSeparator + WebFilesFilter appends a "Web Files" entry to the list;
    /// inside one entry, patterns are separated by ';' rather than by this character.
    /// </summary>
    public const string FilterSeparator = "|";
    /// <summary>
    /// Includes the leading dot, so it compares directly with extensions that keep the period, such
    /// as the result of Path.GetExtension.
    /// </summary>
    public const string RtfExtension = ".rtf";
    /// <summary>
    /// The generated files all start with the same prefix as TempFilePrefix, which makes it
    /// possible to recognise them by name.
    /// </summary>
    public const string ConvertedTextFileName = "TEMPORARY" + "convertedtext.txt";
    /// <summary>
    /// The script templates spell out "TEMPORARYoriginal.html", "TEMPORARYmodified.html",
    /// "TEMPORARYcomposite.html" and the TEMPORARY arrow image names literally, so changing this
    /// prefix or the names built from it does not change those scripts, and highlighting and
    /// navigation would then point at missing pages.
    /// </summary>
    public const string TempFilePrefix = "TEMPORARY";
    public const string IndexFileName = "TEMPORARY" + "index.html";
    public const string NavigationFileName = "TEMPORARY" + "navigation.html";
    /// <summary>
    /// Used with string.Format to number navigation pages: a value of 2 gives
    /// "TEMPORARYnavigation2.html".
    /// </summary>
    public const string NavigationFileNamePattern = "TEMPORARY" + "navigation{0}.html";
    /// <summary>
    /// The page loaded into the frame named CompositeFrameName; CompositeScriptTemplate navigates
    /// to it as "TEMPORARYcomposite.html#i" plus the span number.
    /// </summary>
    public const string CompositeFileName = "TEMPORARY" + "composite.html";
    /// <summary>
    /// OriginalFileName and ModifiedFileName are the pages that ComparisonScriptTemplate loads into
    /// the original and modified frames, followed by '#' and the span id.
    /// </summary>
    public const string OriginalFileName = "TEMPORARY" + "original.html";
    public const string ModifiedFileName = "TEMPORARY" + "modified.html";
    public const string DuplicatesFileName = "TEMPORARY" + "duplicates.html";
    /// <summary>
    /// These names fill the name placeholders of the framesets ({3} and {5}). The scripts address
    /// the frames as window.parent.composite, window.parent.original and window.parent.modified, so
    /// the values must stay exactly these words for the scripts to find their frames.
    /// </summary>
    public const string CompositeFrameName = "composite";
    public const string OriginalFrameName = "original";
    public const string ModifiedFrameName = "modified";
    /// <summary>
    /// The plain image names, used when the files are referred to without the TEMPORARY prefix.
    /// </summary>
    public const string LeftArrowImageName = "leftarrow.gif";
    public const string RightArrowImageName = "rightarrow.gif";
    /// <summary>
    /// NavigationLinksScriptTemplate refers to these prefixed names, so the arrow images must be
    /// written out under these names next to the navigation page.
    /// </summary>
    public const string TempLeftArrowFileName = "TEMPORARY" + "leftarrow.gif";
    public const string TempRightArrowFileName = "TEMPORARY" + "rightarrow.gif";

    //<summary>
    // The HTML page header (with format placeholders -- {}), without a background colour.
    //</summary>
    public const string PageHeaderTemplate = "<html>\r\n"
    + "<head>\r\n"
    + "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n"
    + "<title>{0}</title>\r\n"
    + "</head>\r\n"
    + "<body style=\"font-family: {1}\">";

    //<summary>
    // The HTML page header (with format placeholders -- {}), with a background colour.
    //</summary>
    public const string PageHeaderWithBackgroundTemplate = "<html>\r\n"
    + "<head>\r\n"
    + "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n"
    + "<title>{0}</title>\r\n"
    + "</head>\r\n"
    + "<body style=\"font-family: {1}; background-color: {2}\">";


    /// <summary>
    /// Closes the body and html elements that every page header template leaves open. The text in
    /// front of the closing tags is an HTML comment, so it does not show on the page.
    /// </summary>
    public const string PageFooterHtml = "<!-- Copyright Sample Vendor LLC 2008 - 2019. Written by Alex Example. --> </body></html>";



    //<summary>
    // The HTML page header (with format placeholders -- {}), with extra head content and a background colour.
    //</summary>
    public const string PageHeaderWithStyleTemplate = "<html>\r\n"
    + "<head>\r\n"
    + "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n"
    + "<title>{0}</title>\r\n"
    + "{1}\r\n"
    + "</head>\r\n"
    + "<body style=\"font-family: {2}; background-color: {3}\">";

    //<summary>
    // The frameset (with format placeholders -- {}) with a navigation row above a single named frame.
    //</summary>
    public const string TwoPaneFramesetTemplate = 
    "<html>\r\n"
    + "<head>\r\n"
    + "\t<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n"
    + "\t<title>{0}</title>\r\n"
    + "</head>\r\n"
    + "\r\n"
    + "<frameset rows=\"15%, *\"  frameborder=1>\r\n"
    + "\t\r\n"
    + "\t<frame src=\"{1}\">\r\n"
    + "\t<frame src=\"{2}\" name=\"{3}\">\r\n"
    + "\r\n"
    + "</frameset>\r\n"
    + "\r\n"
    + "</html>";

    //<summary>
    // The frameset (with format placeholders -- {}) with a navigation row above two side-by-side named frames.
    //</summary>
    public const string ThreePaneFramesetTemplate = 
    "<html>\r\n"
    + "<head>\r\n"
    + "\t<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n"
    + "\t<title>{0}</title>\r\n"
    + "</head>\r\n"
    + "\r\n"
    + "<frameset rows=\"15%, *\"  frameborder=1>\r\n"
    + "\t\r\n"
    + "\t<frame src=\"{1}\">\r\n"
    + "\r\n"
    + "\t<frameset cols=\"*, *\"  frameborder=1>\r\n"
    + "\t<frame src=\"{2}\" name=\"{3}\">\r\n"
    + "\t<frame src=\"{4}\" name=\"{5}\">\r\n"
    + "\t</frameset>\r\n"
    + "\r\n"
    + "</frameset>\r\n"
    + "\r\n"
    + "</html>";

    //<summary>
    // The frameset (with format placeholders -- {}) with a navigation row above two stacked named frames.
    //</summary>
    public const string NestedRowsFramesetTemplate = 
    "<html>\r\n"
    + "<head>\r\n"
    + "\t<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n"
    + "\t<title>{0}</title>\r\n"
    + "</head>\r\n"
    + "\r\n"
    + "<frameset rows=\"15%, *\"  frameborder=1>\r\n"
    + "\t\r\n"
    + "\t<frame src=\"{1}\">\r\n"
    + "\r\n"
    + "\t<frameset rows=\"*, *\"  frameborder=1>\r\n"
    + "\t<frame src=\"{2}\" name=\"{3}\">\r\n"
    + "\t<frame src=\"{4}\" name=\"{5}\">\r\n"
    + "\t</frameset>\r\n"
    + "\r\n"
    + "</frameset>\r\n"
    + "\r\n"
    + "</html>";

    //<summary>
    // The javascript wrapper (with format placeholders -- {}) that steps through differences
    // shown in the original and modified frames.
    //</summary>
    public const string ComparisonScriptTemplate = 
    "\r\n" + "<script language=\"JavaScript\">\r\n\r\n"
    + "var strTags = new String(\"{0}\");\r\n" //o o m o m m  
    + "var strGroupSpanIDs = new String(\"{1}\");\r\n"
    + "var numberOfDifferences = {2};\r\n"
    + "var tagPointer = -1;\r\n"
    + "var arrayGroupSpanIDs = null;\r\n\r\n"
    + "function SwitchHighlightOnAndShow(intSpanID)\r\n"
    + "{{\r\n"
    + "\tvar originalOrModified = strTags.charAt(intSpanID);\r\n"
    + "\tvar strID = \"i\" + intSpanID;\r\n\r\n"
    + "\tif (originalOrModified == \"o\")\r\n"
    + "\t{{\r\n"
    + "\t\tvar loco = \"TEMPORARYoriginal.html\" + \"#\" + strID;\r\n"
    + "\t\twindow.parent.original.location.replace(loco);\r\n\r\n"
    + "\t\twindow.parent.original.document.getElementById(strID).style.fontStyle = \"italic\";\r\n"
    + "\t\twindow.parent.original.document.getElementById(strID).style.fontWeight = \"bold\";\r\n"
    + "\t}}\r\n"
    + "\telse\r\n"
    + "\t{{\r\n"
    + "\t\tvar locm = \"TEMPORARYmodified.html\" + \"#\" + strID;\r\n"
    + "\t\twindow.parent.modified.location.replace(locm);\r\n\r\n"
    + "\t\twindow.parent.modified.document.getElementById(strID).style.fontStyle = \"italic\";\r\n"
    + "\t\twindow.parent.modified.document.getElementById(strID).style.fontWeight = \"bold\";\r\n"
    + "\t}}\r\n\r\n"
    + "}}\r\n\r\n"
    + "function SwitchHighlightOff(intSpanID)\r\n"
    + "{{\r\n"
    + "\t\tvar strID = \"i\" + intSpanID;\r\n"
    + "\t\tvar wasOrigOrMod = strTags.charAt(intSpanID);\r\n\r\n"
    + "\t\tif (wasOrigOrMod == \"o\")\r\n"
    + "\t\t{{\r\n"
    + "\t\t\twindow.parent.original.document.getElementById(strID).style.fontStyle = \"normal\";\r\n"
    + "\t\t\twindow.parent.original.document.getElementById(strID).style.fontWeight = \"normal\";\r\n"
    + "\t\t}}\r\n"
    + "\t\telse\r\n"
    + "\t\t{{\r\n"
    + "\t\t\twindow.parent.modified.document.getElementById(strID).style.fontStyle = \"normal\";\r\n"
    + "\t\t\twindow.parent.modified.document.getElementById(strID).style.fontWeight = \"normal\";\r\n"
    + "\t\t}}\r\n"
    + "}}\r\n\r\n"
    + "function goToNext()\r\n"
    + "{{\r\n"
    + "\tif (numberOfDifferences == 0)\r\n"
    + "\t{{\r\n"
    + "\t\talert (\"No differences.\");\r\n"
    + "\t\treturn;\r\n"
    + "\t}}\r\n"
    + "\t\r\n"
    + "\tif ((tagPointer + 1) == numberOfDifferences)\r\n"
    + "\t{{\r\n"
    + "\t\talert(\"No more differences.\");\r\n"
    + "\t\treturn;\r\n"
    + "\t}}\r\n\r\n"
    + "\tif (tagPointer != -1)\r\n"
    + "\t{{\r\n"
    + "\t\tSwitchHighlightOff(tagPointer);\r\n"
    + "\t}}\r\n\r\n"
    + "\ttagPointer++;\r\n"
    + "\tSwitchHighlightOnAndShow(tagPointer);\r\n"
    + "}}\r\n\r\n"
    + "function goToNextGroup()\r\n"
    + "{{\r\n"
    + "\tif (numberOfDifferences == 0)\r\n"
    + "\t{{\r\n"
    + "\t\talert (\"No differences.\");\r\n"
    + "\t\treturn;\r\n"
    + "\t}}\r\n"
    + "\t\r\n"
    + "\tvar spanIDForNextGroup = GetSpanIDOfNextGroup(tagPointer);\r\n\r\n"
    + "\tif (spanIDForNextGroup == -1)\r\n"
    + "\t{{\r\n"
    + "\t\talert(\"No more groups.\");\r\n"
    + "\t\treturn;\r\n"
    + "\t}}\r\n\r\n"
    + "\tif (tagPointer != -1)\r\n"
    + "\t{{\r\n"
    + "\t\tSwitchHighlightOff(tagPointer);\r\n"
    + "\t}}\r\n\r\n"
    + "\tSwitchHighlightOnAndShow(spanIDForNextGroup);\r\n\r\n"
    + "\ttagPointer = spanIDForNextGroup;\r\n\r\n"
    + "}}\r\n\r\n"
    + "function goToPreviousGroup()\r\n"
    + "{{\r\n"
    + "\tif (numberOfDifferences == 0)\r\n"
    + "\t{{\r\n"
    + "\t\talert(\"No differences.\");\r\n"
    + "\t\treturn;\r\n"
    + "\t}}\r\n\r\n"
    + "\tvar spanIDForPreviousGroup = GetSpanIDOfPreviousGroup(tagPointer);\r\n\r\n"
    + "\tif (spanIDForPreviousGroup == -1)\r\n"
    + "\t{{\r\n"
    + "\t\talert(\"No previous groups.\");\r\n"
    + "\t\treturn;\r\n"
    + "\t}}\r\n\r\n"
    + "\tif (tagPointer != -1)\r\n"
    + "\t{{\r\n"
    + "\t\tSwitchHighlightOff(tagPointer);\r\n"
    + "\t}}\r\n\r\n"
    + "\tSwitchHighlightOnAndShow(spanIDForPreviousGroup);\r\n\r\n"
    + "\ttagPointer = spanIDForPreviousGroup;\r\n"
    + "}}\r\n\r\n"
    + "function goToPrevious()\r\n"
    + "{{\r\n"
    + "\tif (numberOfDifferences == 0)\r\n"
    + "\t{{\r\n"
    + "\t\talert(\"No differences.\");\r\n"
    + "\t\treturn;\r\n"
    + "\t}}\r\n\r\n"
    + "\tif ((tagPointer - 1) < 0)\r\n"
    + "\t{{\r\n"
    + "\t\talert(\"No previous differences.\");\r\n"
    + "\t\treturn;\r\n"
    + "\t}}\r\n\r\n"
    + "\tif (tagPointer != -1)\r\n"
    + "\t{{\r\n"
    + "\t\tSwitchHighlightOff(tagPointer);\r\n"
    + "\t}}\r\n\r\n"
    + "\ttagPointer--;\r\n"
    + "\tSwitchHighlightOnAndShow(tagPointer);\r\n"
    + "}}\r\n\r\n"
    + "function GetSpanIDOfNextGroup(x)\r\n"
    + "{{\r\n"
    + "\tif (arrayGroupSpanIDs == null)\r\n"
    + "\t{{\r\n"
    + "\t\tif (strGroupSpanIDs.length != 0)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tarrayGroupSpanIDs = strGroupSpanIDs.split(',');\r\n"
    + "\t\t}}\r\n"
    + "\t}}\r\n\r\n"
    + "\tif (arrayGroupSpanIDs != null)\r\n"
    + "\t{{\r\n"
    + "\t\treturn SearchSmallestIntGreaterThan(x, arrayGroupSpanIDs);\r\n"
    + "\t}}\r\n"
    + "\telse\r\n"
    + "\t{{\r\n"
    + "\t\treturn -1;\r\n"
    + "\t}}\r\n"
    + "}}\r\n\r\n"
    + "function GetSpanIDOfPreviousGroup(x)\r\n"
    + "{{\r\n"
    + "\tif (arrayGroupSpanIDs == null)\r\n"
    + "\t{{\r\n"
    + "\t\tif (strGroupSpanIDs.length != 0)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tarrayGroupSpanIDs = strGroupSpanIDs.split(',');\r\n"
    + "\t\t}}\r\n"
    + "\t}}\r\n\r\n"
    + "\tif (arrayGroupSpanIDs != null)\r\n"
    + "\t{{\r\n"
    + "\t\treturn SearchLargestIntSmallerThan(x, arrayGroupSpanIDs);\r\n"
    + "\t}}\r\n"
    + "\telse\r\n"
    + "\t{{\r\n"
    + "\t\treturn -1;\r\n"
    + "\t}}\r\n"
    + "}}\r\n\r\n"
    + "function SearchSmallestIntGreaterThan(x, theArray)\r\n"
    + "{{\r\n"
    + "\tvar high = theArray.length - 1;\r\n"
    + "\tvar low = 0;\r\n"
    + "\tvar mid = 0;\r\n\r\n"
    + "\twhile (low <= high)\r\n"
    + "\t{{\r\n"
    + "\t\tmid = Math.floor ((low + high) / 2);\r\n"
    + "\t\tvar lowerPair = parseInt(theArray[mid]);\r\n\r\n"
    + "\t\tif ( (mid + 1) > (theArray.length - 1) )\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tif (lowerPair > x)\r\n"
    + "\t\t\t{{\r\n"
    + "\t\t\t\treturn lowerPair;\r\n"
    + "\t\t\t}}\r\n"
    + "\t\t\telse\r\n"
    + "\t\t\t{{\r\n"
    + "\t\t\t\treturn -1;\r\n"
    + "\t\t\t}}\r\n"
    + "\t\t}}\r\n\r\n"
    + "\t\t\r\n"
    + "\t\tvar upperPair = parseInt(theArray[mid + 1]);\r\n\r\n"
    + "\t\tif (upperPair <= x)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tlow = mid + 1;\r\n"
    + "\t\t}}\t\t\r\n"
    + "\t\telse if (lowerPair > x)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\thigh = mid - 1;\r\n"
    + "\t\t\tif (mid == 0)\r\n"
    + "\t\t\t{{\r\n"
    + "\t\t\t\treturn lowerPair;\t\r\n"
    + "\t\t\t}}\r\n\r\n"
    + "\t\t}}\r\n"
    + "\t\telse if ((lowerPair <= x) && (upperPair > x))\r\n"
    + "\t\t{{\r\n"
    + "\t\t\treturn upperPair;\r\n"
    + "\t\t}}\r\n"
    + "\t\telse\r\n"
    + "\t\t{{\r\n"
    + "\t\t\talert(\"Failure in binary search logic.\");\r\n"
    + "\t\t\treturn -1;\r\n"
    + "\t\t}}\r\n"
    + "\t\t\r\n"
    + "\t}}\r\n\r\n"
    + "\treturn -1;\r\n"
    + "}}\r\n\r\n"
    + "function SearchLargestIntSmallerThan(x, theArray)\r\n"
    + "{{\r\n\r\n"
    + "\tvar high = theArray.length - 1;\r\n"
    + "\tvar low = 0;\r\n"
    + "\tvar mid = 0;\r\n\r\n"
    + "\twhile (low <= high)\r\n"
    + "\t{{\r\n"
    + "\t\tmid = Math.floor ((low + high) / 2);\r\n"
    + "\t\tvar lowerPair = parseInt(theArray[mid]);\r\n\r\n"
    + "\t\t// Either array only has 1 element or at end.\r\n"
    + "\t\tif ( (mid + 1) > (theArray.length - 1) )\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tif (lowerPair < x)\r\n"
    + "\t\t\t{{\r\n"
    + "\t\t\t\treturn lowerPair;\r\n"
    + "\t\t\t}}\r\n"
    + "\t\t\telse\r\n"
    + "\t\t\t{{\r\n"
    + "\t\t\t\treturn -1;\r\n"
    + "\t\t\t}}\r\n"
    + "\t\t}}\r\n\r\n"
    + "\t\t\r\n"
    + "\t\tvar upperPair = parseInt(theArray[mid + 1]);\r\n\r\n"
    + "\t\tif (upperPair < x)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tlow = mid + 1;\r\n\r\n"
    + "\t\t}}\t\t\r\n"
    + "\t\telse if (lowerPair >= x)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\thigh = mid - 1;\t\r\n\r\n"
    + "\t\t}}\r\n"
    + "\t\telse if ((lowerPair < x) && (upperPair >= x))\r\n"
    + "\t\t{{\r\n"
    + "\t\t\treturn lowerPair;\r\n"
    + "\t\t}}\r\n"
    + "\t\telse\r\n"
    + "\t\t{{\r\n"
    + "\t\t\talert(\"Failure in binary search logic.\");\r\n"
    + "\t\t\treturn -1;\r\n"
    + "\t\t}}\r\n"
    + "\t\t\t\r\n"
    + "\t}}\r\n\r\n"
    + "\treturn -1;\r\n"
    + "}}\r\n\r\n\r\n</script>\r\n";


    //<summary>
    // The javascript wrapper (with format placeholders -- {}) that steps through differences
    // shown in the composite frame.
    //</summary>
    public const string CompositeScriptTemplate = 
    "\r\n" + "<script language=\"JavaScript\">\r\n\r\n"
    + "var strGroupSpanIDs = new String(\"{0}\");\r\n"
    + "var numberOfDifferences = {1};\r\n"
    + "var tagPointer = -1;\r\n"
    + "var arrayGroupSpanIDs = null;\r\n\r\n"
    + "function SwitchHighlightOnAndShow(intSpanID)\r\n"
    + "{{\r\n"
    + "\tvar strID = \"i\" + intSpanID;\r\n"
    + "\tvar loc = \"TEMPORARYcomposite.html\" + \"#\" + strID;\r\n\t\r\n"
    + "\twindow.parent.composite.location.replace(loc);\r\n"
    + "\twindow.parent.composite.document.getElementById(strID).style.fontStyle = \"italic\";\r\n"
    + "\twindow.parent.composite.document.getElementById(strID).style.fontWeight = \"bold\";\r\n"
    + "}}\r\n\r\n"
    + "function SwitchHighlightOff(intSpanID)\r\n"
    + "{{\r\n"
    + "\tvar strID = \"i\" + intSpanID;\r\n"
    + "\twindow.parent.composite.document.getElementById(strID).style.fontStyle = \"normal\";\r\n"
    + "\twindow.parent.composite.document.getElementById(strID).style.fontWeight = \"normal\";\r\n"
    + "}}\r\n\r\n"
    + "function goToNextGroup()\r\n"
    + "{{\r\n"
    + "\tif (numberOfDifferences == 0)\r\n"
    + "\t{{\r\n"
    + "\t\talert (\"No differences.\");\r\n"
    + "\t\treturn;\r\n"
    + "\t}}\r\n"
    + "\t\r\n"
    + "\tvar spanIDForNextGroup = GetSpanIDOfNextGroup(tagPointer);\r\n\r\n"
    + "\tif (spanIDForNextGroup == -1)\r\n"
    + "\t{{\r\n"
    + "\t\talert(\"No more groups.\");\r\n"
    + "\t\treturn;\r\n"
    + "\t}}\r\n\r\n"
    + "\tif (tagPointer != -1)\r\n"
    + "\t{{\r\n"
    + "\t\tSwitchHighlightOff(tagPointer);\r\n"
    + "\t}}\r\n\r\n"
    + "\tSwitchHighlightOnAndShow(spanIDForNextGroup);\r\n\r\n"
    + "\ttagPointer = spanIDForNextGroup;\r\n"
    + "}}\r\n\r\n"
    + "function goToPreviousGroup()\r\n"
    + "{{\r\n"
    + "\tif (numberOfDifferences == 0)\r\n"
    + "\t{{\r\n"
    + "\t\talert(\"No differences.\");\r\n"
    + "\t\treturn;\r\n"
    + "\t}}\r\n\r\n"
    + "\tvar spanIDForPreviousGroup = GetSpanIDOfPreviousGroup(tagPointer);\r\n\r\n"
    + "\tif (spanIDForPreviousGroup == -1)\r\n"
    + "\t{{\r\n"
    + "\t\talert(\"No previous groups.\");\r\n"
    + "\t\treturn;\r\n"
    + "\t}}\r\n\r\n"
    + "\tif (tagPointer != -1)\r\n"
    + "\t{{\r\n"
    + "\t\tSwitchHighlightOff(tagPointer);\r\n"
    + "\t}}\r\n\r\n"
    + "\tSwitchHighlightOnAndShow(spanIDForPreviousGroup);\r\n\r\n"
    + "\ttagPointer = spanIDForPreviousGroup;\r\n"
    + "}}\r\n\r\n"
    + "function goToNext()\r\n"
    + "{{\r\n"
    + "\tif (numberOfDifferences == 0)\r\n"
    + "\t{{\r\n"
    + "\t\talert (\"No differences.\");\r\n"
    + "\t\treturn;\r\n"
    + "\t}}\r\n"
    + "\t\r\n"
    + "\tif ((tagPointer + 1) == numberOfDifferences)\r\n"
    + "\t{{\r\n"
    + "\t\talert(\"No more differences.\");\r\n"
    + "\t\treturn;\r\n"
    + "\t}}\r\n\r\n"
    + "\tif (tagPointer != -1)\r\n"
    + "\t{{\r\n"
    + "\t\tSwitchHighlightOff(tagPointer);\r\n"
    + "\t}}\r\n\r\n"
    + "\ttagPointer++;\r\n"
    + "\tSwitchHighlightOnAndShow(tagPointer);\r\n"
    + "}}\r\n\r\n"
    + "function goToPrevious()\r\n"
    + "{{\r\n"
    + "\tif (numberOfDifferences == 0)\r\n"
    + "\t{{\r\n"
    + "\t\talert (\"No differences.\");\r\n"
    + "\t\treturn;\r\n"
    + "\t}}\t\r\n\r\n"
    + "\tif ((tagPointer - 1) < 0)\r\n"
    + "\t{{\r\n"
    + "\t\talert(\"No previous differences.\");\r\n"
    + "\t\treturn;\r\n"
    + "\t}}\r\n\r\n"
    + "\tif (tagPointer != -1)\r\n"
    + "\t{{\r\n"
    + "\t\tSwitchHighlightOff(tagPointer);\r\n"
    + "\t}}\r\n\r\n"
    + "\ttagPointer--;\r\n"
    + "\tSwitchHighlightOnAndShow(tagPointer);\r\n"
    + "\t\t\t\r\n"
    + "}}\r\n\r\n"
    + "function GetSpanIDOfNextGroup(x)\r\n"
    + "{{\r\n"
    + "\tif (arrayGroupSpanIDs == null)\r\n"
    + "\t{{\r\n"
    + "\t\tif (strGroupSpanIDs.length != 0)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tarrayGroupSpanIDs = strGroupSpanIDs.split(',');\r\n"
    + "\t\t}}\r\n"
    + "\t}}\r\n\r\n"
    + "\tif (arrayGroupSpanIDs != null)\r\n"
    + "\t{{\r\n"
    + "\t\treturn SearchSmallestIntGreaterThan(x, arrayGroupSpanIDs);\r\n"
    + "\t}}\r\n"
    + "\telse\r\n"
    + "\t{{\r\n"
    + "\t\treturn -1;\r\n"
    + "\t}}\r\n"
    + "}}\r\n\r\n"
    + "function GetSpanIDOfPreviousGroup(x)\r\n"
    + "{{\r\n"
    + "\tif (arrayGroupSpanIDs == null)\r\n"
    + "\t{{\r\n"
    + "\t\tif (strGroupSpanIDs.length != 0)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tarrayGroupSpanIDs = strGroupSpanIDs.split(',');\r\n"
    + "\t\t}}\r\n"
    + "\t}}\r\n\r\n"
    + "\tif (arrayGroupSpanIDs != null)\r\n"
    + "\t{{\r\n"
    + "\t\treturn SearchLargestIntSmallerThan(x, arrayGroupSpanIDs);\r\n"
    + "\t}}\r\n"
    + "\telse\r\n"
    + "\t{{\r\n"
    + "\t\treturn -1;\r\n"
    + "\t}}\r\n"
    + "}}\r\n\r\n"
    + "function SearchSmallestIntGreaterThan(x, theArray)\r\n"
    + "{{\r\n"
    + "\tvar high = theArray.length - 1;\r\n"
    + "\tvar low = 0;\r\n"
    + "\tvar mid = 0;\r\n\r\n"
    + "\twhile (low <= high)\r\n"
    + "\t{{\r\n"
    + "\t\tmid = Math.floor ((low + high) / 2);\r\n"
    + "\t\tvar lowerPair = parseInt(theArray[mid]);\r\n\r\n"
    + "\t\tif ( (mid + 1) > (theArray.length - 1) )\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tif (lowerPair > x)\r\n"
    + "\t\t\t{{\r\n"
    + "\t\t\t\treturn lowerPair;\r\n"
    + "\t\t\t}}\r\n"
    + "\t\t\telse\r\n"
    + "\t\t\t{{\r\n"
    + "\t\t\t\treturn -1;\r\n"
    + "\t\t\t}}\r\n"
    + "\t\t}}\r\n\r\n"
    + "\t\t\r\n"
    + "\t\tvar upperPair = parseInt(theArray[mid + 1]);\r\n\r\n"
    + "\t\tif (upperPair <= x)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tlow = mid + 1;\r\n"
    + "\t\t}}\t\t\r\n"
    + "\t\telse if (lowerPair > x)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\thigh = mid - 1;\r\n"
    + "\t\t\tif (mid == 0)\r\n"
    + "\t\t\t{{\r\n"
    + "\t\t\t\treturn lowerPair;\t\r\n"
    + "\t\t\t}}\r\n\r\n"
    + "\t\t}}\r\n"
    + "\t\telse if ((lowerPair <= x) && (upperPair > x))\r\n"
    + "\t\t{{\r\n"
    + "\t\t\treturn upperPair;\r\n"
    + "\t\t}}\r\n"
    + "\t\telse\r\n"
    + "\t\t{{\r\n"
    + "\t\t\talert(\"Failure in binary search logic.\");\r\n"
    + "\t\t\treturn -1;\r\n"
    + "\t\t}}\r\n"
    + "\t\t\r\n"
    + "\t}}\r\n\r\n"
    + "\treturn -1;\r\n"
    + "}}\r\n\r\n"
    + "function SearchLargestIntSmallerThan(x, theArray)\r\n"
    + "{{\r\n\r\n"
    + "\tvar high = theArray.length - 1;\r\n"
    + "\tvar low = 0;\r\n"
    + "\tvar mid = 0;\r\n\r\n"
    + "\twhile (low <= high)\r\n"
    + "\t{{\r\n"
    + "\t\tmid = Math.floor ((low + high) / 2);\r\n"
    + "\t\tvar lowerPair = parseInt(theArray[mid]);\r\n\r\n"
    + "\t\t// Either array only has 1 element or at end.\r\n"
    + "\t\tif ( (mid + 1) > (theArray.length - 1) )\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tif (lowerPair < x)\r\n"
    + "\t\t\t{{\r\n"
    + "\t\t\t\treturn lowerPair;\r\n"
    + "\t\t\t}}\r\n"
    + "\t\t\telse\r\n"
    + "\t\t\t{{\r\n"
    + "\t\t\t\treturn -1;\r\n"
    + "\t\t\t}}\r\n"
    + "\t\t}}\r\n\r\n"
    + "\t\t\r\n"
    + "\t\tvar upperPair = parseInt(theArray[mid + 1]);\r\n\r\n"
    + "\t\tif (upperPair < x)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tlow = mid + 1;\r\n\r\n"
    + "\t\t}}\t\t\r\n"
    + "\t\telse if (lowerPair >= x)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\thigh = mid - 1;\t\r\n\r\n"
    + "\t\t}}\r\n"
    + "\t\telse if ((lowerPair < x) && (upperPair >= x))\r\n"
    + "\t\t{{\r\n"
    + "\t\t\treturn lowerPair;\r\n"
    + "\t\t}}\r\n"
    + "\t\telse\r\n"
    + "\t\t{{\r\n"
    + "\t\t\talert(\"Failure in binary search logic.\");\r\n"
    + "\t\t\treturn -1;\r\n"
    + "\t\t}}\r\n"
    + "\t\t\t\r\n"
    + "\t}}\r\n\r\n"
    + "\treturn -1;\r\n"
    + "}}\r\n\r\n\r\n</script>\r\n";

    //<summary>
    // The javascript group search functions (with escaped braces for formatting).
    //</summary>
    private const string GroupSearchScript = 
    "\r\n" 
    + "function GetSpanIDOfNextGroup(x)\r\n"
    + "{{\r\n"
    + "\tif (arrayGroupSpanIDs == null)\r\n"
    + "\t{{\r\n"
    + "\t\tif (strGroupSpanIDs.length != 0)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tarrayGroupSpanIDs = strGroupSpanIDs.split(',');\r\n"
    + "\t\t}}\r\n"
    + "\t}}\r\n\r\n"
    + "\tif (arrayGroupSpanIDs != null)\r\n"
    + "\t{{\r\n"
    + "\t\treturn SearchSmallestIntGreaterThan(x, arrayGroupSpanIDs);\r\n"
    + "\t}}\r\n"
    + "\telse\r\n"
    + "\t{{\r\n"
    + "\t\treturn -1;\r\n"
    + "\t}}\r\n"
    + "}}\r\n\r\n"
    + "function GetSpanIDOfPreviousGroup(x)\r\n"
    + "{{\r\n"
    + "\tif (arrayGroupSpanIDs == null)\r\n"
    + "\t{{\r\n"
    + "\t\tif (strGroupSpanIDs.length != 0)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tarrayGroupSpanIDs = strGroupSpanIDs.split(',');\r\n"
    + "\t\t}}\r\n"
    + "\t}}\r\n\r\n"
    + "\tif (arrayGroupSpanIDs != null)\r\n"
    + "\t{{\r\n"
    + "\t\treturn SearchLargestIntSmallerThan(x, arrayGroupSpanIDs);\r\n"
    + "\t}}\r\n"
    + "\telse\r\n"
    + "\t{{\r\n"
    + "\t\treturn -1;\r\n"
    + "\t}}\r\n"
    + "}}\r\n\r\n"
    + "function SearchSmallestIntGreaterThan(x, theArray)\r\n"
    + "{{\r\n"
    + "\tvar high = theArray.length - 1;\r\n"
    + "\tvar low = 0;\r\n"
    + "\tvar mid = 0;\r\n\r\n"
    + "\twhile (low <= high)\r\n"
    + "\t{{\r\n"
    + "\t\tmid = Math.floor ((low + high) / 2);\r\n"
    + "\t\tvar lowerPair = parseInt(theArray[mid]);\r\n\r\n"
    + "\t\tif ( (mid + 1) > (theArray.length - 1) )\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tif (lowerPair > x)\r\n"
    + "\t\t\t{{\r\n"
    + "\t\t\t\treturn lowerPair;\r\n"
    + "\t\t\t}}\r\n"
    + "\t\t\telse\r\n"
    + "\t\t\t{{\r\n"
    + "\t\t\t\treturn -1;\r\n"
    + "\t\t\t}}\r\n"
    + "\t\t}}\r\n\r\n"
    + "\t\t\r\n"
    + "\t\tvar upperPair = parseInt(theArray[mid + 1]);\r\n\r\n"
    + "\t\tif (upperPair <= x)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tlow = mid + 1;\r\n"
    + "\t\t}}\t\t\r\n"
    + "\t\telse if (lowerPair > x)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\thigh = mid - 1;\r\n"
    + "\t\t\tif (mid == 0)\r\n"
    + "\t\t\t{{\r\n"
    + "\t\t\t\treturn lowerPair;\t\r\n"
    + "\t\t\t}}\r\n\r\n"
    + "\t\t}}\r\n"
    + "\t\telse if ((lowerPair <= x) && (upperPair > x))\r\n"
    + "\t\t{{\r\n"
    + "\t\t\treturn upperPair;\r\n"
    + "\t\t}}\r\n"
    + "\t\telse\r\n"
    + "\t\t{{\r\n"
    + "\t\t\talert(\"Failure in binary search logic.\");\r\n"
    + "\t\t\treturn -1;\r\n"
    + "\t\t}}\r\n"
    + "\t\t\r\n"
    + "\t}}\r\n\r\n"
    + "\treturn -1;\r\n"
    + "}}\r\n\r\n"
    + "function SearchLargestIntSmallerThan(x, theArray)\r\n"
    + "{{\r\n\r\n"
    + "\tvar high = theArray.length - 1;\r\n"
    + "\tvar low = 0;\r\n"
    + "\tvar mid = 0;\r\n\r\n"
    + "\twhile (low <= high)\r\n"
    + "\t{{\r\n"
    + "\t\tmid = Math.floor ((low + high) / 2);\r\n"
    + "\t\tvar lowerPair = parseInt(theArray[mid]);\r\n\r\n"
    + "\t\t// Either array only has 1 element or at end.\r\n"
    + "\t\tif ( (mid + 1) > (theArray.length - 1) )\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tif (lowerPair < x)\r\n"
    + "\t\t\t{{\r\n"
    + "\t\t\t\treturn lowerPair;\r\n"
    + "\t\t\t}}\r\n"
    + "\t\t\telse\r\n"
    + "\t\t\t{{\r\n"
    + "\t\t\t\treturn -1;\r\n"
    + "\t\t\t}}\r\n"
    + "\t\t}}\r\n\r\n"
    + "\t\t\r\n"
    + "\t\tvar upperPair = parseInt(theArray[mid + 1]);\r\n\r\n"
    + "\t\tif (upperPair < x)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\tlow = mid + 1;\r\n\r\n"
    + "\t\t}}\t\t\r\n"
    + "\t\telse if (lowerPair >= x)\r\n"
    + "\t\t{{\r\n"
    + "\t\t\thigh = mid - 1;\t\r\n\r\n"
    + "\t\t}}\r\n"
    + "\t\telse if ((lowerPair < x) && (upperPair >= x))\r\n"
    + "\t\t{{\r\n"
    + "\t\t\treturn lowerPair;\r\n"
    + "\t\t}}\r\n"
    + "\t\telse\r\n"
    + "\t\t{{\r\n"
    + "\t\t\talert(\"Failure in binary search logic.\");\r\n"
    + "\t\t\treturn -1;\r\n"
    + "\t\t}}\r\n"
    + "\t\t\t\r\n"
    + "\t}}\r\n\r\n"
    + "\treturn -1;\r\n"
    + "}}\r\n\r\n\r\n</script>\r\n";


    /// <summary>
    /// The links call goToPrevious, goToNext, goToPreviousGroup and goToNextGroup, which are
    /// defined by ComparisonScriptTemplate or CompositeScriptTemplate, so one of those must also be
    /// on the page. A group step binary-searches the comma-separated group start ids for the
    /// nearest id after or before tagPointer. With "0,4,9" and tagPointer at -1, the next group is
    /// 0; from 4, the next group is 9 and the previous group is 0. A result of -1 means there is no
    /// such group and shows an alert. That search works only if the list is in ascending order.
    /// </summary>
    public const string NavigationLinksScriptTemplate = 
    "\r\n"
    + "<script language=\"JavaScript\">\r\n"
    + "document.writeln(\"<div style=\\\"text-align: center\\\">\");\r\n"
    + "document.writeln(\"<a href=\\\"JavaScript:goToPrevious()\\\"><img src=\\\"TEMPORARYleftarrow.gif\\\" border=\\\"0\\\" align=\\\"middle\\\" style=\\\"margin-right: 6px\\\">Previous</a>&nbsp;&nbsp;&nbsp;&nbsp;<a href=\\\"JavaScript:goToNext()\\\">Next<img src=\\\"TEMPORARYrightarrow.gif\\\" border=\\\"0\\\" align=\\\"middle\\\" style=\\\"margin-left: 6px\\\"></a>\");\r\n"
    + "document.writeln(\"<br /><a href=\\\"JavaScript:goToPreviousGroup()\\\"><img src=\\\"TEMPORARYleftarrow.gif\\\" border=\\\"0\\\" align=\\\"middle\\\" style=\\\"margin-right: 6px\\\">Previous Group</a>&nbsp;&nbsp;&nbsp;&nbsp;<a href=\\\"JavaScript:goToNextGroup()\\\">Next Group<img src=\\\"TEMPORARYrightarrow.gif\\\" border=\\\"0\\\" align=\\\"middle\\\" style=\\\"margin-left: 6px\\\"></a>\");\r\n"
    + "document.writeln(\"</div>\");\r\n"
    + "</script>\r\n";

    /// <summary>
    /// The {0} argument lands inside a double-quoted JavaScript string, so any double quote or
    /// backslash in it must already be escaped (see EscapedBackslashText); otherwise the script
    /// breaks and nothing is written.
    /// </summary>
    public const string ScriptWriteTemplate = 
    "\r\n"
    + "<script language=\"JavaScript\">\r\n"
    + "document.writeln(\"{0}\");\r\n"
    + "</script>\r\n";

    /// <summary>
    /// Plain markup without quotes that need escaping. Placed between NoScriptOpenTag and
    /// NoScriptCloseTag, it shows only when the browser will not run the scripts that the
    /// navigation links depend on.
    /// </summary>
    public const string ScriptingDisabledMessage = "<span style=\"color: red; font-weight: bold\">Enable scripting (JavaScript) in your web browser for better navigation of differences.</span>";

    //<summary>
    // The span id prefix. This should never be changed because JAVASCRIPT is dependent upon the ID 
    // prefix set as 'i' for traversing through different levels of differences.
    //</summary>
    public const string SpanIdPrefix = "i";

    /// <summary>
    /// A CSS generic family name that can fill the font-family placeholder of a page header, so
    /// that characters line up in columns.
    /// </summary>
    public const string MonospaceFontFamily = "monospace";
    /// <summary>
    /// A CSS fallback list: the browser uses the first installed font in it and ends with the
    /// generic sans-serif family if none of the named ones are present.
    /// </summary>
    public const string DefaultFontFamily = "Calibri, Verdana, Arial, Helvetica, sans-serif";
    /// <summary>
    /// These titles fill the {0} title placeholder of the page and frameset templates; the two
    /// comparison-results titles hold the same text.
    /// </summary>
    public const string NavigationTitle = "Navigation";
    public const string ComparisonResultsTitle = "Comparison Results";
    public const string ComparisonResultsFrameTitle = "Comparison Results";
    public const string OriginalTitle = "Original";
    public const string ModifiedTitle = "Modified";
    /// <summary>
    /// The titles for the pages that list duplicates in each input, numbered #1 for the original
    /// and #2 for the modified.
    /// </summary>
    public const string DuplicatesOriginalTitle = "Duplicates in Original #1";
    public const string DuplicatesModifiedTitle = "Duplicates in Modified #2";

    /// <summary>
    /// Content between these tags is rendered only when scripting is off, which is the complement
    /// of what a document.writeln script produces.
    /// </summary>
    public const string NoScriptOpenTag = "<noscript>";
    public const string NoScriptCloseTag = "</noscript>";
    /// <summary>
    /// Opens a centred block; it must be closed with DivCloseTag.
    /// </summary>
    public const string CenteredDivOpenTag = "<div style=\"text-align: center\">";
    public const string DivCloseTag = "</div>";
    public const string LineBreakTag = "<br />";
    /// <summary>
    /// DoubleLineBreakTag and TripleLineBreakTag are LineBreakTag repeated two and three times,
    /// giving that many line breaks.
    /// </summary>
    public const string DoubleLineBreakTag = "<br /><br />";
    public const string TripleLineBreakTag = "<br /><br /><br />";
    /// <summary>
    /// Heading3OpenTag and ParagraphOpenTag each pair with the close tag on the line after them.
    /// </summary>
    public const string Heading3OpenTag = "<h3>";
    public const string Heading3CloseTag = "</h3>";
    public const string ParagraphOpenTag = "<p>";
    public const string ParagraphCloseTag = "</p>";

    /// <summary>
    /// Seven strings, read from ResourceText by numeric key when the type is first initialised and
    /// held in the order listed; code that indexes this array depends on that order.
    /// </summary>
    public static string[] PrimaryLookupTable = new string[] {
        ResourceText.Get(18652), ResourceText.Get(18646), ResourceText.Get(18791), ResourceText.Get(18713),
        ResourceText.Get(18757), ResourceText.Get(18808), ResourceText.Get(18697)
    };

    /// <summary>
    /// Nineteen strings, loaded from ResourceText in the same way; any lookup by position relies on
    /// the order written here.
    /// </summary>
    public static string[] SecondaryLookupTable = new string[] {
        ResourceText.Get(18700), ResourceText.Get(18726), ResourceText.Get(18649), ResourceText.Get(18707),
        ResourceText.Get(18710), ResourceText.Get(18684), ResourceText.Get(18679), ResourceText.Get(18666),
        ResourceText.Get(18669), ResourceText.Get(18803), ResourceText.Get(18806), ResourceText.Get(18793),
        ResourceText.Get(18796), ResourceText.Get(18739), ResourceText.Get(18742), ResourceText.Get(18630),
        ResourceText.Get(18681), ResourceText.Get(18632), ResourceText.Get(18627)
    };

    /// <summary>
    /// Four strings from ResourceText. Like the other two tables, this is a public static field
    /// that is not read-only, so any code can replace the array or change its items after it is
    /// loaded.
    /// </summary>
    public static string[] TertiaryLookupTable = new string[] {
        ResourceText.Get(18695), ResourceText.Get(18745), ResourceText.Get(18729), ResourceText.Get(18723)
    };

    /// <summary>
    /// Private, so the class cannot be instantiated; every member is used through the type name.
    /// </summary>
    private HtmlTemplates() {
    }
}
