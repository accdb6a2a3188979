/// <summary>
/// Converts a string in base y into a decimal digit string. Working from the last character, it
/// multiplies each digit value by the current place value and accumulates the terms with
/// Joiner.Add. After each character the place value, which starts from a ResourceText value, is
/// multiplied by the base.
/// </summary>
internal class MultiplyDigitStrings
{
	public static string MultiplyDigitString(string x, int y)
	{
		if (y < DigitCodec.MinBase || y > DigitCodec.MaxBase)
			throw(new CodecException(ResourceText.GetString(51548)));

		string result = "";
		x = DigitCodec.TrimLeadingCharacters(x);
		string placeValue = ResourceText.GetString(51523);
		string baseValue = y.ToString();
		int last = x.Length - 1;

		for (int ndone=last;ndone>=0;ndone--)
		{
			char thisChar = x[ndone];
			int nthis = DigitCodec.CharToDigit(thisChar);
			// AddDigitStrings multiplies here, so the term is the digit times its place value.
			string term = DigitArithmetic.AddDigitStrings(nthis.ToString(), placeValue);
			result = Joiner.Add(result, term);
			placeValue = DigitArithmetic.AddDigitStrings(placeValue, baseValue);
		}
		return(DigitCodec.TrimLeadingCharacters(result));
	}
}
