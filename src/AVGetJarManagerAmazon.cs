/// <summary>
/// Subclass chosen by the singleton for Amazon builds; its MakePurchase takes no action.
/// </summary>
public class AVGetJarManagerAmazon : AVGetJarManager
{
	public override void MakePurchase(int index)
	{
	}
}
