/*
 * Creates each root object through Add, which leaves it inactive and records it, fills the menus'
 * fields with the built objects through Link and Under, and only at the end of Build activates the
 * recorded roots in the order they were made. Menu moves a new menu's existing children under its
 * Panel and hides that panel, so every menu starts closed. Link destroys the blank object a field
 * started with before pointing the field at the built one. BuildObjects depends on order, because
 * data objects and menus that others link to must exist first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds in code the scene that Unity would load: one object per menu and manager, the links
/// between them, and the child objects the code looks up. Each object is made inactive, wired,
/// then woken, as Unity wakes a loaded scene. The engine stand-in gives every field left unset a
/// blank object named after it.
/// </summary>
public class Scene
{
	public NMenuManager Manager;
	public DayPromoData FootballDaysData;
	/// <summary>
	/// These two menus are not linked into the manager by BuildObjects; these fields are the
	/// scene's handles to them.
	/// </summary>
	public MenuMysteryBox MysteryBoxMenu;
	public MenuOfferWall OfferWallMenu;

	/// <summary>
	/// Every object made by Add, in creation order; Build activates exactly these, while objects
	/// made with new GameObject elsewhere follow their parent's state.
	/// </summary>
	readonly List<GameObject> m_Roots = new List<GameObject>();

	public MenuMain MainMenu { get { return Manager.MainMenu; } }
	public MenuCostume CostumeMenu { get { return Manager.CostumeMenu; } }
	public GranRunCharacters Characters { get { return CostumeMenu.Characters; } }
	public MenuMissions MissionsMenu { get { return Manager.MissionsMenu; } }
	public MenuAchievements AchievementsMenu { get { return Manager.AchievementsMenu; } }
	public MenuPromotion PromotionMenu { get { return Manager.PromotionMenu; } }
	public BarbarianInfoPanel EasterBunnyInfoMenu { get { return Manager.EasterBunnyInfoMenu; } }

	public static Scene Build()
	{
		Scene scene = new Scene();
		scene.BuildObjects();
		// Activation comes only after all wiring, so no component wakes while its fields still
		// point at blank objects.
		foreach (GameObject root in scene.m_Roots) root.SetActive(true);
		return scene;
	}

	T Add<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		// The object is made inactive before the component is added, so the component does not
		// wake until Build activates the root.
		go.SetActive(false);
		m_Roots.Add(go);
		return go.AddComponent<T>();
	}

	/// <summary>A menu: what its fields were given goes under its Panel, which starts hidden.</summary>
	T Menu<T>(string name) where T : IMenu
	{
		T menu = Add<T>(name);
		// The children present at this point are the blank objects given to the menu's fields;
		// each one except the Panel itself is moved under the Panel, so hiding the Panel hides
		// them all, along with anything parented under them later.
		foreach (Transform child in menu.transform)
		{
			if (child.gameObject != menu.Panel) child.parent = menu.Panel.transform;
		}
		menu.Panel.SetActive(false);
		return menu;
	}

	/// <summary>Puts value in a field, dropping the blank object the field was given.</summary>
	static void Link<T>(ref T field, T value) where T : Component
	{
		// Nothing is destroyed when the field already sits on value's object, and a null field is
		// simply set. For example, Manager.MainMenu starts on a blank object, which is destroyed
		// when the built main menu is linked in.
		if (field != null && field.gameObject != value.gameObject) UnityEngine.Object.Destroy(field.gameObject);
		field = value;
	}

	/// <summary>
	/// Reparents each child's transform under parent in argument order, replacing any earlier
	/// parent.
	/// </summary>
	static void Under(Component parent, params Component[] children)
	{
		foreach (Component child in children) child.transform.parent = parent.transform;
	}

	static void Under(GameObject parent, params Component[] children) { Under(parent.transform, children); }

	void BuildObjects()
	{
		// The manager comes first because every Link below writes into its fields, and
		// FootballDaysData comes before the main and costume menus that link to it.
		Manager = Add<NMenuManager>("MenuManager");
		Add<AudioManager>("AudioManager");
		Add<InputManager>("InputManager");
		FootballDaysData = Add<DayPromoData>("FootballDaysData");

		Link(ref Manager.MainMenu, BuildMainMenu());
		Link(ref Manager.CostumeMenu, BuildCostumeMenu());
		Link(ref Manager.MissionsMenu, BuildMissionsMenu());
		Link(ref Manager.AchievementsMenu, BuildAchievementsMenu());
		// Built only after the costume menu is linked, since BuildPromotionMenu reads CostumeMenu
		// back through the manager.
		Link(ref Manager.PromotionMenu, BuildPromotionMenu());
		Link(ref Manager.EasterBunnyInfoMenu, Menu<BarbarianInfoPanel>("EasterBunnyInfoMenu"));
		// Set after the Link above, because the property reads the menu from the manager.
		EasterBunnyInfoMenu.costumeName = "EasterBunny";
		EasterBunnyInfoMenu.shouldShowBunnyInfo = true;
		Link(ref Manager.FootballMenu, DayPromoMenu("FootballMenu", GranRunCharacters.CharacterNames.Footballer));
		Link(ref Manager.LoveMenu, DayPromoMenu("LoveMenu", GranRunCharacters.CharacterNames.Cupid));
		Link(ref Manager.EasterMenu, DayPromoMenu("EasterMenu", GranRunCharacters.CharacterNames.EasterBunny));
		Link(ref Manager.StoreMenu, Menu<MenuPanel>("StoreMenu"));
		Link(ref Manager.OptionsMenu, Menu<MenuPanel>("OptionsMenu"));
		Link(ref Manager.DailyTaskMenu, Menu<MenuPanel>("DailyTaskMenu"));
		Link(ref Manager.Xmas12DaysMenu, Menu<MenuPanel>("Xmas12DaysMenu"));
		Link(ref Manager.WhatsNewMenu, Menu<MenuPanel>("WhatsNewMenu"));
		Link(ref Manager.MoreCoinsMenu, Menu<MenuPanel>("MoreCoinsMenu"));
		Link(ref Manager.TempleRun, Add<csTempleRun>("TempleRun"));
		// The costume menu's football field then holds the same MenuDayPromo as the manager's
		// FootballMenu, and the blank object it started with is dropped.
		Link(ref CostumeMenu.footballMenu, Manager.FootballMenu);
		MysteryBoxMenu = BuildMysteryBoxMenu();
		OfferWallMenu = BuildOfferWallMenu();
		// Under the missions panel, the mission tabs show and hide with that menu.
		Manager.MissionTabs.transform.parent = MissionsMenu.Panel.transform;
	}

	MenuDayPromo DayPromoMenu(string name, GranRunCharacters.CharacterNames character)
	{
		MenuDayPromo menu = Menu<MenuDayPromo>(name);
		menu.Character = character;
		return menu;
	}

	MenuMain BuildMainMenu()
	{
		MenuMain menu = Menu<MenuMain>("MainMenu");
		// The main and costume menus share one DayPromoData object, the FootballDaysData root.
		Link(ref menu.footballDaysData, FootballDaysData);
		Under(menu.TitleParentObject, menu.TitleSprite, menu.SubtitleSprite, menu.LogoButtonHandler);
		Under(menu.ButtonsParent, menu.DailyTaskButton, menu.MissionsButton, menu.MoreCoinsButton, menu.OptionsButton, menu.StoreButton, menu.PlayButton);
		Under(menu.StoreButton, menu.StoreAlert);
		Under(menu.MissionsButton, menu.MissionAlert);
		Under(menu.DailyTaskButton, menu.DailyTaskAlert);
		Under(menu.XmasButtonParentObject, menu.Xmas12DaysButtonHandler, menu.XmasDaysRemainingLabel);
		Under(menu.CupidButtonParentObject, menu.Cupid7DaysButtonHandler, menu.CupidDaysRemainingLabel);
		Under(menu.EasterButtonParentObject, menu.Easter7DaysButtonHandler, menu.EasterDaysRemainingLabel);
		Under(menu.FootballerButtonParentObject, menu.Footballer7DaysButtonHandler, menu.FootballerDaysRemainingLabel);
		// All three alert sprites get the same sprite name, so ScreenText lists each of them as
		// alert.
		menu.StoreAlert.spriteName = menu.MissionAlert.spriteName = menu.DailyTaskAlert.spriteName = "alert";
		menu.TapToPlayLabel.text = "TAP SCREEN TO PLAY!";
		// The logo wobble scales from 1 to 1.2 over half a second; it starts disabled, so it
		// neither runs nor shows as moving until it is enabled.
		TweenScale wobble = menu.LogoButtonHandler.gameObject.AddComponent<TweenScale>();
		wobble.from = Vector3.one;
		wobble.to = new Vector3(1.2f, 1.2f, 1.2f);
		wobble.duration = 0.5f;
		wobble.enabled = false;
		Link(ref menu.wobbleTween, wobble);
		return menu;
	}

	MenuCostume BuildCostumeMenu()
	{
		MenuCostume menu = Menu<MenuCostume>("CostumeMenu");
		GranRunCharacters characters = menu.Characters;
		Link(ref menu.dayPromoData, FootballDaysData);
		// The characters object goes under PanelParent with the name and description widgets, so
		// its costume models hide with the panel.
		Under(menu.PanelParent, menu.NameLabel, menu.DescLabel, menu.LeftArrowHandler, menu.RightArrowHandler, menu.PadlockSprite, menu.SelectionDotGrid, characters);
		Under(menu.BottomButtonParent, menu.BackButtonHandler, menu.BuyButtonHandler, menu.MoreGamesHandler, menu.MoneyParent.transform, menu.ResourcesPackLabel);
		Under(menu.BuyButtonHandler, menu.BuyButtonSprite, menu.ButtonLabel);
		Under(menu.MoneyParent, menu.CoinLabel);
		GameObject dot = new GameObject("Dot");
		dot.transform.parent = menu.SelectionDotGrid.transform;
		menu.SelectionDots.Add(dot.AddComponent<UISprite>());
		return menu;
	}

	MenuMissions BuildMissionsMenu()
	{
		MenuMissions menu = Menu<MenuMissions>("MissionsMenu");
		Under(menu.ButtonParentObject, menu.BackButton, menu.AchievementsButton, menu.PlayButton);
		return menu;
	}

	MenuAchievements BuildAchievementsMenu()
	{
		MenuAchievements menu = Menu<MenuAchievements>("AchievementsMenu");
		Under(menu.ButtonParentObject, menu.BackButton, menu.GameCenterButton);
		menu.GameCenterButton.gameObject.AddComponent<UIImageButton>();
		AchievementData.Achievement[] data = AchievementData.Achievements;
		// One tab per achievement, eight with the current list, named Achievement0 to
		// Achievement7; each tab gets an icon sprite and Title and Desc labels filled from the
		// data, and its record sets only ParentObject.
		menu.Achievements = new MenuAchievements.AchievementTab[data.Length];
		for (int i = 0; i < data.Length; i++)
		{
			GameObject tab = new GameObject("Achievement" + i);
			tab.transform.parent = menu.ScrollPanel.transform;
			new GameObject("AchievementIcon", typeof(UISprite)).transform.parent = tab.transform;
			UILabel title = new GameObject("Title", typeof(UILabel)).GetComponent<UILabel>();
			UILabel desc = new GameObject("Desc", typeof(UILabel)).GetComponent<UILabel>();
			Under(tab, title, desc);
			title.text = data[i].Title;
			desc.text = data[i].Description;
			menu.Achievements[i] = new MenuAchievements.AchievementTab { ParentObject = tab };
		}
		return menu;
	}

	MenuPromotion BuildPromotionMenu()
	{
		MenuPromotion menu = Menu<MenuPromotion>("PromotionMenu");
		Link(ref menu.menuCostume, CostumeMenu);
		Under(menu.ScaleParent, menu.ButtonBuyCharacter, menu.ButtonLater, menu.ButtonPromotionButton);
		Under(menu.ButtonBuyCharacter, menu.coinButton.transform, menu.equipButton.transform);
		Under(menu.coinButton, menu.characterPrice);
		// The promotion targets Panda, enum value 5, and is switched on; IsPromoCostume in
		// GranRunCharacters compares this id with the costume menu's selected skin.
		menu.costumeID = (int)GranRunCharacters.CharacterNames.Panda;
		menu.isSpecialEnabled = true;
		return menu;
	}

	MenuMysteryBox BuildMysteryBoxMenu()
	{
		MenuMysteryBox menu = Menu<MenuMysteryBox>("MysteryBoxMenu");
		Under(menu.ScaleParent, menu.ballObject, menu.tokenButton, menu.popupScreen.transform);
		Under(menu.popupScreen, menu.rewardLabel, menu.collectableLabel, menu.sparkle, menu.closeScreen);
		// The ball is given empty clips under the names Play, FastPlay and Idle.
		foreach (string clip in new[] { "Play", "FastPlay", "Idle" }) menu.ballObject.AddClip(new AnimationClip(), clip);
		menu.rewardObject = new GameObject[8];
		// Eight reward objects under the popup, each named from the RewardType value of its index
		// plus Reward.
		for (int i = 0; i < menu.rewardObject.Length; i++) menu.rewardObject[i] = Child(menu.popupScreen, ((MenuMysteryBox.RewardType)i).ToString() + "Reward");
		menu.characterTokenObjects = new GameObject[MenuMysteryBox.characterTypes.Length];
		// One token object per entry of characterTypes, named with that entry plus Token.
		for (int i = 0; i < menu.characterTokenObjects.Length; i++) menu.characterTokenObjects[i] = Child(menu.popupScreen, MenuMysteryBox.characterTypes[i] + "Token");
		return menu;
	}

	MenuOfferWall BuildOfferWallMenu()
	{
		MenuOfferWall menu = Menu<MenuOfferWall>("OfferWallMenu");
		Under(menu.ButtonParentObject, menu.BackButton);
		Under(menu.ScrollAnimatorParent, menu.ScrollPanel.transform);
		Under(menu.ScrollPanel, menu.ScrollTable);
		menu.ScrollPanel.AddComponent<UIPanel>();
		menu.ScrollPanel.AddComponent<UIDraggablePanel>();
		// The Prefabs holder is made after Menu has run, so it stays directly under the menu
		// object rather than its Panel; it is deactivated itself, which keeps the tile templates
		// out of Find and ScreenText.
		GameObject prefabs = Child(menu.gameObject, "Prefabs");
		prefabs.SetActive(false);
		menu.CoinOfferTilePrefab = OfferTile(prefabs, "CoinOfferTile");
		menu.GemOfferTilePrefab = OfferTile(prefabs, "GemOfferTile");
		menu.RandomOfferTilePrefab = OfferTile(prefabs, "RandomOfferTile");
		return menu;
	}

	/// <summary>An offer tile prefab: kept under an inactive holder, as a prefab is not in the scene.</summary>
	static GameObject OfferTile(GameObject holder, string name)
	{
		GameObject tile = Child(holder, name);
		OfferWallSlot slot = tile.AddComponent<OfferWallSlot>();
		tile.AddComponent<ButtonEventHandler>();
		slot.IconHolder.AddComponent<UITexture>();
		// The icon holder gets a UITexture and starts hidden.
		slot.IconHolder.SetActive(false);
		return tile;
	}

	static GameObject Child(GameObject parent, string name)
	{
		// Unlike Add, the child is not recorded as a root and is created active, so its visibility
		// follows its parent.
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
}
