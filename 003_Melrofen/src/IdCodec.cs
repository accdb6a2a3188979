/// <summary>
/// Static helpers that pass a string or scaled integer through digit-string routines with fixed
/// radix arguments, then left-pad the result with zeros to a fixed width or to at least one
/// character; the methods share no state and can be called in any order.
/// </summary>
static class IdCodec
{
	static public string FormatScaledId(int x)
	{
		// Above 21474836 this product overflows int.
		x *= 100;
		string y = x.ToString();
		y = BaseConverter.ConvertToBase(y, 61);
		// A width of 1 only turns an empty string into "0".
		y = y.PadLeft(1, '0');
		return y;
	}
	static public int ParseScaledId(string x)
	{
		int X;
		string y = MultiplyDigitStrings.MultiplyDigitString(x, 61);
		y = y.PadLeft(1, '0');
		X = int.Parse(y);
		// Integer division truncates, so 12345 becomes 123.
		X /= 100;
		return X;
	}
	static public string Base10ToBase62(string x)
	{
		return cc.bbm(x, 10, 62);
	}

	static public string Base62ToBase10Padded14(string x)
	{
		string X = cc.bbm(x, 62, 10), y;
		// Results of 14 or more characters are returned unchanged.
		if (X.Length < 14)
			y = X.PadLeft(14, '0');
		else
			y = X;
		return y;
	}
	static public string EncodeBase62(string x)
	{
		return cc.bbm(x, 10, 62);
	}

	static public string Base62ToBase10Padded8(string x)
	{
		string X = cc.bbm(x, 62, 10), y;
		if (X.Length < 8)
			y = X.PadLeft(8, '0');
		else
			y = X;
		return y;
	}
	static public string Base36ToBase24Padded7(string x)
	{
		string X = cc.bbm(x, 36, 24), y;
		if (X.Length < 7)
			y = X.PadLeft(7, '0');
		else
			y = X;
		return y;
	}
	static public string Base20Normalize(string x)
	{
		int length;
		string			head,
						tail,
						remainder,
						quotient,
						result;
		string X = cc.bbm(x, 20, 10);
		// Padding to 7 keeps length - 3 at least 4, so both Substring calls stay in range; "12"
		// becomes "0000012", giving head "0000" and tail "012".
		X = X.PadLeft(7, '0');
		length = X.Length;
		head = X.Substring(0, length - 3);
		tail = X.Substring(length - 3, 3);
		quotient = Splitter.Divide(Joiner.Add(DigitArithmetic.IntToDigitString(head, bg.auz()), DigitArithmetic.IntToDigitString(FlagSource.awr(tail), bg.aux())), bg.auy(), out remainder);
		quotient = SubtractDigitStrings.SubtractDigitStrings2(quotient, remainder);
		result = cc.bbm(quotient, 10, 36);
		if (result.Length < 7)
			result = result.PadLeft(7, '0');
		return result;
	}
}
