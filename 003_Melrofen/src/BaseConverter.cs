/*
 * Converts a decimal digit string into a base from 2 to 62 by dividing it repeatedly by the base.
 * Each remainder is one digit value, and the digits are written most significant first using
 * DigitToChar.
 */
using System.Collections;
using System.Text;

internal class BaseConverter
{
	
	public static string ConvertToBase(string x, int y)
	{
		if (y < DigitCodec.MinBase || y > DigitCodec.MaxBase)
			throw(new CodecException(ResourceText.GetString(51666)));
		
		string result = "";
		ArrayList remainders = new ArrayList();
		x = DigitCodec.TrimLeadingCharacters(x);
		string divisor = y.ToString();
		string remaining = x;
		string remainder;
		do
		{
			remaining = Splitter.Divide(remaining, divisor, out remainder);
			remainders.Add(remainder);
		} while (remaining.Length > 0);

		StringBuilder builder = new StringBuilder();
		// Remainders come least significant first, so they are read backwards; a remainder of 15
		// becomes 'F'.
		for (int loop=remainders.Count-1;loop>=0;loop--)
		{
			string digits = (string)remainders[loop];
			digits = DigitCodec.EnsureNonEmpty(digits);
			int value = int.Parse(digits);
			char character = DigitCodec.DigitToChar(value);
			builder.Append(character);
		}
		result = builder.ToString();
		return(DigitCodec.TrimLeadingCharacters(result));
	}
}
