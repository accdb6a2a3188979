/*
 * Holds one piece of text as inclusive index ranges into shared character arrays, along with list
 * links, index, group, counterpart, shift and marks that later passes set. The trimmed range
 * drives length, hashing, comparison, node splitting and ToString, while the gap and tag ranges
 * feed only SpanLength and TagLineBreaks. Equality checks the hash first and then CompareTo, so a
 * hash supplied through SetHashCode must agree with the comparison rules. SplitInto and BuildText
 * break the trimmed text into per-character or per-word nodes of a NodeCollection.
 */
using System;

internal sealed class TextSegment : System.IComparable<TextSegment>, System.IEquatable<TextSegment> {
    /// <summary>
    /// Each start/end pair is an inclusive range into text; for the gap, trim and tag ranges a
    /// start of -1 means the range is absent.
    /// </summary>
    private int gapStart;
    private int gapEnd;
    private int trimStart;
    private int trimEnd;
    private int trailStart;
    private int trailEnd;
    private int tagStart;
    private int tagEnd;
    private int length;
    private char[] text;
    private char[] source;
    /// <summary>
    /// Cached hash; hasHashCode records whether it was computed or set, since 0 is itself a
    /// possible hash.
    /// </summary>
    private int hashCode;
    private bool hasHashCode;
    private TextSegment next;
    private TextSegment previous;
    private int index;
    private int group;
    private NodeKind parent;
    private int counterpartIndex;
    private bool ignoreSpaces;
    private bool isMarked;
    private int wordCount;
    private bool needsEncoding;
    private TextSpan content;
    private bool isDirty;
    private int shift;
    private int lineNumber;

    public TextSegment(int gapStart, int gapEnd, int trimStart, int trimEnd, int trailStart, int trailEnd, int tagStart, int tagEnd, char[] text, char[] source, bool ignoreSpaces, int wordCount, bool needsEncoding, int lineNumber) {
        this.gapStart = gapStart;
        this.trailStart = trailStart;

        // Inclusive range: trimStart 4 and trimEnd 9 give a length of 6.
        if( trimStart != -1 ) {
            length = trimEnd - trimStart + 1;
        } else {
            length = 0;
        }

        // Index, counterpart index, shift and group start at -1 until a later pass assigns them.
        index = -1;

        this.trimStart = trimStart;
        this.gapEnd = gapEnd;
        this.tagStart = tagStart; this.trailEnd = trailEnd;
        this.trimEnd = trimEnd;
        this.tagEnd = tagEnd;
        this.text = text; this.source = source;

        counterpartIndex = -1; 
        shift = -1;

        group = -1;
        hasHashCode = false;

        isDirty = false;

        this.wordCount = wordCount;
        isMarked = false;
        this.ignoreSpaces = ignoreSpaces; 
        parent = default( NodeKind );

        this.lineNumber = lineNumber;

        this.needsEncoding = needsEncoding;
    }

    public TextSpan Content {
        get { return content; }
        set { content = value; }
    }

    public bool NeedsEncoding {
        get { return needsEncoding; }
    }

    public int WordCount {
        get { return wordCount; }
    }

    public bool IsMarked {
        get { return isMarked; }
        set { isMarked = value; }
    }

    public NodeKind Parent {
        get { return parent; }
        set { parent = value; }
    }

    public int CounterpartIndex {
        get { return counterpartIndex; }
        set { counterpartIndex = value; }
    }

    public int Group {
        get { return group; }
        set { group = value; }
    }

    public int Shift {
        get { return shift; }
        set { shift = value; }
    }

    public int LineNumber {
        get { return lineNumber; }
    }

    public TextSegment Next {
        get { return next; }
        set { next = value; }
    }

    public TextSegment Previous {
        get { return previous; }
        set { previous = value; }
    }

    public int Index {
        get { return index; }
        set { index = value; }
    }

    public int TrimStart {
        get { return trimStart; }
    }

    public int TrimEnd {
        get { return trimEnd; }
    }

    public int Length {
        get { return length; }
    }

    public int Start {
        get { return gapStart; }
    }

    public int End {
        get { return gapEnd; }
    }

    public int SpanLength {
        get {
            // Inclusive gap range, so gapStart 2 and gapEnd 5 give 4; no gap gives 0.
            if( gapStart != -1 ) {
                return gapEnd - gapStart + 1;
            }

            return 0;
        }
    }

    public int TagLineBreaks {
        get {
            if( tagStart == -1 ) {
                return 0;
            }

            // Counts line breaks inside the inclusive tag range, giving 0 when there is no tag.
            return CharClassifier.CountLineBreaks( text, tagStart, tagEnd - tagStart + 1 );
        }
    }

    public bool IsDirty {
        get { return isDirty; }
        set { isDirty = value; }
    }

    public void SetHashCode( int hash ) {
        hashCode = hash;
        hasHashCode = true;
    }

    public override int GetHashCode() {
        if( !hasHashCode ) {
            // Computed once from the trimmed range and then cached; every segment without trimmed
            // text hashes to 0.
            if( trimStart != -1 ) {
                hashCode = TextHasher.ComputeHash( text, trimStart, trimEnd, ignoreSpaces );
            } else {
                hashCode = 0;
            }

            hasHashCode = true;
        }

        return hashCode;
    }

