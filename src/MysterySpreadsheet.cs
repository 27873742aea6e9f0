/*
 * Loads the mystery box tables from five CSV text assets at startup. It spreads each row across
 * parallel integer lists, so index i in a tier's type, value, chance and character-ID lists
 * describes the same row. Start reads the initial table with LoadSpreadsheetInital. It reads the
 * common, uncommon, rare and jackpot tables with the shared LoadSpreadsheetRandom, passing that
 * tier's four lists. Both parsers skip the first line and stop at the first line that fails,
 * keeping the rows already added.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

using UnityEngine;

public class MysterySpreadsheet : MonoBehaviour {

    public List<int> initalObjectType = new List<int>();
    public List<int> initalObjectValue = new List<int>();
    public List<int> initalCharacterIDs = new List<int>();
    /// <summary>
    /// Gets a value only for initial rows whose fourth column is non-empty, so it can be shorter
    /// than the three lists above and its indices need not match theirs.
    /// </summary>
    public List<int> boxChances = new List<int>();

    public List<int> commonObjectType = new List<int>();
    public List<int> commonObjectValue = new List<int>();
    public List<int> commonObjectChance = new List<int>();
    public List<int> commonCharacterIDs = new List<int>();

    public List<int> uncommonObjectType = new List<int>();
    public List<int> uncommonObjectValue = new List<int>();
    public List<int> uncommonObjectChance = new List<int>();
    public List<int> uncommonCharacterIDs = new List<int>();

    public List<int> rareObjectType = new List<int>();
    public List<int> rareObjectValue = new List<int>();
    public List<int> rareObjectChance = new List<int>();
    public List<int> rareCharacterIDs = new List<int>();

    public List<int> jackPotObjectType = new List<int>();
    public List<int> jackPotObjectValue = new List<int>();
    public List<int> jackPotObjectChance = new List<int>();
    public List<int> jackPotCharacterIDs = new List<int>();

    void Start () {
        // Paths are relative to a Resources folder and leave out the file extension.
        var spreadSheetFileInital = Resources.Load ("MysteryBoxes/InitalBoxes", typeof(TextAsset)) as TextAsset;
        LoadSpreadsheetInital (spreadSheetFileInital.text);

        var spreadSheetFileCommon = Resources.Load ("MysteryBoxes/Common", typeof(TextAsset)) as TextAsset;
        // Rows are appended, so anything a list already holds, such as values set in the
        // Inspector, stays ahead of the file's rows.
        LoadSpreadsheetRandom (spreadSheetFileCommon.text, commonObjectType, commonObjectValue, commonObjectChance, commonCharacterIDs);

        var spreadSheetFileUnCommon = Resources.Load ("MysteryBoxes/UnCommon", typeof(TextAsset)) as TextAsset;
        LoadSpreadsheetRandom (spreadSheetFileUnCommon.text, uncommonObjectType, uncommonObjectValue, uncommonObjectChance, uncommonCharacterIDs);

        var spreadSheetFileRare = Resources.Load ("MysteryBoxes/Rare", typeof(TextAsset)) as TextAsset;
        LoadSpreadsheetRandom (spreadSheetFileRare.text, rareObjectType, rareObjectValue, rareObjectChance, rareCharacterIDs);

        var spreadSheetFileJackPot = Resources.Load ("MysteryBoxes/Jackpot", typeof(TextAsset)) as TextAsset;
        LoadSpreadsheetRandom (spreadSheetFileJackPot.text, jackPotObjectType, jackPotObjectValue, jackPotObjectChance, jackPotCharacterIDs);

    }

    void LoadSpreadsheetInital(string spreadsheetData){
        // Split on the newline character only; index 0 holds the header and is skipped by starting
        // the loop at 1.
        string[] lines = spreadsheetData.Split("\n"[0]);

        string strVersionTemp = string.Empty;
        try{
            for (int i = 1; i < lines.Length; i++) {

                string[] fields = lines[i].Split(","[0]);

                // Initial table columns are type, value, character ID and an optional chance.
                initalObjectType.Add(int.Parse(fields[0]));
                initalObjectValue.Add(int.Parse(fields[1]));
                initalCharacterIDs.Add(int.Parse(fields[2]));
                if(fields.Length > 3 && !fields[3].Equals(string.Empty) && fields[3] != null){
                    boxChances.Add(int.Parse(fields[3]));
                }
            }
        }
        catch{
            // A blank trailing line, a non-number or a row with too few columns ends parsing here;
            // rows before it stay in the lists.
            Debug.Log("Can't Parse Inital Spreadsheet");
        }
    }

    void LoadSpreadsheetRandom(string spreadsheetData, List<int> objectTypes, List<int> objectValues, List<int> objectChance, List<int> characterIDs){
        string[] lines = spreadsheetData.Split("\n"[0]);

        string strVersionTemp = string.Empty;
        try{
            for (int i = 1; i < lines.Length; i++) {

                string[] fields = lines[i].Split(","[0]);

                // Random tables order columns as type, chance, value, character ID, so "3,10,50,7"
                // gives type 3, chance 10, value 50 and ID 7.
                objectTypes.Add(int.Parse(fields[0]));
                objectChance.Add(int.Parse(fields[1]));
                objectValues.Add(int.Parse(fields[2]));
                characterIDs.Add(int.Parse(fields[3]));
            }
        }
        catch{
            Debug.Log("Can't Parse Random Spreadsheet");
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
