/*
 * Holds a bundle identifier, fixed version entries that each have a name and a rising index, and a
 * history list built for each instance.
 */
using System.Collections;

public class TrackedBundleVersion
{

	public static readonly string bundleIdentifier = "com.synelio.ookkorally";

	public static readonly TrackedBundleVersionInfo	Version_0_9_3 = new TrackedBundleVersionInfo("0.9.3",0);
	public static readonly TrackedBundleVersionInfo	Version_0_9_4 = new TrackedBundleVersionInfo("0.9.4",1);
	public static readonly TrackedBundleVersionInfo	Version_0_9_5 = new TrackedBundleVersionInfo("0.9.5",2);
	public static readonly TrackedBundleVersionInfo	Version_1_0_0 = new TrackedBundleVersionInfo("1.0.0",3);

	public ArrayList 					history = new ArrayList();
	/// <summary>
	/// current is a separate object with the same values as Version_1_0_0, and the constructor
	/// appends it last, after the three older entries, so history runs from oldest to newest.
	/// </summary>
	public TrackedBundleVersionInfo		current = new TrackedBundleVersionInfo("1.0.0",3);

	public TrackedBundleVersion ()
	{

		//履歴に追加
		history.Add(Version_0_9_3);
		history.Add(Version_0_9_4);
		history.Add(Version_0_9_5);

		//現行バージョン
		history.Add(current);
	}
}
