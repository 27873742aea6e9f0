using UnityEngine;

/// <summary>
/// A 7-day promotion menu: completing its days earns Character.
/// </summary>
public class MenuDayPromo : MenuPanel
{
	public GranRunCharacters.CharacterNames Character = GranRunCharacters.CharacterNames.Footballer;

	/// <summary>
	/// Unlocks the promotion's costume and puts it on.
	/// </summary>
	public void UnlockCharacter()
	{
		MenuCostume costumeMenu = NMenuManager.Manager.GetCostumeMenu();
		costumeMenu.Characters.UnlockSkinAndSelect(Character);
		costumeMenu.DetectCurrentSkinForCharacterSelect();
	}
}
