
/// <summary>
/// One release of the bundle: its version string and its place in the release history.
/// </summary>
public class TrackedBundleVersionInfo
{
	public readonly string version;
	public readonly int versionCode;

	public TrackedBundleVersionInfo(string version, int versionCode)
	{
		this.version = version;
		this.versionCode = versionCode;
	}
}
