/// <summary>
/// Describes one in-app product: a name, an ID per store, a managed flag, a purchase callback,
/// display text and a price that starts empty rather than null.
/// </summary>
public class AVInAppID
{
	public string Name;

	public string iOSID;

	public string MacID;

	public string AndroidID;

	public string AmazonID;

	public string WindowsPhoneID;

	public bool Managed;

	public InAppBoughtFunction OnBought;

	public string Display;

	public string Price = string.Empty;
}
