using System.Globalization;

public static class StringHelpers
{
	/// <summary>
	/// Money as shown on the meters and labels: two decimals, e.g. 2.5 gives "2.50".
	/// </summary>
	public static string ToStringF2(this float value)
	{
		return value.ToString("F2", CultureInfo.InvariantCulture);
	}
}
