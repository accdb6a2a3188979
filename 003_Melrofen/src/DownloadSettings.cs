/*
 * Packages the two texts of a comparison together with its display and matching options into one
 * object. The constructor copies each argument into the private field of the same name, and each
 * property returns its field as stored, with no validation, defaulting or range checks. Null
 * strings, negative counts and any int as a color are kept as passed in. Because the class is a
 * reference type, a change made through one of the two text setters is seen by every holder of the
 * same instance.
 */
using System;

/// <summary>
/// Holds the settings of one comparison; only OriginalText and ModifiedText can change after
/// construction, every other value is fixed by the constructor.
/// </summary>
internal sealed class DownloadSettings
{
	private bool showDiffsTogether;
	private DownloadInfo lineNumbering;
	private string originalText;
	private string modifiedText;
	private DownloadStatus outputSpacing;
	private bool lookForMoves;
	/// <summary>
	/// Stored as given; nothing here checks that it is positive or that it is used only when
	/// lookForMoves is true.
	/// </summary>
	private int minAdjacentMatchesForMove;
	private ColorMode algorithmLevel;
	private DownloadHandler compareDirShow;
	/// <summary>
	/// Not range-checked, so zero or a negative count is kept exactly as passed.
	/// </summary>
	private int numberLinesOfContext;
	private bool showIdenticalParagraphs;
	private bool ignoreCase;
	private bool useVerticalFrames;
	private bool useStrikeThru;
	private bool useLineUnder;
	/// <summary>
	/// The color fields are plain ints with no format enforced here; their meaning depends entirely
	/// on the reader of these properties.
	/// </summary>
	private int deletedColor;
	private int addedColor;
	private int movedUpColor;
	private int movedDownColor;
	private int notChangedColor;
	private int localReorderColor1;
	private int localReorderColor2;
	private int lineNumberColor;
	private int backgroundColor;
	private string title;
	private string description;

	/// <summary>
	/// Settable so the text to compare can be set after the record is built.
	/// </summary>
	public string OriginalText
	{
		get
		{
			// Returns null if null was passed to the constructor or assigned later.
			return this.originalText;
		}
		set
		{
			// Accepts any value, including null, without copying or checking it.
			this.originalText = value;
		}
	}

	/// <summary>
	/// Settable so the text to compare can be changed after construction without rebuilding the record.
	/// </summary>
	public string ModifiedText
	{
		get
		{
			return this.modifiedText;
		}
		set
		{
			// Replaces the text in place; nothing tracks that it changed, so a result computed
			// earlier from the old text is not invalidated.
			this.modifiedText = value;
		}
	}

	public bool ShowDiffsTogether
	{
		get
		{
			return this.showDiffsTogether;
		}
	}

	public DownloadInfo LineNumbering
	{
		get
		{
			return this.lineNumbering;
		}
	}

	public DownloadStatus OutputSpacing
	{
		get
		{
			return this.outputSpacing;
		}
	}

	public bool LookForMoves
	{
		get
		{
			return this.lookForMoves;
		}
	}

	public int MinAdjacentMatchesForMove
	{
		get
		{
			return this.minAdjacentMatchesForMove;
		}
	}

	public ColorMode AlgorithmLevel
	{
		get
		{
			return this.algorithmLevel;
		}
	}

	public DownloadHandler CompareDirShow
	{
		get
		{
			return this.compareDirShow;
		}
	}

	public bool ShowIdenticalParagraphs
	{
		get
		{
			return this.showIdenticalParagraphs;
		}
	}

	public int NumberLinesOfContext
	{
		get
		{
			return this.numberLinesOfContext;
		}
	}

	public bool IgnoreCase
	{
		get
		{
			return this.ignoreCase;
		}
	}

	public bool UseVerticalFrames
	{
		get
		{
			return this.useVerticalFrames;
		}
	}

	public bool UseStrikeThru
	{
		get
		{
			return this.useStrikeThru;
		}
	}

	public bool UseLineUnder
	{
		get
		{
			return this.useLineUnder;
		}
	}

	public int DeletedColor
	{
		get
		{
			return this.deletedColor;
		}
	}

	public int AddedColor
	{
		get
		{
			return this.addedColor;
		}
	}

	public int MovedUpColor
	{
		get
		{
			return this.movedUpColor;
		}
	}

	public int MovedDownColor
	{
		get
		{
			return this.movedDownColor;
		}
	}

	public int NotChangedColor
	{
		get
		{
			return this.notChangedColor;
		}
	}

	public int LocalReorderColor1
	{
		get
		{
			return this.localReorderColor1;
		}
	}

	public int LocalReorderColor2
	{
		get
		{
			return this.localReorderColor2;
		}
	}

	public int LineNumberColor
	{
		get
		{
			return this.lineNumberColor;
		}
	}

	public int BackgroundColor
	{
		get
		{
			return this.backgroundColor;
		}
	}

	public string Title
	{
		get
		{
			return this.title;
		}
	}

	public string Description
	{
		get
		{
			return this.description;
		}
	}

	/// <summary>
	/// Parameters are positional and nine ints appear in a row (deletedColor through
	/// backgroundColor), so swapping two of them, for example addedColor and deletedColor, still
	/// compiles and silently exchanges the colors. Note also that showIdenticalParagraphs comes
	/// before numberLinesOfContext here, the reverse of the field order.
	/// </summary>
	public DownloadSettings(string originalText, string modifiedText, bool showDiffsTogether, DownloadInfo lineNumbering, DownloadStatus outputSpacing, bool lookForMoves, int minAdjacentMatchesForMove, ColorMode algorithmLevel, DownloadHandler compareDirShow, bool showIdenticalParagraphs, int numberLinesOfContext, bool ignoreCase, bool useVerticalFrames, bool useStrikeThru, bool useLineUnder, int deletedColor, int addedColor, int movedUpColor, int movedDownColor, int notChangedColor, int localReorderColor1, int localReorderColor2, int lineNumberColor, int backgroundColor, string title, string description)
	{
		this.originalText = originalText;
		this.modifiedText = modifiedText;
		this.showDiffsTogether = showDiffsTogether;
		this.lineNumbering = lineNumbering;
		this.outputSpacing = outputSpacing;
		this.lookForMoves = lookForMoves;
		this.minAdjacentMatchesForMove = minAdjacentMatchesForMove;
		this.algorithmLevel = algorithmLevel;
		this.compareDirShow = compareDirShow;
		this.showIdenticalParagraphs = showIdenticalParagraphs;
		this.numberLinesOfContext = numberLinesOfContext;
		this.ignoreCase = ignoreCase;
		this.useVerticalFrames = useVerticalFrames;
		this.useStrikeThru = useStrikeThru;
		this.useLineUnder = useLineUnder;
		this.deletedColor = deletedColor;
		this.addedColor = addedColor;
		this.movedUpColor = movedUpColor;
		this.movedDownColor = movedDownColor;
		this.notChangedColor = notChangedColor;
		this.localReorderColor1 = localReorderColor1;
		this.localReorderColor2 = localReorderColor2;
		this.lineNumberColor = lineNumberColor;
		this.backgroundColor = backgroundColor;
		this.title = title;
		this.description = description;
	}
}
