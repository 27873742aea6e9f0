using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the menus as a stack: showing a menu hides the one under it, and popping the top shows the
/// one under it again. Popping the last menu quits. The back key goes to the top menu.
/// </summary>
public class NMenuManager : MonoBehaviour
{
	/// <summary>
	/// An x position that puts a panel just off the screen.
	/// </summary>
	public const float TabXOffscreenOffset = 800f;

	private const float MissionTabsHideTime = 0.4f;

	public static NMenuManager Manager;

	public MenuMain MainMenu;
	public MenuCostume CostumeMenu;
	public MenuMissions MissionsMenu;
	public MenuAchievements AchievementsMenu;
	public MenuPromotion PromotionMenu;
	public BarbarianInfoPanel EasterBunnyInfoMenu;
	public MenuDayPromo FootballMenu;
	public MenuDayPromo LoveMenu;
	public MenuDayPromo EasterMenu;
	public IMenu StoreMenu;
	public IMenu OptionsMenu;
	public IMenu DailyTaskMenu;
	public IMenu Xmas12DaysMenu;
	public IMenu WhatsNewMenu;
	public IMenu MoreCoinsMenu;

	public csTempleRun TempleRun;
	public UILabel CoinLabel;
	public GameObject MissionTabs;

	private readonly Stack<IMenu> m_Menus = new Stack<IMenu>();

	public bool MissionsAnimating { get; private set; }

	/// <summary>
	/// The menus on the stack, top first.
	/// </summary>
	public IMenu[] Menus
	{
		get { return m_Menus.ToArray(); }
	}

	void Start()
	{
		Manager = this;
		PlayerData.LoadAll();
		UpdateMenuCoinDisplay();
		PushMenu(MainMenu);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && m_Menus.Count > 0)
		{
			m_Menus.Peek().OnBackButtonPressed();
		}
	}

	private void PushMenu(IMenu menu)
	{
		if (m_Menus.Count > 0)
		{
			m_Menus.Peek().Hide();
		}
		m_Menus.Push(menu);
		menu.Show();
	}

	public void PopMenu()
	{
		PopMenu(true);
	}

	/// <summary>
	/// Hides and removes the top menu; with showPrevious the one under it is shown again. With no
	/// menu left the game quits.
	/// </summary>
	public void PopMenu(bool showPrevious)
	{
		if (m_Menus.Count > 0)
		{
			m_Menus.Pop().Hide();
		}
		if (m_Menus.Count == 0)
		{
			Application.Quit();
		}
		else if (showPrevious)
		{
			m_Menus.Peek().Show();
		}
	}

	/// <summary>
	/// Takes the price from the player's coins when they cover it; otherwise takes nothing and
	/// opens the more-coins panel.
	/// </summary>
	public SpendType CanSpendAmountAndPurchase(int price)
	{
		if (PlayerData.Coins >= price)
		{
			PlayerData.Coins -= price;
			GameData.CoinsToSpend = PlayerData.Coins;
			PlayerData.SaveAll();
			UpdateMenuCoinDisplay();
			return SpendType.Succeeded;
		}
		PushMenu(MoreCoinsMenu);
		return SpendType.NotEnoughCoins;
	}

	public void UpdateMenuCoinDisplay()
	{
		CoinLabel.text = PlayerData.Coins.ToString("N0");
	}

	/// <summary>
	/// Hides the menus and starts a run.
	/// </summary>
	public void PlayGame()
	{
		while (m_Menus.Count > 0)
		{
			m_Menus.Pop().Hide();
		}
		TempleRun.StartNewGame();
	}

	/// <summary>
	/// Slides the mission tabs off the screen; MissionsAnimating is true while they move.
	/// </summary>
	public IEnumerator AnimateHideMissionTabs()
	{
		MissionsAnimating = true;
		AVUtility.TweenPositionEaseInOut(MissionTabs, MissionTabsHideTime, new Vector3(TabXOffscreenOffset, 0f, 0f));
		yield return new WaitForSeconds(MissionTabsHideTime);
		MissionsAnimating = false;
	}

	public MenuCostume GetCostumeMenu()
	{
		return CostumeMenu;
	}

	public MenuPromotion GetPromoMenu()
	{
		return PromotionMenu;
	}

	public void DisplayCostumePanel()
	{
		PushMenu(CostumeMenu);
	}

	/// <summary>
	/// Opens the costume menu on the costume at this carousel index.
	/// </summary>
	public void DisplayCostumePanel(int skin)
	{
		PushMenu(CostumeMenu);
		CostumeMenu.ForceSkinSelect(skin);
	}

	public void DisplayMissionsMenu()
	{
		PushMenu(MissionsMenu);
	}

	public void DisplayAchievementsMenu()
	{
		PushMenu(AchievementsMenu);
	}

	public void DisplayPromotionMenu()
	{
		PushMenu(PromotionMenu);
	}

	public void DisplayEasterBunnyInfoMenu()
	{
		PushMenu(EasterBunnyInfoMenu);
	}

	public void DisplayFootballMenu()
	{
		PushMenu(FootballMenu);
	}

	public void Display7DaysLoveMenu()
	{
		PushMenu(LoveMenu);
	}

	public void Display7DaysEasterMenu()
	{
		PushMenu(EasterMenu);
	}

	public void DisplayStoreMenu()
	{
		PushMenu(StoreMenu);
	}

	public void DisplayOptionsMenu()
	{
		PushMenu(OptionsMenu);
	}

	public void DisplayDailyTaskMenu()
	{
		PushMenu(DailyTaskMenu);
	}

	public void DisplayXmas12DaysMenu()
	{
		PushMenu(Xmas12DaysMenu);
	}

	public void DisplayWhatsNew()
	{
		PushMenu(WhatsNewMenu);
	}

	public void DisplayMoreCoinsWithResourcesPack()
	{
		PushMenu(MoreCoinsMenu);
	}
}
