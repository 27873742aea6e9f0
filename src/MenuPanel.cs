using UnityEngine;

/// <summary>
/// A menu with no back handler of its own (the store, options and other plain panels, and the 7-day
/// promotions): the Back key pops it, so the menu under it shows again.
/// </summary>
public class MenuPanel : IMenu
{
	public override void OnBackButtonPressed()
	{
		NMenuManager.Manager.PopMenu();
	}
}
