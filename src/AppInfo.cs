/// <summary>
/// Holds a version code as one mutable static integer.
/// </summary>
public class AppInfo
{
	/// <summary>
	/// Neither const nor readonly, so Player.ResetStatics restores this first value on each start.
	/// </summary>
	public static int VersionCode = 1;
}
