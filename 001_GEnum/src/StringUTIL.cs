/// <summary>
/// Passes a composite format string and its arguments straight to string.Format.
/// </summary>
public static class StringUTIL
{
	public static string Format(string format, params object[] args)
	{
		return string.Format(format, args);
	}
}
