/// <summary>
/// Holds the app-wide Language enum, whose only value is English.
/// </summary>
public static class ApplicationGlobals
{
	public enum Language
	{
		English = 0,
	}
}
