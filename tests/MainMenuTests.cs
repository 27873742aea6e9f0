using System;
using UnityEngine;
using Xunit;

public class MainMenuTests : SceneTest
{
	[Fact]
	public void StartsOnTheMainMenuWithTheExpiredPromotionsHidden()
	{
		PlayerData.ShowingNewMissionTag = true;
		PlayerData.SaveAll();
		SaleManager.SaleDays = new DayOfWeek[0];
		Start();

		string screen = Run();
		Assert.Contains("menus: MainMenu" + Environment.NewLine, screen);
		Assert.False(Scene.MainMenu.CupidButtonParentObject.activeInHierarchy);
		Assert.False(Scene.MainMenu.EasterButtonParentObject.activeInHierarchy);
		Assert.False(Scene.MainMenu.FootballerButtonParentObject.activeInHierarchy);
		Assert.True(Scene.MainMenu.MissionAlert.gameObject.activeInHierarchy);
		Assert.False(Scene.MainMenu.DailyTaskAlert.gameObject.activeInHierarchy);
		Assert.False(Scene.MainMenu.StoreAlert.gameObject.activeInHierarchy);
		Assert.Contains("TapToPlayLabel: TAP SCREEN TO PLAY!", screen);
	}
}
