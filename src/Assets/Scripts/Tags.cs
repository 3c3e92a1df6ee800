/// <summary>
/// String constants for the Gate and Zone tag names, so callers compare against a single spelling.
/// </summary>
public class Tags
{
	public static readonly string Gate = "Gate";
	public static readonly string Zone = "Zone";
}
