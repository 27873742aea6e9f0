/*
 * Runs the mystery-box reward screen. Showing it resets the layout and scales it in. Tapping the
 * token button plays the ball animation, and when a timed wait ends (or the mouse is pressed) a
 * reward is drawn, displayed and granted. The first boxes follow a fixed list from the
 * spreadsheet, tracked by a saved counter; later boxes pick a tier by weight, then an item in that
 * tier by weight. Closing the popup either replays the ball quickly for the next bought box or
 * pops the menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MenuMysteryBox : IMenu
{
    /// <summary>
    /// Spreadsheet integers are cast to these values, and each value is also used as an index into
    /// rewardObject, so the order of that array must follow this enum.
    /// </summary>
    public enum RewardType
    {
        Coins = 0,
        Characters = 1,
        Gems = 2,
        Resurrections = 3,
        DoubleJump = 4, 
        Boost = 5, 
        SuperBoost = 6, 
        SuperResurrections = 7

    };

    /// <summary>
    /// Written by CompletedAnimation and read by GiveReward; GiveReward may overwrite it with a
    /// coin reward.
    /// </summary>
    public RewardType currentReward;
    public int currentRewardValue;
    /// <summary>
    /// One-based: every use subtracts 1 to index characterTokenObjects and the static character
    /// arrays.
    /// </summary>
    public int currentCharacterID;

    public GameObject[] rewardObject;
    public GameObject[] characterTokenObjects;

    public UILabel rewardLabel;
    public UILabel collectableLabel;

    /// <summary>
    /// Timer state: StartWait sets these three fields and Update polls them until the wait ends.
    /// </summary>
    private bool isWaitingForComplete = false;
    double lastCompleteTime;
    float completeTime;

    public MysterySpreadsheet mysterySheet;

    public GameObject popupScreen;
    public GameObject ScaleParent;
    public Animation ballObject;
    public ScaleUp sparkle;

    [HideInInspector]
    public int timesPlayed = 0;
    public int boughtAmount = 1;

    public ButtonEventHandler closeScreen;
    public ButtonEventHandler tokenButton;

    /// <summary>
    /// Parallel arrays indexed by currentCharacterID - 1. For example, ID 3 selects the third name
    /// and type, and needs 100 tokens to unlock.
    /// </summary>
    public static string[] characterNames = { "Zappers", "Belts", "Ketchup Bottles", "Wheels"};

    public static GranRunCharacters.CharacterNames[] characterTypes = { GranRunCharacters.CharacterNames.Alien, GranRunCharacters.CharacterNames.JudoGirl, GranRunCharacters.CharacterNames.HotDogGuy, GranRunCharacters.CharacterNames.GoKarter };

    public static int[] characterAmounts = { 25 ,  50 ,  100 ,  200 };

    private void Start()
    {
        closeScreen.onTouchUpInside += CloseClick;
        tokenButton.onTouchUpInside += TokenClick;

        //Play Animations Faster

        ballObject["Play"].speed = 1.2f;
        ballObject["FastPlay"].speed = 1.2f;
    }

    private void OnEnable()
    {
    }

    void Update()
    {
        if (isWaitingForComplete)
        {
           
            // A mouse press skips the rest of the wait. Clearing the flag after either branch
            // means CompletedAnimation runs once per wait.
            if (Input.GetMouseButtonDown(0))
            {
                CompletedAnimation();
                isWaitingForComplete = false;
            }
            else if (Time.time - lastCompleteTime > completeTime)
            {
                CompletedAnimation();
                isWaitingForComplete = false;
            }
        }
    }

    public void StartWait(float waitTime)
    {
        completeTime = waitTime;
        lastCompleteTime = Time.time;
        isWaitingForComplete = true;
    }

    /// <summary>
    /// Weighted pick that returns an index. With chances [60, 30, 10] the total is 100. A roll of
    /// 75 fails 75 &lt; 60 and passes 75 &lt; 90, so it returns 1. Zero-weight entries are never
    /// chosen.
    /// </summary>
    int RandomValue(List<int> chancesList)
    {

        int totalChance = 0;

        for (int i = 0; i < chancesList.Count; i++)
        {
            totalChance += chancesList[i];
        }

        // The integer overload excludes the maximum, so the roll is in 0..total-1. This keeps the
        // last entry reachable only by rolls below the full sum.
        int randomRoll = UnityEngine.Random.Range(0, totalChance);

        int increment = 0;

        for (int i = 0; i < chancesList.Count; i++)
        {
            increment += chancesList[i];

            if (randomRoll < increment)
            {
                return i;
            }

        }

        // Reached only when no cumulative sum exceeds the roll, for example when the list is empty
        // or every weight is zero.
        return 0;

    }

    /// <summary>
    /// Unlocks only a locked character, then refreshes the costume menu's selection so it reflects
    /// the new skin.
    /// </summary>
    void GiveCostume(GranRunCharacters.CharacterNames characterIDToUnlock)
    {
        MenuCostume costumeMenu = NMenuManager.Manager.GetCostumeMenu();

        if (costumeMenu.Characters.IsCharacterLocked(characterIDToUnlock))
        {
            costumeMenu.Characters.UnlockSkinAndSelect(characterIDToUnlock);
            costumeMenu.DetectCurrentSkinForCharacterSelect();
        }

    }

    void GiveReward()
    {
        switch (currentReward)
        {
            case RewardType.Coins:
                PlayerData.Coins += currentRewardValue;
                this.rewardLabel.text = currentRewardValue.ToString() + "x Coins";
                break;
            case RewardType.Characters:
                // Token progress is stored per character under this key with the one-based ID.
                string characterPlayerPrefString = "CharacterToken" + currentCharacterID.ToString();
                int characterReward = currentCharacterID-1;
                MenuCostume costumeMenu = NMenuManager.Manager.GetCostumeMenu();
                if (costumeMenu.Characters.IsCharacterLocked(characterTypes[characterReward]))
                {
                    int characterTokenAmount = PlayerData.GetCharacterTokenUnlocked("CharacterToken" + currentCharacterID.ToString());
                    PlayerData.SetCharacterTokenUnlocked( characterPlayerPrefString, characterTokenAmount + currentRewardValue);

                    // Example: 90 saved tokens plus a reward of 15 gives 105, which reaches the
                    // 100 needed, so the costume unlocks.
                    if ((characterTokenAmount + currentRewardValue) >= characterAmounts[characterReward])
                    {
                        GiveCostume(characterTypes[characterReward]);
                    }

                    if (characterReward < characterNames.Length)
                    {
                        rewardLabel.text = currentRewardValue.ToString() + "x " + characterNames[characterReward];
                    }
                    else
                    {
                        rewardLabel.text = currentRewardValue.ToString() + "x Collectables";
                    }

                    string characterNameToUnlock = costumeMenu.Characters.GetCharacterDataForPrefab(characterTypes[characterReward]).Name;

                    collectableLabel.gameObject.SetActive(true);
                    // Example: 40 saved plus 5 awarded against 50 needed leaves 5, so the label
                    // asks for 5 more; zero or less shows the unlocked message.
                    if (characterAmounts[characterReward] - (characterTokenAmount + currentRewardValue) > 0)
                    {
                        collectableLabel.text = "Collect " + (characterAmounts[characterReward] - (characterTokenAmount + currentRewardValue)).ToString() + " More to Unlock \n" + characterNameToUnlock;
                    }
                    else
                    {
                        collectableLabel.text = characterNameToUnlock + " Unlocked!";
                    }


                }
                else
                {
                    // The character is already unlocked, so the tokens become 1000 coins, and the
                    // shown object switches from the token to the coin object.
                    currentReward = RewardType.Coins;
                    currentRewardValue = 1000;
                    characterTokenObjects[characterReward].SetActive(false);
                    rewardObject[(int)currentReward].SetActive(true);
                    PlayerData.Coins += 1000;
                    this.rewardLabel.text = currentRewardValue.ToString() + "x Coins";
                }
                break;
            case RewardType.Gems:
                PlayerData.Gems += currentRewardValue;
                this.rewardLabel.text = currentRewardValue.ToString() + "x Gems";
                break;
            case RewardType.Resurrections:
                PlayerData.Resurrection += currentRewardValue;
                this.rewardLabel.text = currentRewardValue.ToString() + "x Resurrections";
                break;
            case RewardType.DoubleJump:
                PlayerData.DoubleJump += currentRewardValue;
                this.rewardLabel.text = currentRewardValue.ToString() + "x Double Jumps";
                break;
            case RewardType.Boost:
                PlayerData.Boost += currentRewardValue;
                this.rewardLabel.text = currentRewardValue.ToString() + "x Boosts";
                break;
            case RewardType.SuperBoost:
                PlayerData.SuperBoost += currentRewardValue;
                this.rewardLabel.text = currentRewardValue.ToString() + "x Super Boosts";
                break;
            case RewardType.SuperResurrections:
                PlayerData.SuperResurrection += currentRewardValue;
                this.rewardLabel.text = currentRewardValue.ToString() + "x Super Resurrections";
                break;
        }

        // Drops the final letter to make a single amount read as singular, for example "1x Coins"
        // becomes "1x Coin".
        if (currentRewardValue <= 1)
        {
			rewardLabel.text = rewardLabel.text.Substring(0,rewardLabel.text.Length -1);
        }

        // Saves after the switch has updated PlayerData, then FinalBit shows the close button.
        PlayerData.SaveAll();


        FinalBit();

    }

    /// <summary>
    /// Swaps the ball for the result popup and enables closing, which leads into CloseClick.
    /// </summary>
    void FinalBit()
    {
        closeScreen.gameObject.SetActive(true);
        ballObject.gameObject.SetActive(false);
        popupScreen.gameObject.SetActive(true);
    }

    void CompletedAnimation()
    {
        // The saved counter is the index of the next fixed reward; once it reaches the length of
        // the fixed list, rewards are random.
        int currentMysteryBoxOpen = PlayerPrefs.GetInt("CurrentMysteryBox", 0);
        if (currentMysteryBoxOpen >= mysterySheet.initalObjectType.Count)
        {
            // The tier index chooses which set of parallel lists to draw from: 0 common, 1
            // uncommon, 2 rare, 3 jackpot.
            int chanceNumber = RandomValue(mysterySheet.boxChances);

            if (chanceNumber == 0)
            {
                int chanceNumber2 = RandomValue(mysterySheet.commonObjectChance);

                currentReward = (RewardType)mysterySheet.commonObjectType[chanceNumber2];
                currentRewardValue = mysterySheet.commonObjectValue[chanceNumber2];
                currentCharacterID = mysterySheet.commonCharacterIDs[chanceNumber2];
            }
            else if (chanceNumber == 1)
            {
                int chanceNumber2 = RandomValue(mysterySheet.uncommonObjectChance);

                currentReward = (RewardType)mysterySheet.uncommonObjectType[chanceNumber2];
                currentRewardValue = mysterySheet.uncommonObjectValue[chanceNumber2];
                currentCharacterID = mysterySheet.uncommonCharacterIDs[chanceNumber2];

            }
            else if (chanceNumber == 2)
            {
                int chanceNumber2 = RandomValue(mysterySheet.rareObjectChance);

                currentReward = (RewardType)mysterySheet.rareObjectType[chanceNumber2];
                currentRewardValue = mysterySheet.rareObjectValue[chanceNumber2];
                currentCharacterID = mysterySheet.rareCharacterIDs[chanceNumber2];
            }
            else if (chanceNumber == 3)
            {
                int chanceNumber2 = RandomValue(mysterySheet.jackPotObjectChance);

                currentReward = (RewardType)mysterySheet.jackPotObjectType[chanceNumber2];
                currentRewardValue = mysterySheet.jackPotObjectValue[chanceNumber2];
                currentCharacterID = mysterySheet.jackPotCharacterIDs[chanceNumber2];

            }
        }
        else
        {
            // Takes the fixed entry at the counter and saves counter + 1. Example: counter 0 gives
            // entry 0 and stores 1, so the next box takes entry 1.
            int chanceNumber = currentMysteryBoxOpen;
            currentReward = (RewardType)mysterySheet.initalObjectType[chanceNumber];
            currentRewardValue = mysterySheet.initalObjectValue[chanceNumber];
            currentCharacterID = mysterySheet.initalCharacterIDs[chanceNumber];

            chanceNumber++;

            PlayerPrefs.SetInt("CurrentMysteryBox", chanceNumber);
            PlayerPrefs.Save();

        }

        this.rewardLabel.gameObject.SetActive(true);

        this.sparkle.gameObject.SetActive(true);

        this.sparkle.ActivateScale();


        // Hides every reward visual so that only the one for this draw is shown.
        for (int i = 0; i < rewardObject.Length; i++)
        {
            this.rewardObject[i].SetActive(false);
        }

        for (int i = 0; i < characterTokenObjects.Length; i++)
        {
            this.characterTokenObjects[i].SetActive(false);
        }

        if (currentReward == RewardType.Characters)
        {
            this.characterTokenObjects[currentCharacterID - 1].SetActive(true);
        }
        else
        {
            this.rewardObject[(int)currentReward].SetActive(true);
        }
       
        // Runs last because it may replace a character reward with coins and swap the visible
        // object.
        GiveReward();
    }

    /// <summary>
    /// Hides the token button so the box cannot be opened twice, and waits 6.8 seconds for the full
    /// animation.
    /// </summary>
    void TokenClick(System.Object sender, EventArgs e)
    {

        ballObject.Play("Play");
		tokenButton.gameObject.SetActive (false);
        StartWait(6.8f);
   
    }
    /// <summary>
    /// Example with boughtAmount 3: the first two closes start another box, and the third resets
    /// both counters and leaves the menu.
    /// </summary>
    void CloseClick(System.Object sender, EventArgs e)
    {
        timesPlayed++;

        if (timesPlayed < boughtAmount)
        {
            SetupGacha(true);
        }
        else
        {
            timesPlayed = 0;
            boughtAmount = 1;

            // AnimatedHide runs the action at once, so the menu pops without a hide animation.
            StartCoroutine(AnimatedHide(() =>
            {
                NMenuManager.Manager.PopMenu();
            }));
        }
    }

   public void ShowGacha()
   {
        ballObject.gameObject.SetActive(true);
        ballObject.Play("Idle");
   }

    /// <summary>
    /// The first box hides the ball and shows it after the menu's tween time, then waits for a
    /// token tap. Later boxes play the fast animation and start a 2-second wait with no tap. Both
    /// paths then clear the result UI.
    /// </summary>
    public void SetupGacha(bool isMultiBall)
    {

        if (!isMultiBall)
        {
            ballObject.gameObject.SetActive(false);
            // Invoke finds the method by its name string, so renaming ShowGacha would stop the
            // ball from appearing.
            Invoke("ShowGacha", TWEEN_POSITION_TIME);
            tokenButton.gameObject.SetActive(true);
        }
        else
        {
            ballObject.gameObject.SetActive(true);
            tokenButton.gameObject.SetActive(false);
			ballObject.Play ("FastPlay");
            StartWait(2f);
        }
       
		popupScreen.gameObject.SetActive (false);
        collectableLabel.gameObject.SetActive(false);
		rewardLabel.gameObject.SetActive(false);

        for (int i = 0; i < rewardObject.Length; i++) {
			this.rewardObject [i].SetActive (false);
		}

        for (int i = 0; i < characterTokenObjects.Length; i++)
        {
            this.characterTokenObjects[i].SetActive(false);
        }

		sparkle.gameObject.SetActive(false);

		closeScreen.gameObject.SetActive (false);
    }

    /// <summary>
    /// Always starts with the single-box layout; the multi-box path is reached only through
    /// CloseClick.
    /// </summary>
    public override void Show()
    {
        base.Show();


        SetupGacha(false);
        StartCoroutine(AnimatedShow());

        AVAdwhirlManager.Instance.HideAdvert();
    }

    IEnumerator AnimatedShow()
    {
        // Starts at quarter size and eases to full size over 0.75 seconds, the same length as the
        // wait below.
        this.ScaleParent.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        var scaleTween = TweenScale.Begin(ScaleParent, 0.75f, Vector3.one);
        scaleTween.method = UITweener.Method.EaseInOut;

        yield return new WaitForSeconds(0.75f);
    }

    /// <summary>
    /// Calls the action immediately and ends the coroutine on its first step.
    /// </summary>
    IEnumerator AnimatedHide(Action finishAction)
    {
        finishAction();

        yield break;
    }

    public override string ToString()
    {
        return string.Format("Character Advertisement");
    }

}
