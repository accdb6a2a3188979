/// <summary>
/// Subtracts one decimal digit string from another using schoolbook borrowing. The second operand
/// must not exceed the first, and a zero difference comes back as an empty string.
/// </summary>
internal class SubtractDigitStrings
{
	public static string SubtractDigitStrings2(string x, string y)
	{
		string ret = "";
		x = DigitCodec.TrimLeadingCharacters(x);
		y = DigitCodec.TrimLeadingCharacters(y);
		if (DigitCodec.CompareNumericStrings(y, x) > 0)
			throw(new CodecException(ResourceText.GetString(51592)));
		int xLength = x.Length;
		int yLength = y.Length;
		int length = xLength > yLength ? xLength : yLength;
		// Both operands are zero-padded to the same length so that every position has a pair of
		// digits.
		x = DigitCodec.PadLeftWithZeros(length, x);
		y = DigitCodec.PadLeftWithZeros(length, y);
		bool carry = false;
		for (int loop=length-1;loop>=0;loop--)
		{
			char z = x[loop];
			int num = int.Parse(z.ToString());
			char w = y[loop];
			int sub = int.Parse(w.ToString());
			if (carry)
				num--;
			int diff = num - sub;
			if (diff >= 0)
			{
				ret = diff.ToString() + ret;
				carry = false;
			}
			else
			{
				// Borrow case: "100" minus "001" gives 9, then 9 again with a borrow, then 0, so
				// "099" trims to "99".
				diff = 10 + num - sub;
				ret = diff.ToString() + ret;
				carry = true;
			}
		}
		if (carry == true)
			throw(new CodecException("Negative Calculation"));
		return(DigitCodec.TrimLeadingCharacters(ret));
	}
}
