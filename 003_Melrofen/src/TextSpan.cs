/*
 * Holds one node of a doubly linked chain, either a text node over an inclusive start..end range
 * of a shared char array with a hash supplied by the caller, or a segment node that only points at
 * its owning TextSegment. Text nodes order by marker when one is set, otherwise by length and then
 * char by char, and equality tests the stored hash before that ordering.
 */
using System;

internal sealed class TextSpan : IComparable<TextSpan>, IEquatable<TextSpan>
{
	private int line;

	private int hash;

	private int start;

	private int end;

	private NodeLink kind;

	private TextSegment owner;

	private int position;

	private TextSpan next;

	private TextSpan previous;

	private int length;

	private char[] text;

	private ScopeNode scope;

	private int matchPosition;

	private TextRange target;

	private bool hasMarker;

	private char marker;

	private TextSegment context;

	public TextRange Target
	{
		get
		{
			return target;
		}
		set
		{
			target = value;
		}
	}

	public ScopeNode Scope
	{
		get
		{
			return scope;
		}
		set
		{
			scope = value;
		}
	}

	public int MatchPosition
	{
		get
		{
			return matchPosition;
		}
		set
		{
			matchPosition = value;
		}
	}

	public int StartIndex => start;

	public int EndIndex => end;

	public TextSegment Context => context;

	public TextSegment Owner => owner;

	public char Marker => marker;

	public int Line
	{
		get
		{
			return line;
		}
		set
		{
			line = value;
		}
	}

	public int Position => position;

	public TextSpan Next
	{
		get
		{
			return next;
		}
		set
		{
			next = value;
		}
	}

	public TextSpan Previous
	{
		get
		{
			return previous;
		}
		set
		{
			previous = value;
		}
	}

	public NodeLink Kind => kind;

	public TextSpan(int startIndex, int endIndex, int hashCode, int spanPosition, char[] chars, TextSegment spanContext)
	{
		start = startIndex;
		end = endIndex;
		position = spanPosition;
		hasMarker = false;
		text = chars;
		scope = ScopeNode.None;
		hash = hashCode;
		matchPosition = -1;
		kind = NodeLink.Text;
		// The range is inclusive at both ends, so start 3 and end 5 give a length of 3.
		length = endIndex - startIndex + 1;
		context = spanContext;
	}

	/// <summary>
	/// Segment nodes leave text null, length and hash 0 and matchPosition 0, so two segment nodes
	/// compare equal without reading any chars.
	/// </summary>
	public TextSpan(TextSegment segment, int spanPosition)
	{
		kind = NodeLink.Segment;
		position = spanPosition;
		owner = segment;
	}

	public void SetMarker(char value)
	{
		hasMarker = true;
		marker = value;
	}

	public void AttachToOwner()
	{
		// Only the segment constructor sets owner, so this needs a segment node.
		owner.Content = this;
	}

	public override int GetHashCode()
	{
		return hash;
	}

	public int CompareTo(TextSpan rhs)
	{
		if (hasMarker)
		{
			// Only this span's flag is checked; rhs.marker is compared even when rhs has no marker
			// set.
			return marker.CompareTo(rhs.marker);
		}
		int remaining = length;
		int otherLength = rhs.length;
		if (remaining != otherLength)
		{
			// Length decides before content, so a 2-char span orders before a 5-char one whatever
			// their chars are: 2 - 5 gives -3.
			return remaining - otherLength;
		}
		int index = start;
		int otherIndex = rhs.start;
		while (remaining > 0)
		{
			int result = text[index].CompareTo(rhs.text[otherIndex]);
			if (result != 0)
			{
				return result;
			}
			index++;
			otherIndex++;
			remaining--;
		}
		return 0;
	}

	public bool Equals(TextSpan rhs)
	{
		// Spans with the same chars but different supplied hash codes are unequal, since the char
		// comparison is never reached.
		if (GetHashCode() != rhs.GetHashCode())
		{
			return false;
		}
		return CompareTo(rhs) == 0;
	}

	public override string ToString()
	{
		if (kind == NodeLink.Segment)
		{
			// Segment nodes have no char array, so a resource string stands in for their text.
			return ResourceText.GetString(56415);
		}
		return new string(text, start, end - start + 1);
	}
}
