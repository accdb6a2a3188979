/*
 * Shared helpers for the digit-string code: stripping and padding '0', comparing decimal strings,
 * and mapping digit values 0 to 61 to and from the characters 0-9, A-Z and a-z.
 */
using System;

internal class DigitCodec
{
	public const int MinBase=2;
	public const int MaxBase=62;
	private const int MINIMUM=0;
	private const int MAXIMUM=61;
	private static char[] trimCharacters;

	/// <summary>
	/// '0' is the only character TrimLeadingCharacters removes, so an all-zero string trims to
	/// empty.
	/// </summary>
	static DigitCodec()
	{
		char[] ch = new char[1];
		ch[0] = '0';
		trimCharacters = ch;
	}

	public static string PadLeftWithZeros(int n, string x)
	{
		return(x.PadLeft(n, '0'));
	}

	public static string TrimLeadingCharacters(string x)
	{
		return(x.TrimStart(trimCharacters));
	}

	public static string EnsureNonEmpty(string x)
	{
		if (x.Length == 0)
			return("0");
		return(x);
	}

	public static int CompareNumericStrings(string x, string y)
	{
		x = TrimLeadingCharacters(x);
		y = TrimLeadingCharacters(y);

		// Both strings are trimmed first, so a longer string is larger and equal lengths fall back
		// to a digit-by-digit scan; only decimal characters parse here.
		if (x.Length>y.Length)
			return(1);
		if (x.Length<y.Length)
			return(-1);
		
		int ret = 0;
		for (int loop=0;loop<x.Length;loop++)
		{
			char xUtoken = x[loop];
			char yUtoken = y[loop];
			int n, m;
			n = int.Parse(xUtoken.ToString());
			m = int.Parse(yUtoken.ToString());

			if (n>m)
			{
				ret = 1;
				break;
			}
			if (n<m)
			{
				ret = -1;
				break;
			}
		}
		return(ret);
	}
	
	public static char DigitToChar(int x)
	{
		if (x<0 || x>61)
			throw(new CodecException("Invalid SixTwoBitConvert conversion"));
		if (x<10)
			return((char)(x+0x30));
		// Values 10 to 35 map to 'A' to 'Z' and values 36 to 61 map to 'a' to 'z', so 40 gives
		// 'e'.
		if (x<36)
			return((char)(x-10+0x41));
		return((char)(x-36+0x61));
	}

	public static int CharToDigit(char x)
	{
		if (x>=0x30 && x<=0x39)
			return(x-0x30);
		if (x>=0x41 && x<=0x5a)
			return(x-0x41+10);
		if (x>=0x61 && x<=0x7a)
			return(x-0x61+36);
		throw(new CodecException("Invalid character conversion"));
	}
}
