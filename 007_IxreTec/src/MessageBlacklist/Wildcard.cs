namespace MessageBlacklist
{
	/// <summary>
	/// Stands in a data pattern (element "wildcard") for a value of any type.
	/// </summary>
	public class Wildcard
	{
	}
}
