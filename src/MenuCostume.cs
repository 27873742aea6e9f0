/*
 * Drives the costume carousel screen, where the player browses the character prefabs in a fixed
 * order and buys, unlocks or equips the one in the centre. Arrow buttons, arrow keys and swipes
 * all go through MoveCurrentSkin. That method arranges the previous, current and next characters
 * plus one incoming character, refreshes the labels and buy button, and starts the CycleCharacters
 * coroutine. A shared `moving` counter blocks new moves while a slide is still running. The buy
 * button reads the same centred prefab. Depending on lock state and costume kind, it spends coins,
 * opens a promo or seasonal menu, requests an in-app purchase, or equips the costume, then
 * re-centres on the equipped skin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class MenuCostume : IMenu
{
	private const float CharacterSelectHeight = -150f;

	private const float CharacterSelectDistance = 190f;

	private const float CharacterSelectLargeSize = 1f;

	private const float CharacterSelectSmallSize = 0.35f;

	public GameObject BottomButtonParent;

	public GameObject PanelParent;

	public GameObject MoneyParent;

	public ButtonEventHandler BackButtonHandler;

	public ButtonEventHandler LeftArrowHandler;

	public ButtonEventHandler RightArrowHandler;

	public ButtonEventHandler BuyButtonHandler;

	public ButtonEventHandler MoreGamesHandler;

	private bool m_Animating;

	public UILabel NameLabel;

	public UILabel DescLabel;

	public UILabel ButtonLabel;

	public UILabel CoinLabel;

	public UILabel ResourcesPackLabel;

	public UISprite BuyButtonSprite;

	public DayPromoData dayPromoData;

	public MenuDayPromo footballMenu;

	public GranRunCharacters Characters;

	/// <summary>
	/// Character prefabs in carousel order, filled in Start or InitOrderedChars. Every index used
	/// by this class, including CurrentSelectedSkin and the selection dots, refers to this array.
	/// </summary>
	private GameObject[] OrderedCharacters;

	/// <summary>
	/// Index into OrderedCharacters of the centred character. It is not necessarily the equipped
	/// one.
	/// </summary>
	public int CurrentSelectedSkin;

	/// <summary>
	/// Count of running CycleCharacters coroutines. MoveCurrentSkin ignores input while it is above
	/// zero, so slides never overlap.
	/// </summary>
	private int moving;

	public UISprite PadlockSprite;

	/// <summary>
	/// Set by Show and cleared by Hide. It gates both keyboard and swipe navigation.
	/// </summary>
	private bool showing;

	public UIGrid SelectionDotGrid;

	/// <summary>
	/// Cutoff date for a seasonal offer, loaded by LoadData before each seasonal check in
	/// OnBuyButtonPress.
	/// </summary>
	private DateTime m_CurrentTimeStamp;

	public List<UISprite> SelectionDots = new List<UISprite>();

	public void Start()
	{
		BackButtonHandler.onTouchUpInside += OnBackButtonPress;
		LeftArrowHandler.onTouchUpInside += OnLeftArrowPress;
		RightArrowHandler.onTouchUpInside += OnRightArrowPress;
		BuyButtonHandler.onTouchUpInside += OnBuyButtonPress;
		MoreGamesHandler.onTouchUpInside += OnMoreGamesPress;
		// The ordered array must be filled before InitializeSelectionDots, which sizes the dot row
		// from its length.
		OrderedCharacters = Characters.GetOrderedCharacters();
		InitializeSelectionDots();
		AVInAppUnity.Football7DaysPurchase.OnBought += OnBuyNowPurchaseBought;
	}

	/// <summary>
	/// Runs when the seven-day footballer purchase completes. It records and saves the purchase
	/// before unlocking the character in the promo menu.
	/// </summary>
	private void OnBuyNowPurchaseBought()
	{
		dayPromoData.PurchaseMade();
		dayPromoData.SaveData();
		footballMenu.UnlockCharacter();
	}

	/// <summary>
	/// PlayerData.SkinSelected is treated as 1-based here. Only values 1 to Length are checked; for
	/// example, 3 looks up OrderedCharacters[2]. The match is made by character name, and anything
	/// outside that range returns false.
	/// </summary>
	public static bool HasFootballer()
	{
		MenuCostume costumeMenu = NMenuManager.Manager.GetCostumeMenu();
		if (PlayerData.SkinSelected <= costumeMenu.GetOrderedCharacters().Length && PlayerData.SkinSelected - 1 >= 0)
		{
			GranRunCharacters.CharacterData characterDataForPrefab = costumeMenu.Characters.GetCharacterDataForPrefab(costumeMenu.GetOrderedCharacters()[PlayerData.SkinSelected - 1]);
			return characterDataForPrefab.Name == costumeMenu.Characters.Footballer.Name;
		}
		return false;
	}

	public void InitOrderedChars()
	{
		OrderedCharacters = Characters.GetOrderedCharacters();
	}

	public GameObject[] GetOrderedCharacters()
	{
		return OrderedCharacters;
	}

	/// <summary>
	/// Clones the first dot until there is one dot per character, so at least one dot must already
	/// exist in SelectionDots. Extra dots are kept if there are more dots than characters.
	/// </summary>
	private void InitializeSelectionDots()
	{
		int num = OrderedCharacters.Length - SelectionDots.Count;
		for (int i = 0; i < num; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(SelectionDots[0].gameObject) as GameObject;
			gameObject.transform.parent = SelectionDots[0].transform.parent;
			gameObject.transform.localScale = SelectionDots[0].transform.localScale;
			SelectionDots.Add(gameObject.GetComponent<UISprite>());
		}
		for (int j = 0; j < SelectionDots.Count; j++)
		{
			// The zero padding gives "00Dot" to "09Dot" and then "10Dot", so the names stay in
			// numeric order when compared as text.
			SelectionDots[j].gameObject.name = ((j >= 10) ? string.Empty : "0") + j + "Dot";
		}
		// Shifts the grid left in proportion to the dot count so the row sits roughly centred; for
		// example, 12 dots give an x of -100.8.
		SelectionDotGrid.transform.localPosition = new Vector3((float)(-1 * SelectionDots.Count) * 8.4f, -190f, -500f);
		SelectionDotGrid.Reposition();
	}

	private void OnMoreGamesPress(object sender, EventArgs e)
	{
		MenuWebBranding.OpenBox10Link();
	}

	public override void Hide()
	{
		base.Hide();
		// Unsubscribing here pairs with the subscription in Show, so swipes reach this menu only
		// while it is shown.
		InputManager.Instance.TouchSwipe -= OnSwipe;
		showing = false;
	}

	public override void Show()
	{
		base.Show();
		// Deactivates every character first; DetectCurrentSkinForCharacterSelect then reactivates
		// only the ones around the equipped skin.
		Characters.Deactivate();
		StartCoroutine(AnimatedShow());
		DetectCurrentSkinForCharacterSelect();
		InputManager.Instance.TouchSwipe += OnSwipe;
		showing = true;
		// The more-games button is hidden each time the menu opens, even though its handler stays
		// wired.
		NGUITools.SetActive(MoreGamesHandler.gameObject, false);
	}

	private void Update()
	{
		if (showing)
		{
			if (Input.GetKeyDown(KeyCode.LeftArrow))
			{
				MoveCurrentSkin(CurrentSelectedSkin, false, false);
			}
			if (Input.GetKeyDown(KeyCode.RightArrow))
			{
				MoveCurrentSkin(CurrentSelectedSkin, true, false);
			}
		}
	}

	private void OnSwipe(object sender, InputManager.Swipe s)
	{
		if (showing)
		{
			if (s == InputManager.Swipe.Left)
			{
				// A left swipe advances to the next character, the same as the right arrow,
				// because the carousel slides leftwards.
				MoveCurrentSkin(CurrentSelectedSkin, true, false);
			}
			if (s == InputManager.Swipe.Right)
			{
				MoveCurrentSkin(CurrentSelectedSkin, false, false);
			}
		}
	}

	private void ResetUI()
	{
		// Places both panels at their off-screen start positions so AnimatedShow can tween them
		// in; AnimatedHide tweens back to these same positions.
		BottomButtonParent.transform.localPosition = new Vector3(0f, -240f, 0f);
		PanelParent.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, 30f, 0f);
	}

	public override void OnBackButtonPressed()
	{
		OnBackButtonPress(this, null);
	}

	private void OnBackButtonPress(object sender, EventArgs e)
	{
		AudioManager.PlayMenuForward();
		// The menu is popped only after the hide tween ends. If a show or hide animation is
		// already running, AnimatedHide does nothing and the menu stays.
		StartCoroutine(AnimatedHide(delegate
		{
			NMenuManager.Manager.PopMenu();
		}));
	}

	private void OnLeftArrowPress(object sender, EventArgs e)
	{
		MoveCurrentSkin(CurrentSelectedSkin, false, false);
	}

	private void OnRightArrowPress(object sender, EventArgs e)
	{
		MoveCurrentSkin(CurrentSelectedSkin, true, false);
	}

	/// <summary>
	/// Stores the timestamp in invariant culture so LoadData can parse it back the same way on any
	/// device locale.
	/// </summary>
	public void SaveData(string cutOffName)
	{
		PlayerPrefs.SetString(AVUtility.ScrambleStringFlip(cutOffName), m_CurrentTimeStamp.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	public void LoadData(string cutOffName)
	{
		// The PlayerPrefs key is derived from cutOffName by AVUtility.ScrambleStringFlip, and the
		// same call is used when saving.
		string @string = PlayerPrefs.GetString(AVUtility.ScrambleStringFlip(cutOffName), string.Empty);
		if (@string != string.Empty)
		{
			m_CurrentTimeStamp = DateTime.Parse(@string, CultureInfo.InvariantCulture);
		}
		else
		{
			// With no stored value, the timestamp falls back to DateTime.MinValue and is saved at
			// once. Any real date is then later than it, so the "after stored date" test in
			// OnBuyButtonPress passes.
			m_CurrentTimeStamp = DateTime.MinValue;
			SaveData(cutOffName);
		}
	}

	private void OnBuyButtonPress(object sender, EventArgs e)
	{
		// Acts on the centred character, not the equipped one. CurrentSelectedSkin must be a valid
		// index.
		GranRunCharacters.CharacterData characterDataForPrefab = Characters.GetCharacterDataForPrefab(OrderedCharacters[CurrentSelectedSkin]);
		if (Characters.IsCharacterLocked(characterDataForPrefab.ObjectData))
		{
			if (Characters.IsSpecialCostume(characterDataForPrefab.ObjectData))
			{
				if (Characters.IsSpecialXmasCostume(characterDataForPrefab.ObjectData))
				{
					AVMsgBox.Show("Special Costume", "This costume is no longer available to earn!");
				}
				else if (Characters.IsSpecialValentineCostume(characterDataForPrefab.ObjectData))
				{
					LoadData("CupidCutoffTimeStamp");
					// The seasonal menu opens only if today is on or before the season's cutoff
					// and strictly after the stored timestamp's date. Otherwise the costume is
					// reported as unavailable.
					if (DateTime.Now.Date <= MenuMain.cuttoffDateCupid && DateTime.Now.Date > m_CurrentTimeStamp.Date)
					{
						NMenuManager.Manager.Display7DaysLoveMenu();
					}
					else
					{
						AVMsgBox.Show("Special Costume", "This costume is no longer available to earn!");
					}
				}
				else if (Characters.IsSpecialEasterBunnyCostume(characterDataForPrefab.ObjectData))
				{
					LoadData("EasterBunnyCutoffTimeStamp");
					if (DateTime.Now.Date <= MenuMain.cuttoffDateEasterBunny && DateTime.Now.Date > m_CurrentTimeStamp.Date)
					{
						NMenuManager.Manager.Display7DaysEasterMenu();
					}
					else
					{
						AVMsgBox.Show("Special Costume", "This costume is no longer available to earn!");
					}
				}
				else if (Characters.IsSpecialFootballerCostume(characterDataForPrefab.ObjectData))
				{
					LoadData("FootballCutoffTimeStamp");
					// Unlike the other seasonal costumes, the footballer falls back to an in-app
					// purchase once outside the window, and OnBuyNowPurchaseBought unlocks it when
					// that purchase succeeds.
					if (DateTime.Now.Date <= MenuMain.cuttoffDateFootballer && DateTime.Now.Date > m_CurrentTimeStamp.Date)
					{
						NMenuManager.Manager.DisplayFootballMenu();
					}
					else
					{
						AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.Football7DaysPurchase);
					}
				}
				else
				{
					// Any other special costume is unlocked through the resources pack, so the
					// more-coins screen is opened and the source of the click is logged for
					// analytics.
					NMenuManager.Manager.DisplayMoreCoinsWithResourcesPack();
					Flurry.TrackEvent("OpenMoreCoins", "MenuCostume", "Location", "Special Costume Click", "Reason");
					GoogleAnalytics.TrackMoreCoinsScreenOpenLocation("Special Costume Click");
				}
			}
			else if (NMenuManager.Manager.GetPromoMenu().isSpecialEnabled && CurrentSelectedSkin == NMenuManager.Manager.GetPromoMenu().costumeID)
			{
				NMenuManager.Manager.DisplayPromotionMenu();
			}
			else if (NMenuManager.Manager.CanSpendAmountAndPurchase(Characters.GetPriceForPrefab(characterDataForPrefab.ObjectData)) == SpendType.Succeeded)
			{
				Flurry.TrackEvent("CharacterBought", characterDataForPrefab.Name, "Costume", PlayerData.NumTimesPlayedBracketed, "Total Runs");
				GoogleAnalytics.TrackEvent(GoogleAnalytics.CATEGORY_COSTUMESCREEN, "Bought Costume", characterDataForPrefab.Name);
				Characters.UnlockSkinAndSelect(characterDataForPrefab.ObjectData);
				// Re-centres on the newly selected skin so the labels switch to the equipped
				// state.
				DetectCurrentSkinForCharacterSelect();
			}
		}
		else if (Characters.GetPrefabForCurrentPlayerSkin() != characterDataForPrefab.ObjectData)
		{
			Flurry.TrackEvent("CharacterEquip", characterDataForPrefab.Name, "Costume");
			GoogleAnalytics.TrackEvent(GoogleAnalytics.CATEGORY_COSTUMESCREEN, "Equipped Costume", characterDataForPrefab.Name);
			Characters.UpdateSkinForSelectedPrefab(characterDataForPrefab.ObjectData);
			DetectCurrentSkinForCharacterSelect();
		}
	}

	private IEnumerator AnimatedShow()
	{
		ResetUI();
		// While this flag is set, AnimatedHide is skipped, so a back press during the entrance
		// tween is dropped.
		m_Animating = true;
		AVUtility.TweenPositionEaseInOut(PanelParent, TWEEN_POSITION_TIME, new Vector3(0f, 30f, 0f));
		AVUtility.TweenPositionEaseInOut(BottomButtonParent, TWEEN_POSITION_TIME, new Vector3(0f, 0f, 0f));
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);
		m_Animating = false;
	}

	private IEnumerator AnimatedHide(Action finishAction)
	{
		if (!m_Animating)
		{
			m_Animating = true;
			AVUtility.TweenPositionEaseInOut(PanelParent, TWEEN_POSITION_TIME, new Vector3(NMenuManager.TabXOffscreenOffset, 30f, 0f));
			AVUtility.TweenPositionEaseInOut(BottomButtonParent, TWEEN_POSITION_TIME, new Vector3(0f, -240f, 0f));
			yield return new WaitForSeconds(TWEEN_POSITION_TIME);
			// finishAction runs before the flag clears, so the action still sees the menu as
			// animating.
			finishAction();
			m_Animating = false;
		}
	}

	private void SetCostumeAsLockedNormal(int price)
	{
		NGUITools.SetActive(PadlockSprite.gameObject, true);
		NGUITools.SetActive(BuyButtonSprite.gameObject, true);
		NGUITools.SetActive(MoneyParent, true);
		NGUITools.SetActive(ResourcesPackLabel.gameObject, false);
		// "N0" formats with group separators and no decimals; for example, 12500 shows as "12,500"
		// in an English culture.
		CoinLabel.text = price.ToString("N0");
		ButtonLabel.text = "BUY";
	}

	private void SetCostumeAsLockedSpecial(string costumeDescription)
	{
		SetCostumeAsLockedSpecial(costumeDescription, false);
	}

	/// <summary>
	/// Special locked costumes show a text line instead of the coin price. The button reads
	/// "UNLOCK" unless isBuy is set, which only the footballer purchase case does.
	/// </summary>
	private void SetCostumeAsLockedSpecial(string costumeDescription, bool isBuy)
	{
		NGUITools.SetActive(PadlockSprite.gameObject, true);
		NGUITools.SetActive(BuyButtonSprite.gameObject, true);
		NGUITools.SetActive(ResourcesPackLabel.gameObject, true);
		MoneyParent.SetActive(false);
		if (isBuy)
		{
			ButtonLabel.text = "BUY";
		}
		else
		{
			ButtonLabel.text = "UNLOCK";
		}
		ResourcesPackLabel.text = costumeDescription;
	}

	/// <summary>
	/// Each reference is null-checked here, unlike the other state setters, so this one tolerates
	/// missing UI objects.
	/// </summary>
	private void SetCostumeAsEquipped()
	{
		if (PadlockSprite != null)
		{
			NGUITools.SetActive(PadlockSprite.gameObject, false);
		}
		if (BuyButtonSprite != null)
		{
			NGUITools.SetActive(BuyButtonSprite.gameObject, false);
		}
		if (ResourcesPackLabel != null)
		{
			NGUITools.SetActive(ResourcesPackLabel.gameObject, false);
		}
		if (MoneyParent != null)
		{
			MoneyParent.SetActive(false);
		}
		if (ButtonLabel != null)
		{
			ButtonLabel.text = "EQUIPPED";
		}
	}

	private void SetCostumeAsEquippable()
	{
		NGUITools.SetActive(PadlockSprite.gameObject, false);
		NGUITools.SetActive(BuyButtonSprite.gameObject, true);
		NGUITools.SetActive(ResourcesPackLabel.gameObject, false);
		MoneyParent.SetActive(false);
		ButtonLabel.text = "EQUIP";
	}

	public void DetectCurrentSkinForCharacterSelect()
	{
		// Centres the carousel on the equipped prefab without animation. The equipped prefab must
		// be present in OrderedCharacters, because MoveCurrentSkin indexes the array directly.
		CurrentSelectedSkin = Array.IndexOf(OrderedCharacters, Characters.GetPrefabForCurrentPlayerSkin());
		MoveCurrentSkin(CurrentSelectedSkin, true, true);
	}

	public void ForceSkinSelect(int skin)
	{
		CurrentSelectedSkin = skin;
		MoveCurrentSkin(CurrentSelectedSkin, true, true);
	}

	/// <summary>
	/// Fills only the dot at index; an index outside the list leaves every dot empty.
	/// </summary>
	private void SetSelectionDotsIndex(int index)
	{
		for (int i = 0; i < SelectionDots.Count; i++)
		{
			if (i == index)
			{
				SelectionDots[i].spriteName = "dot-filled";
			}
			else
			{
				SelectionDots[i].spriteName = "dot-empty";
			}
		}
	}

	public void UpdateCharacterSkin()
	{
		Characters.UpdateSkinForSelectedPrefab(OrderedCharacters[CurrentSelectedSkin]);
	}

	public void SetCostumeUnlocked()
	{
	}

	public void SetCostumePadlocked()
	{
	}

	private void SetCostumeLockState(int input)
	{
		if (input == 1)
		{
			SetCostumeUnlocked();
		}
		else
		{
			SetCostumePadlocked();
		}
	}

	/// <summary>
	/// Wraps an index into 0..Length-1 by repeated addition or subtraction; with 5 characters, -2
	/// becomes 3 and 6 becomes 1.
	/// </summary>
	private int RoundSkinIndex(int input)
	{
		while (input < 0)
		{
			input += OrderedCharacters.Length;
		}
		while (input >= OrderedCharacters.Length)
		{
			input -= OrderedCharacters.Length;
		}
		return input;
	}

	private bool IsCharacterLocked(GameObject characterPrefab)
	{
		return Characters.IsCharacterLocked(characterPrefab);
	}

	/// <summary>
	/// With left true the carousel advances to the next index; otherwise it goes back. With
	/// forceStop set, it only lays out the current character and refreshes the UI, without sliding
	/// or changing CurrentSelectedSkin.
	/// </summary>
	public void MoveCurrentSkin(int skinFrom, bool left, bool forceStop)
	{
		if (moving > 0)
		{
			return;
		}
		// With 5 characters, skinFrom 4 and left true, the previous is 3, the current is 4, the
		// next is 0 and the incoming is 1, which is two steps ahead in the direction of travel.
		GameObject gameObject = OrderedCharacters[RoundSkinIndex(skinFrom - 1)];
		GameObject gameObject2 = OrderedCharacters[skinFrom];
		GameObject gameObject3 = OrderedCharacters[RoundSkinIndex(skinFrom + 1)];
		GameObject gameObject4 = OrderedCharacters[RoundSkinIndex((!left) ? (skinFrom - 2) : (skinFrom + 2))];
		// Only these four prefabs stay active; every other character is deactivated so off-screen
		// ones don't render.
		foreach (GranRunCharacters.CharacterData character in Characters.Characters)
		{
			GameObject objectData = character.ObjectData;
			if (objectData != gameObject && objectData != gameObject2 && objectData != gameObject3 && objectData != gameObject4)
			{
				character.Deactivate();
			}
		}
		if (gameObject != null)
		{
			if (!gameObject.activeSelf)
			{
				NGUITools.SetActive(gameObject, true);
			}
			SetCharacterTick(gameObject);
			gameObject.transform.localPosition = new Vector3(-190f, -150f, 1f);
			gameObject.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
		}
		if (gameObject2 != null)
		{
			if (!gameObject2.activeSelf)
			{
				NGUITools.SetActive(gameObject2, true);
			}
			SetCharacterTick(gameObject2);
			gameObject2.transform.localPosition = new Vector3(0f, -150f, 1f);
			gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		if (gameObject3 != null)
		{
			if (!gameObject3.activeSelf)
			{
				NGUITools.SetActive(gameObject3, true);
			}
			SetCharacterTick(gameObject3);
			gameObject3.transform.localPosition = new Vector3(190f, -150f, 1f);
			gameObject3.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
		}
		if (gameObject4 != null)
		{
			if (!gameObject4.activeSelf)
			{
				NGUITools.SetActive(gameObject4, true);
			}
			SetCharacterTick(gameObject4);
			// The incoming character starts almost invisible on the side it enters from, and
			// CycleCharacters grows it to side size.
			gameObject4.transform.localPosition = new Vector3((!left) ? (-190f) : 190f, -150f, 1f);
			gameObject4.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		}
		GranRunCharacters.CharacterData characterData;
		if (forceStop)
		{
			if (IsCharacterLocked(gameObject2))
			{
				SetCostumePadlocked();
			}
			else
			{
				SetCostumeUnlocked();
			}
			characterData = Characters.GetCharacterDataForPrefab(gameObject2);
		}
		else
		{
			// For a slide, the labels describe the neighbour that will end up centred: the next
			// character when left is true, otherwise the previous one.
			if (IsCharacterLocked((!left) ? gameObject : gameObject3))
			{
				SetCostumePadlocked();
			}
			else
			{
				SetCostumeUnlocked();
			}
			characterData = Characters.GetCharacterDataForPrefab((!left) ? gameObject : gameObject3);
			// The selection index changes at once, before the slide finishes, so the dots and the
			// buy button already point at the new character.
			CurrentSelectedSkin = RoundSkinIndex((!left) ? (CurrentSelectedSkin - 1) : (CurrentSelectedSkin + 1));
			StartCoroutine(CycleCharacters(left, gameObject, gameObject2, gameObject3, gameObject4));
		}
		NameLabel.text = characterData.Name;
		DescLabel.text = characterData.Description;
		if (Characters.IsCharacterLocked(characterData.ObjectData))
		{
			if (Characters.IsSpecialCostume(characterData.ObjectData))
			{
				if (Characters.IsSpecialXmasCostume(characterData.ObjectData))
				{
					SetCostumeAsLockedSpecial("COSTUME LOCKED" + Environment.NewLine + "COME BACK NEXT CHRISTMAS TO UNLOCK");
				}
				else if (Characters.IsSpecialValentineCostume(characterData.ObjectData))
				{
					SetCostumeAsLockedSpecial("COSTUME LOCKED" + Environment.NewLine + "COME BACK NEXT VALENTINES TO UNLOCK");
				}
				else if (Characters.IsSpecialEasterBunnyCostume(characterData.ObjectData))
				{
					SetCostumeAsLockedSpecial("COSTUME LOCKED" + Environment.NewLine + "COME BACK NEXT EASTER TO UNLOCK!");
				}
				else if (Characters.IsSpecialFootballerCostume(characterData.ObjectData))
				{
					// Before its cutoff, the footballer shows the come-back message. After it, the
					// button switches to "BUY", matching the purchase branch in OnBuyButtonPress.
					if (DateTime.Now.Date <= MenuMain.cuttoffDateFootballer)
					{
						SetCostumeAsLockedSpecial("COSTUME LOCKED" + Environment.NewLine + "COME BACK FOR ROAD TO GLORY EACH DAY, TO UNLOCK!");
					}
					else
					{
						SetCostumeAsLockedSpecial("UNLOCK THIS COSTUME BY PURCHASING", true);
					}
				}
				else
				{
					SetCostumeAsLockedSpecial("UNLOCK THIS COSTUME BY PURCHASING THE" + Environment.NewLine + "RESOURCES PACK");
				}
			}
			else if (Characters.IsPromoCostume())
			{
				// Promo costumes show an empty description line, and pressing the button opens the
				// promotion menu instead.
				SetCostumeAsLockedSpecial(string.Empty);
			}
			else
			{
				SetCostumeAsLockedNormal(Characters.GetPriceForPrefab(characterData.ObjectData));
			}
		}
		else if (Characters.GetPrefabForCurrentPlayerSkin() == characterData.ObjectData)
		{
			SetCostumeAsEquipped();
		}
		else
		{
			SetCostumeAsEquippable();
		}
		SetSelectionDotsIndex(CurrentSelectedSkin);
	}

	/// <summary>
	/// Shows the equipped or bought tick for unlocked characters and hides it for locked ones. A
	/// character without an unlocked sprite only logs a warning.
	/// </summary>
	private void SetCharacterTick(GameObject skin)
	{
		GranRunCharacters.CharacterData characterDataForPrefab = Characters.GetCharacterDataForPrefab(skin);
		UISprite unlockedSprite = characterDataForPrefab.UnlockedSprite;
		if (unlockedSprite == null)
		{
			AVDebug.LogWarning("Character not carrying unlocked sprite: " + characterDataForPrefab.Name);
		}
		else if (!Characters.IsCharacterLocked(skin))
		{
			if (Characters.GetPrefabForCurrentPlayerSkin() == skin)
			{
				characterDataForPrefab.UnlockedSprite.spriteName = "char-equipped-tick";
			}
			else
			{
				characterDataForPrefab.UnlockedSprite.spriteName = "char-bought-tick";
			}
			// The sprite object is switched off and back on right after its name changes, so it
			// always ends active.
			NGUITools.SetActive(characterDataForPrefab.UnlockedSprite.gameObject, false);
			NGUITools.SetActive(characterDataForPrefab.UnlockedSprite.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(characterDataForPrefab.UnlockedSprite.gameObject, false);
		}
	}

	/// <summary>
	/// Slides the four characters over about 0.2 seconds, because t grows by five times the frame
	/// time each frame. The moving counter is raised for the whole slide, so input is ignored until
	/// it ends.
	/// </summary>
	private IEnumerator CycleCharacters(bool left, GameObject skinA, GameObject skinB, GameObject skinC, GameObject skinD)
	{
		float t = 0f;
		float timeScale = 5f;
		moving++;
		while (t < 1f)
		{
			if (left)
			{
				if (skinA != null)
				{
					float val = Mathf.Lerp(0.35f, 0.01f, t);
					skinA.transform.localScale = new Vector3(val, val, val);
				}
				if (skinB != null)
				{
					float num = Mathf.Lerp(1f, 0.35f, t);
					skinB.transform.localScale = new Vector3(num, num, num);
					float num2 = Mathf.Lerp(0.01f, -190f, t);
					skinB.transform.localPosition = new Vector3(num2, -150f, 1f);
				}
				if (skinC != null)
				{
					float num3 = Mathf.Lerp(0.35f, 1f, t);
					skinC.transform.localScale = new Vector3(num3, num3, num3);
					float num4 = Mathf.Lerp(190f, 0f, t);
					// The character moving into the centre gets z -100 instead of 1, which places
					// it apart from the side characters in depth.
					skinC.transform.localPosition = new Vector3(num4, -150f, -100f);
				}
				if (skinD != null)
				{
					float num5 = Mathf.Lerp(0.01f, 0.35f, t);
					skinD.transform.localScale = new Vector3(num5, num5, num5);
				}
			}
			else
			{
				if (skinA != null)
				{
					float num6 = Mathf.Lerp(0.35f, 1f, t);
					skinA.transform.localScale = new Vector3(num6, num6, num6);
					float num7 = Mathf.Lerp(-190f, 0f, t);
					skinA.transform.localPosition = new Vector3(num7, -150f, -100f);
				}
				if (skinB != null)
				{
					float num8 = Mathf.Lerp(1f, 0.35f, t);
					skinB.transform.localScale = new Vector3(num8, num8, num8);
					float num9 = Mathf.Lerp(0f, 190f, t);
					skinB.transform.localPosition = new Vector3(num9, -150f, 1f);
				}
				if (skinC != null)
				{
					float num10 = Mathf.Lerp(0.35f, 0.01f, t);
					skinC.transform.localScale = new Vector3(num10, num10, num10);
				}
				if (skinD != null)
				{
					float num11 = Mathf.Lerp(0.01f, 0.35f, t);
					skinD.transform.localScale = new Vector3(num11, num11, num11);
				}
			}
			t += Time.deltaTime * timeScale;
			yield return new WaitForEndOfFrame();
		}
		// Snaps every object to its exact end state because the last step of the loop stops short
		// of t = 1. The outgoing character ends deactivated; this step dereferences all four
		// objects without null checks.
		if (left)
		{
			skinA.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			NGUITools.SetActive(skinA, false);
			skinB.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
			skinB.transform.localPosition = new Vector3(-190f, -150f, 1f);
			skinC.transform.localScale = new Vector3(1f, 1f, 1f);
			skinC.transform.localPosition = new Vector3(0f, -150f, -100f);
			skinD.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
		}
		else
		{
			skinA.transform.localScale = new Vector3(1f, 1f, 1f);
			skinA.transform.localPosition = new Vector3(0f, -150f, -100f);
			skinB.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
			skinB.transform.localPosition = new Vector3(190f, -150f, 1f);
			skinC.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			NGUITools.SetActive(skinC, false);
			skinD.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
		}
		moving--;
	}

	public override string ToString()
	{
		return string.Format("Costumes");
	}
}
