/// <summary>
/// Number formatting for counters.
/// </summary>
public static class ConversionUtils
{
	/// <summary>
	/// Puts the separator between each group of three digits, e.g. 1234567 with "," gives
	/// "1,234,567"; a minus sign stays in front.
	/// </summary>
	public static string addSeparateCharToValue(int value, string separator)
	{
		string digits = System.Math.Abs((long)value).ToString();
		System.Text.StringBuilder builder = new System.Text.StringBuilder();

		for (int i = 0; i < digits.Length; i++)
		{
			if (i > 0 && (digits.Length - i) % 3 == 0)
			{
				builder.Append(separator);
			}
			builder.Append(digits[i]);
		}

		return value < 0 ? "-" + builder.ToString() : builder.ToString();
	}
}
