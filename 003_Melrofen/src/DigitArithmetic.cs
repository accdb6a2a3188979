/*
 * Works on decimal digit strings. AddDigitStrings does long multiplication: it multiplies the
 * longer operand by each digit of the shorter one with IntToDigitString, pads each partial product
 * by its place with ShiftLeft, and combines the partials through Joiner.Add.
 */
using System.Text;

internal class DigitArithmetic
{
	public static string AddDigitStrings(string x, string y)
	{
		char z;
		int ny;
		string sep = y;
		int backpfac;

		x = DigitCodec.TrimLeadingCharacters(x);
		y = DigitCodec.TrimLeadingCharacters(y);

		// Swapping makes y the shorter operand, so fewer partial products are built.
		if ( x.Length < y.Length)
		{
			sep = x;
			x = y;
			y = sep;
		}
		
		int count = y.Length;
		string[] mult = new string[count];
		for (int loop=0;loop<count;loop++)
		{
			z = y[loop];
			ny = int.Parse(z.ToString());
			string newnum = IntToDigitString(x, ny);
			// For "12" times "34", digit 3 gives "36", which is shifted one place to "360"; digit
			// 4 gives "48" unshifted.
			backpfac = count - (loop+1);
			newnum = ShiftLeft(newnum, backpfac);
			mult[loop] = newnum;
		}
		string result = "";
		for (int loop=0;loop<count;loop++)
		{
			result = Joiner.Add(result, mult[loop]);
		}

		return(DigitCodec.TrimLeadingCharacters(result));
	}

	public static string IntToDigitString(string x, int y)
	{
		// Zero returns the empty string, which these routines treat as zero; one returns x without
		// trimming it.
		if (y == 0)
			return("");
		if (y == 1)
			return(x);
		if (y<0 || y>9)
			throw(new CodecException("Invalid multiplication value"));
		StringBuilder builder = new StringBuilder();
		int carry=0;

		x = DigitCodec.TrimLeadingCharacters(x);
		for (int ndone=x.Length-1;ndone>=0;ndone--)
		{
			char thisChar = x[ndone];
			int nthis = int.Parse(thisChar.ToString());
			int value = nthis * y;
			if (carry>0)
				value+=carry;
			// The carry is at most 8, because 9*9+8 is 89; "47" times 3 produces digit 1, then
			// digit 4 with carry 1, giving "141".
			if (value>=10)
			{
				carry = value / 10;
				value = value % 10;
			}
			else
			{
				carry = 0;
			}
			builder.Insert(0, value.ToString());
		}
		if (carry>0)
			builder.Insert(0, carry.ToString());
		return(DigitCodec.TrimLeadingCharacters(builder.ToString()));
	}

	private static string ShiftLeft(string x, int n)
	{
		if (n<0)
			throw(new CodecException("Invalid shift parameter"));

		StringBuilder builder = new StringBuilder(x);
		for (int loop=0;loop<n;loop++)
			builder.Append('0');
		return(builder.ToString());
	}
}
