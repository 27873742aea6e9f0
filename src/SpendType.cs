/// <summary>
/// What NMenuManager.CanSpendAmountAndPurchase did.
/// </summary>
public enum SpendType
{
	Succeeded,
	NotEnoughCoins
}
