// Stand-in for the app-info native plug-ins: the installed app's bundle id, as the host sets it.
public class AppInfoIOS
{
	public static string bundleIDSetting = string.Empty;
	public static readonly AppInfoIOS current = new AppInfoIOS();

	public string bundleID { get { return bundleIDSetting; } }
}

public class AppInfoAndroid
{
	public static string bundleIDSetting = string.Empty;
	public static readonly AppInfoAndroid current = new AppInfoAndroid();

	public string bundleID { get { return bundleIDSetting; } }
}
