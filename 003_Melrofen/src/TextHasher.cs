/*
 * Computes a 32-bit shift-and-fold text hash, either one character at a time through Feed or over
 * a char-array range through ComputeHash. Feed skips leading whitespace and collapses each
 * whitespace run to one space. GetHash leaves out a trailing space by returning the hash saved
 * before it. Call Reset before reusing an instance on new text.
 */
using System;

internal sealed class TextHasher
{
    private const ulong HighBitsMask = 4026531840UL;
    private const int ShiftBits = 4;
    private const int HighBitsShift = 24;
    private bool started;
    private uint previousHash;
    private uint hash;
    private bool lastWasWhiteSpace;
    /// <summary>
    /// Selects the top four bits; it is set in the constructor and never changed afterwards.
    /// </summary>
    private uint mask;

    public TextHasher()
    {
        this.Reset();
        this.mask = (uint)HighBitsMask;
    }

    public void Reset()
    {
        this.started = false;
        this.lastWasWhiteSpace = false;
        this.hash = this.previousHash = 0u;
    }

    public int GetHash()
    {
        // If the last character fed was whitespace, this returns the hash from before that
        // collapsed space, so "ab " hashes the same as "ab".
        return (int)(this.lastWasWhiteSpace ? this.previousHash : this.hash);
    }

    public void Feed(char ch)
    {
        bool isWhiteSpace = char.IsWhiteSpace(ch);
        if (!this.started && !isWhiteSpace)
        {
            this.started = true;
        }
        if (!this.started)
        {
            return;
        }
        if (isWhiteSpace)
        {
            if (this.lastWasWhiteSpace)
            {
                return;
            }
            ch = ' ';
        }
        this.lastWasWhiteSpace = isWhiteSpace;
        this.previousHash = this.hash;
        // For "ab": 'a' gives 97, then (97 << 4) + 98 = 1650.
        this.hash = (this.hash << ShiftBits) + ch;
        uint high = this.hash & this.mask;
        if (high != 0u)
        {
            // Any bits that reach the top four are folded into bits 4-7 and then cleared, which
            // keeps the hash below 2^28.
            this.hash ^= high >> HighBitsShift;
            this.hash ^= high;
        }
    }

    /// <summary>
    /// end is inclusive. Unlike Feed, this hashes leading and trailing whitespace.
    /// </summary>
    public static int ComputeHash(char[] text, int start, int end, bool ignoreSpaces)
    {
        uint highMask = (uint)HighBitsMask;
        uint result = 0u;
        bool previousWhiteSpace = false;
        for (int index = start; index <= end; index++)
        {
            char ch = text[index];
            bool isWhiteSpace = char.IsWhiteSpace(ch);
            if (ignoreSpaces)
            {
                // Only the space character is skipped here; tabs and newlines are still hashed as
                // themselves.
                if (ch == ' ')
                {
                    continue;
                }
            }
            else if (isWhiteSpace)
            {
                if (previousWhiteSpace)
                {
                    continue;
                }
                ch = ' ';
            }
            result = (result << ShiftBits) + ch;
            uint high = result & highMask;
            if (high != 0u)
            {
                result ^= high >> HighBitsShift;
                result ^= high;
            }
            previousWhiteSpace = isWhiteSpace;
        }
        return (int)result;
    }
}