    public int CompareTo( TextSegment rhs ) {
        // Empty segments sort before any non-empty one and compare equal to each other.
        if( length > 0 && rhs.length == 0 ) {
            return 1;
        }

        if( length == 0 && rhs.length > 0 ) {
            return -1;
        }

        if( length == 0 && rhs.length == 0 ) {
            return 0;
        }

        int leftRemaining = length;
        int rightRemaining = rhs.length;
        char[] left = text;
        char[] right = rhs.text;
        int leftPos = trimStart;
        int rightPos = rhs.trimStart;
        bool leftWasSpace = false, rightWasSpace = false;

        while( leftRemaining > 0 || rightRemaining > 0 ) {
            if( leftRemaining > 0 && rightRemaining == 0 )
                return 1;
            if( leftRemaining == 0 && rightRemaining > 0 )
                return -1;

            char leftChar = left[leftPos];
            char rightChar = right[rightPos];

            bool leftIsSpace = Char.IsWhiteSpace( leftChar );
            bool rightIsSpace = Char.IsWhiteSpace( rightChar );

            // Only this segment's ignoreSpaces setting applies, to both sides. In that mode each
            // literal space is skipped outright, while tabs and other whitespace are compared as
            // ordinary characters.
            if( ignoreSpaces ) {
                if( leftChar == ' ' ) {
                    leftPos++;
                    leftRemaining--;
                    continue;
                }

                if( rightChar == ' ' ) {
                    rightPos++;
                    rightRemaining--;
                    continue;
                }
            } else {
                // Otherwise each run of whitespace counts as one space: the run's first character
                // compares as ' ' and the rest are skipped. For example "a  b" and "a\tb" compare
                // equal: a matches a, the first space matches the tab, the second space is
                // skipped, and b matches b.
                if( leftIsSpace ) {
                    if( leftWasSpace ) {
                        leftPos++;
                        leftRemaining--;
                        continue;
                    }

                    leftChar = ' ';
                }

                if( rightIsSpace ) {
                    if( rightWasSpace ) {
                        rightPos++;
                        rightRemaining--;
                        continue;
                    }

                    rightChar = ' ';
                }
            }

            int result = leftChar.CompareTo( rightChar );
            if( result != 0 )
                return result;

            // The previous-space flags change only after a compared pair, so a skipped character
            // never ends a run.
            leftWasSpace = leftIsSpace;
            rightWasSpace = rightIsSpace;
            leftPos++; leftRemaining--;
            rightPos++; rightRemaining--;
        }

        return 0;
    }

    public bool Equals( TextSegment rhs ) {
        // Different hashes end the check early; equal hashes still need the character comparison
        // to rule out collisions.
        if( GetHashCode() != rhs.GetHashCode() ) {
            return false;
        }

        return CompareTo( rhs ) == 0;
    }

    public void SplitInto( NodeCollection nodes ) {
        if( trimStart == -1 )
            return;

        bool previousWasSpace = false;
        int spaceHash = ' '.GetHashCode();

        // Each non-whitespace character becomes its own one-character node, and each whitespace
        // run becomes a single node at its first position, hashed and marked as ' '. With
        // trimStart 0, "a  b" gives nodes at 0, 1 and 3.
        for( int position = trimStart ; position <= trimEnd ; position++ ) {
            char current = text[position];
            bool isSpace = Char.IsWhiteSpace( current );

            if( !isSpace ) {
                TextSpan span = nodes.InsertNode( position, position, current.GetHashCode(), this );

                span.SetMarker( current );
            } else if ( !previousWasSpace ) {
                TextSpan span = nodes.InsertNode( position, position, spaceHash, this );

                span.SetMarker( ' ' );
            }

            previousWasSpace = isSpace;
        }
    }

    public void BuildText( NodeCollection nodes ) {
        if( trimStart == -1 )
            return;

        bool inToken = false;
        int tokenStart = -1;
        int tokenEnd = -1;
        TextHasher tokenBuilder = new TextHasher();

        // Each maximal run of non-whitespace becomes one node over its inclusive range, hashed
        // character by character; "ab cd" at trimStart 0 gives nodes 0..1 and 3..4.
        for( int position = trimStart ; position <= trimEnd ; position++ ) {
            char current = text[position];
            bool isSpace = Char.IsWhiteSpace( current );

            if( inToken ) {
                if( isSpace ) {
                    nodes.InsertNode( tokenStart, tokenEnd, tokenBuilder.GetHash(), this );

                    // Reset so the next word's hash does not include this word's characters.
                    tokenBuilder.Reset();

                    inToken = false;
                } else {
                    tokenBuilder.Feed( current );
                    tokenEnd = position;
                }
            } else if( !isSpace ) {
                tokenBuilder.Feed( current );
                inToken = true;
                tokenStart = tokenEnd = position;
            }
        }

        // A word running up to trimEnd has no following whitespace to close it, so it is added
        // here.
        if( inToken ) {
            nodes.InsertNode( tokenStart, tokenEnd, tokenBuilder.GetHash(), this );
        }
    }

    public override string ToString() {
        if( trimStart == -1 )
            return "";

        // Reads from source rather than text over the same trimmed range, so the two arrays must
        // share positions.
        return new String( source, trimStart, trimEnd - trimStart + 1 );
    }
}
