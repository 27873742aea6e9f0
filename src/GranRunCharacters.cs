/*
 * Holds a fixed costume table and turns it, on the first read of Characters, into one
 * CharacterData per row, each with an inactive model object under this component that holds an
 * UnlockedTick sprite. Lookups go by model object or by enum value through
 * GetCharacterDataForPrefab, and the object overloads forward to the enum ones. Unlock state is a
 * PlayerData secure int per costume, and the worn costume is PlayerData.SkinSelected, stored as
 * the carousel index plus one. IsPromoCostume reads the promotion and costume menus through
 * NMenuManager.Manager, so it needs that manager in place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The costumes, in the costume menu's carousel order, each with its model (a child object) and
/// the tick sprite shown on it once owned. Unlocks and the costume worn are kept through
/// PlayerData.
/// </summary>
public class GranRunCharacters : MonoBehaviour
{
	/// <summary>
	/// Declared in the same order as the rows of CharacterTable, so a costume's enum value equals
	/// its carousel index; Dino, for example, is 8 and the ninth row.
	/// </summary>
	public enum CharacterNames
	{
		DefaultGran, WonderGran, ZombieGran, HippyGran, Banana, Panda, GirlGran, NinjaGran, Dino, Penguin,
		Xmas, Cupid, EasterBunny, Footballer, Alien, JudoGirl, HotDogGuy, GoKarter
	}

	/// <summary>
	/// In the table, every row with a type other than None has a price of 0.
	/// </summary>
	public enum Special
	{
		None, Xmas, Valentine, EasterBunny, Footballer, ResourcesPack
	}

	public class CharacterData
	{
		public CharacterNames characterName;
		public string Name;
		public string Description;
		public int Price;
		public Special SpecialType;
		public GameObject ObjectData;
		public UISprite UnlockedSprite;

		public void Deactivate()
		{
			NGUITools.SetActive(ObjectData, false);
		}
	}

	/// <summary>
	/// Each row holds enum value, display name, description, price and special type, and the getter
	/// casts the cells in that order; a cell of the wrong type fails with an invalid cast the first
	/// time Characters is built.
	/// </summary>
	private static readonly object[][] CharacterTable =
	{
		new object[] { CharacterNames.DefaultGran, "Gran", "Everyone's favourite gran", 0, Special.None },
		new object[] { CharacterNames.WonderGran, "Wonder Gran", "Faster than a speeding pension", 15000, Special.None },
		new object[] { CharacterNames.ZombieGran, "Zombie Gran", "Back from the dead for one more run", 20000, Special.None },
		new object[] { CharacterNames.HippyGran, "Hippy Gran", "Peace, love and power walking", 25000, Special.None },
		new object[] { CharacterNames.Banana, "Banana", "A gran in a banana suit", 30000, Special.None },
		new object[] { CharacterNames.Panda, "Panda", "Cuddly but quick", 50000, Special.None },
		new object[] { CharacterNames.GirlGran, "Girl Gran", "Young at heart", 60000, Special.None },
		new object[] { CharacterNames.NinjaGran, "Ninja Gran", "Silent, deadly, retired", 70000, Special.None },
		new object[] { CharacterNames.Dino, "Dino", "Roars past the punks", 0, Special.ResourcesPack },
		new object[] { CharacterNames.Penguin, "Penguin", "Cool under pressure", 0, Special.ResourcesPack },
		new object[] { CharacterNames.Xmas, "Christmas Gran", "Ho ho ho!", 0, Special.Xmas },
		new object[] { CharacterNames.Cupid, "Cupid", "Spreading the love", 0, Special.Valentine },
		new object[] { CharacterNames.EasterBunny, "Easter Bunny", "Hops over every obstacle", 0, Special.EasterBunny },
		new object[] { CharacterNames.Footballer, "Footballer", "On the road to glory", 0, Special.Footballer },
		new object[] { CharacterNames.Alien, "Alien", "Collect zappers to unlock", 35000, Special.None },
		new object[] { CharacterNames.JudoGirl, "Judo Girl", "Collect belts to unlock", 40000, Special.None },
		new object[] { CharacterNames.HotDogGuy, "Hot Dog Guy", "Collect ketchup bottles to unlock", 45000, Special.None },
		new object[] { CharacterNames.GoKarter, "Go Karter", "Collect wheels to unlock", 55000, Special.None },
	};

	private List<CharacterData> m_Characters;

	/// <summary>
	/// The costumes in carousel order; their models are made on first use.
	/// </summary>
	public List<CharacterData> Characters
	{
		get
		{
			// Built once, on the first read, and then cached; every lookup here goes through this
			// property, so any of them can be the call that creates the models.
			if (m_Characters == null)
			{
				m_Characters = new List<CharacterData>();
				foreach (object[] row in CharacterTable)
				{
					CharacterData data = new CharacterData();
					data.characterName = (CharacterNames)row[0];
					data.Name = (string)row[1];
					data.Description = (string)row[2];
					data.Price = (int)row[3];
					data.SpecialType = (Special)row[4];
					// The model is named after the enum value and parented under this component,
					// then made inactive once its tick sprite is in place.
					data.ObjectData = new GameObject(data.characterName.ToString());
					data.ObjectData.transform.parent = transform;
					GameObject tick = new GameObject("UnlockedTick");
					tick.transform.parent = data.ObjectData.transform;
					data.UnlockedSprite = tick.AddComponent<UISprite>();
					data.ObjectData.SetActive(false);
					m_Characters.Add(data);
				}
			}
			return m_Characters;
		}
	}

	public CharacterData Cupid { get { return GetCharacterDataForPrefab(CharacterNames.Cupid); } }
	public CharacterData EasterBunny { get { return GetCharacterDataForPrefab(CharacterNames.EasterBunny); } }
	public CharacterData Footballer { get { return GetCharacterDataForPrefab(CharacterNames.Footballer); } }

	public GameObject[] GetOrderedCharacters()
	{
		return Characters.ConvertAll(c => c.ObjectData).ToArray();
	}

	public CharacterNames GetCharacterEnum(int index)
	{
		return Characters[index].characterName;
	}

	public CharacterData GetCharacterDataForPrefab(GameObject prefab)
	{
		// Compares by object identity and returns null for an object not in the list; the callers
		// below that read a field from the result then throw.
		return Characters.Find(c => c.ObjectData == prefab);
	}

	public CharacterData GetCharacterDataForPrefab(CharacterNames character)
	{
		return Characters.Find(c => c.characterName == character);
	}

	public bool IsCharacterLocked(GameObject prefab)
	{
		return IsCharacterLocked(GetCharacterDataForPrefab(prefab).characterName);
	}

	public bool IsCharacterLocked(CharacterNames character)
	{
		// DefaultGran is always unlocked; any other costume counts as unlocked only when its
		// stored value is exactly 1.
		return character != CharacterNames.DefaultGran && PlayerData.GetIntSecure("CharacterUnlocked" + character) != 1;
	}

	public bool IsSpecialCostume(GameObject prefab)
	{
		return GetCharacterDataForPrefab(prefab).SpecialType != Special.None;
	}

	public bool IsSpecialXmasCostume(GameObject prefab)
	{
		return GetCharacterDataForPrefab(prefab).SpecialType == Special.Xmas;
	}

	public bool IsSpecialValentineCostume(GameObject prefab)
	{
		return GetCharacterDataForPrefab(prefab).SpecialType == Special.Valentine;
	}

	public bool IsSpecialEasterBunnyCostume(GameObject prefab)
	{
		return GetCharacterDataForPrefab(prefab).SpecialType == Special.EasterBunny;
	}

	public bool IsSpecialFootballerCostume(GameObject prefab)
	{
		return GetCharacterDataForPrefab(prefab).SpecialType == Special.Footballer;
	}

	/// <summary>
	/// True when the costume menu is on the promotion costume while the promotion runs.
	/// </summary>
	public bool IsPromoCostume()
	{
		MenuPromotion promo = NMenuManager.Manager.GetPromoMenu();
		// True only while the promotion is enabled and the selected skin equals costumeID; with
		// the Panda promotion, that id is 5.
		return promo.isSpecialEnabled && NMenuManager.Manager.GetCostumeMenu().CurrentSelectedSkin == promo.costumeID;
	}

	public int GetPriceForPrefab(GameObject prefab)
	{
		return GetCharacterDataForPrefab(prefab).Price;
	}

	public int GetPriceForPrefab(CharacterNames character)
	{
		return GetCharacterDataForPrefab(character).Price;
	}

	public void UnlockSkinAndSelect(GameObject prefab)
	{
		UnlockSkinAndSelect(GetCharacterDataForPrefab(prefab).characterName);
	}

	public void UnlockSkinAndSelect(CharacterNames character)
	{
		// Unlocking also makes the costume the worn one and saves all player data.
		PlayerData.SetIntSecure("CharacterUnlocked" + character, 1);
		UpdateSkinForSelectedPrefab(character);
	}

	/// <summary>
	/// The model of the costume worn; the first costume when none is.
	/// </summary>
	public GameObject GetPrefabForCurrentPlayerSkin()
	{
		// SkinSelected counts from 1, so 6 gives index 5, Panda; 0 or a value past the end of the
		// list falls back to the first costume.
		int index = PlayerData.SkinSelected - 1;
		return Characters[index >= 0 && index < Characters.Count ? index : 0].ObjectData;
	}

	public void UpdateSkinForSelectedPrefab(GameObject prefab)
	{
		UpdateSkinForSelectedPrefab(GetCharacterDataForPrefab(prefab).characterName);
	}

	public void UpdateSkinForSelectedPrefab(CharacterNames character)
	{
		// A costume missing from the list gives FindIndex -1, so 0 is stored, which
		// GetPrefabForCurrentPlayerSkin treats as the first costume.
		PlayerData.SkinSelected = Characters.FindIndex(c => c.characterName == character) + 1;
		PlayerData.SaveAll();
	}

	public void Deactivate()
	{
		// Hides every costume's model, building the list first if it has not been read yet.
		foreach (CharacterData character in Characters)
		{
			character.Deactivate();
		}
	}
}
