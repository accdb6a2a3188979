/// <summary>
/// Holds an inclusive index span tied to a TextDocument, along with an offset, a segment index and
/// several integer markers. The constructor stores first and last as the span bounds, copies offset
/// into both offset and limit, and copies segmentIndex into both tag and extra. Every other integer
/// marker starts at -1. Start, end, offset, limit, mark and position are public fields that callers
/// can change directly, although their properties only read.
/// </summary>
internal class TextRange
{
	public TextRange(TextDocument kind, int first, int last, int offset, int segmentIndex)
	{
		this.kind = kind;
		this.start = first;
		this.end = last;
		this.offset = offset;
		this.limit = offset;
		this.tag = segmentIndex;
		this.extra = segmentIndex;
		this.position = this.cursor = this.mark = this.seek = -1;
		this.depth = this.level = -1;
		this.anchor = -1;
	}

	private TextDocument kind;

	public TextDocument Kind
	{
		get
		{
			return this.kind;
		}
	}

	private LineHandler handler;

	public LineHandler Handler
	{
		get
		{
			return this.handler;
		}
		set
		{
			this.handler = value;
		}
	}

	public int start;

	public int Start
	{
		get
		{
			return this.start;
		}
	}

	public int end;

	public int Length
	{
		get
		{
			// Both bounds count, so start 3 and end 7 give 5.
			return this.end - this.start + 1;
		}
	}

	public int End
	{
		get
		{
			return this.end;
		}
	}

	public int offset;

	public int Offset
	{
		get
		{
			return this.offset;
		}
	}

	public int limit;

	public int Limit
	{
		get
		{
			return this.limit;
		}
	}

	public int mark;

	public int Mark
	{
		get
		{
			return this.mark;
		}
	}

	public int position;

	public int Position
	{
		get
		{
			return this.position;
		}
	}

	private int depth;

	public int Depth
	{
		get
		{
			return this.depth;
		}
		set
		{
			this.depth = value;
		}
	}

	private int level;

	public int Level
	{
		get
		{
			return this.level;
		}
		set
		{
			this.level = value;
		}
	}

	private int anchor;

	public int Anchor
	{
		get
		{
			return this.anchor;
		}
		set
		{
			this.anchor = value;
		}
	}

	private bool isActive;

	public bool IsActive
	{
		get
		{
			return this.isActive;
		}
		set
		{
			this.isActive = value;
		}
	}

	public int cursor;

	public int tag;

	public int extra;

	public int seek;
}
