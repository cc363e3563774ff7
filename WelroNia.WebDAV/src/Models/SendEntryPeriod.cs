namespace WelroNia.WebDAV.Models
{
	/// <summary>
	/// How long a sent link stays valid; Empty leaves it to the server.
	/// </summary>
	public enum SendEntryPeriod
	{
		Empty,
		Day,
		Week,
		Month,
		HalfAYear,
		Year
	}
}
