/*
 * Builds and runs the end-of-run menu. It lays out sprites and text for the run's score, distance,
 * coins and multiplier, social and navigation buttons, a badge on the store button counting
 * affordable upgrades, and an eleven-slot carousel of character skins with a padlock and an unlock
 * button for locked ones. The constructor calls OnCreate, which creates the widgets. Show
 * refreshes the stats, badge and carousel from GameData and PlayerData, and Hide hides the widgets
 * and writes the carousel choice back to PlayerData.SkinSelected if that skin is unlocked. Arrow
 * taps and swipes start MoveCurrentSkinSelection on MenuManager's coroutine runner; it shares
 * CurrentSelectedSkin and the moving counter, so only one slide runs at a time. Carousel indices
 * and PlayerData.SkinSelected number skins 5 to 9 differently, and
 * ShowCurrentSkinInCharacterSelect and UpdateCharacterSkin translate between the two.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuLevelEnd : Menu
{
    /// <summary>
    /// Title sprites for the four stats. Each stat number is parented to one of these, so moving a
    /// title moves its number with it.
    /// </summary>
    public UISprite TextScore;
    public UISprite TextDistance;
    public UISprite TextCoins;
    public UISprite TextMultiplier;

    /// <summary>
    /// The star and its text are shown only through ShowHighScoreStar; every Show hides them again.
    /// </summary>
    public UISprite SpriteHighScoreStar;
    public UISprite SpriteHighScoreText;
    /// <summary>
    /// Badge behind the upgrade count. It is parented to ButtonShop, so it follows the shop
    /// button's position.
    /// </summary>
    public UISprite StoreButtonCircle;

    /// <summary>
    /// One dot per carousel index, 0 to 10. The dot at CurrentSelectedSkin carries the filled
    /// image.
    /// </summary>
    public UISprite[] SelectionDots;

    public UIButton ButtonTwitter;
    public UIButton ButtonGameCenter;
    public UIButton ButtonFacebook;
    public UIButton ButtonRunAgain;
    public UIButton ButtonShop;
    public UIButton ButtonHome;

    /// <summary>
    /// Drawn over the centred character when the skin sliding into the centre is locked.
    /// MoveCurrentSkinSelection decides whether it is visible.
    /// </summary>
    public UIButton SpritePadlock;

    public UIButton ButtonLeftArrow;
    public UIButton ButtonRightArrow;
    /// <summary>
    /// Occupies the same screen spot as ButtonRunAgain; DecideUnlockCostumeButton keeps only one of
    /// the two visible.
    /// </summary>
    public UIButton ButtonUnlockCostume;

    /// <summary>
    /// Show destroys and recreates these four texts on every call, so do not keep references to
    /// them across calls to Show.
    /// </summary>
    public UITextInstance TextStatScore;
    public UITextInstance TextStatDistance;
    public UITextInstance TextStatCoins;
    public UITextInstance TextStatMultiplier;

    /// <summary>
    /// Shows the number of affordable upgrades on the store badge. Show rebuilds it when that count
    /// is above zero.
    /// </summary>
    public UITextInstance TextStoreAmountPurchaseable;

    /// <summary>
    /// Holds the character GameObjects the carousel activates, places and tints, plus the Back
    /// object that Show and Hide switch on and off.
    /// </summary>
    public GranRunCharacters Characters;
    /// <summary>
    /// Number of carousel coroutines in progress. MoveCurrentSkinSelection returns at once while
    /// this is above zero, so taps during a slide are dropped. Each exit path after the increment
    /// decrements it again.
    /// </summary>
    private int moving = 0;

    /// <summary>
    /// Carousel index from 0 to 10, not the PlayerData.SkinSelected numbering; UpdateCharacterSkin
    /// converts between them.
    /// </summary>
    public int CurrentSelectedSkin;

    /// <summary>
    /// Set once the liked-state artwork is in place, so Show swaps each social button at most once
    /// per instance.
    /// </summary>
    private bool m_HasUsedFacebook = false;
    private bool m_HasUsedTwitter = false;
    /// <summary>
    /// Written by UpdateNumUpgradesAvailable; it ranges from 0 to 6.
    /// </summary>
    private int m_UpgradesAvailable = 0;

    /// <summary>
    /// Every widget is built here at construction, so all fields are set before Show or Hide can
    /// run.
    /// </summary>
    public MenuLevelEnd() : base()
    {
        OnCreate();
    }

    public override void OnCreate()
    {
        // A uniform scale from the screen width factor. Most widgets share it, so the layout grows
        // and shrinks with device width.
        Vector3 scale = new Vector3(DrawingSettings.WidthMultiplier, DrawingSettings.WidthMultiplier, DrawingSettings.WidthMultiplier);


        // TextScore anchors the stat block. The distance title hangs off it, the coins title hangs
        // off distance and the multiplier title hangs off coins.
        TextScore = MenuToolKit.addSprite("title-score3.png");
        TextScore.scale = scale * 0.9f;
        TextScore.pixelsFromTop((int)(35 * DrawingSettings.HeightMultiplier));

        TextStatScore = YellowTextLarge.addTextInstance("999,999,999", 0, 0);
        TextStatScore.textScale = 0.8f * DrawingSettings.WidthMultiplier;
        TextStatScore.parentUIObject = TextScore;
        // The parent is assigned before each position call because these calls place the object
        // relative to its parent.
        TextStatScore.positionFromTop(0.8f);
        


        TextDistance = MenuToolKit.addSprite("title-distance.png");
        TextDistance.scale = scale;
        TextDistance.parentUIObject = TextScore;
        TextDistance.positionFromLeft(1.6f, -0.6f);

        // Show rebuilds this text from GameData.DistanceThisRun; the "m" suffix is added in both
        // places.
        TextStatDistance = YellowTextLarge.addTextInstance(AVUtility.NumberWithCommas(GameData.DistanceThisRun) + "m", 0, 0);
        TextStatDistance.textScale = 0.7f * DrawingSettings.WidthMultiplier;
        TextStatDistance.parentUIObject = TextDistance;
        TextStatDistance.positionFromLeft(1.1f);
        
        TextCoins = MenuToolKit.addSprite("title-coins.png");
        TextCoins.scale = scale;
        TextCoins.parentUIObject = TextDistance;
        TextCoins.positionFromRight(1.0f, 0f); 

        TextStatCoins = YellowTextLarge.addTextInstance(AVUtility.NumberWithCommas(GameData.CoinsCollectedOnRun), 0, 0);
        TextStatCoins.textScale = 0.7f * DrawingSettings.WidthMultiplier;
        TextStatCoins.parentUIObject = TextCoins;
        TextStatCoins.positionFromLeft(1.1f);
        
        TextMultiplier = MenuToolKit.addSprite("title-multiplier.png");
        TextMultiplier.scale = scale;
        TextMultiplier.parentUIObject = TextCoins;
        TextMultiplier.positionFromRight(1.1f, 0f);

        // The multiplier is read once here and again on each Show.
        TextStatMultiplier = YellowTextLarge.addTextInstance(GameData.GetCurrentInGameMultiplier().ToString() + "x", 0, 0);
        TextStatMultiplier.textScale = 0.7f * DrawingSettings.WidthMultiplier;
        TextStatMultiplier.parentUIObject = TextMultiplier;
        TextStatMultiplier.positionFromLeft(1.1f);
        //END CARD BUTTONS



        ButtonGameCenter = UIButton.create(MenuToolKit, "button-gamecenter-normal.png", "button-gamecenter-press.png");
        ButtonGameCenter.scale = scale;
        // The Game Center button is the parent of both social buttons, which are placed to its
        // left and right. Show keeps it hidden, but it still anchors them.
        ButtonGameCenter.positionFromBottom(0.25f);

        // The liked state picks the artwork. A value of 1 gives the final Facebook art and marks
        // the swap as done; any other value gives the other art, which Show replaces once the like
        // is recorded.
        if (PlayerData.FacebookLiked == 1)
        {
            m_HasUsedFacebook = true;
            ButtonFacebook = UIButton.create(MenuToolKit, "button-facebook-normal2.png", "button-facebook-press2.png");
        }
        else
        {
            ButtonFacebook = UIButton.create(MenuToolKit, "button-facebook250sml-normal.png", "button-facebook250sml-press.png");
        }
        ButtonFacebook.scale = scale;
        ButtonFacebook.parentUIObject = ButtonGameCenter;
        ButtonFacebook.positionFromLeft(1.1f);

        // Same scheme as Facebook, driven by PlayerData.TwitterLiked.
        if (PlayerData.TwitterLiked == 1)
        {
            m_HasUsedTwitter = true;
            ButtonTwitter = UIButton.create(MenuToolKit, "button-twitter-normal.png", "button-twitter-press.png");
        }
        else
        {
            ButtonTwitter = UIButton.create(MenuToolKit, "button-twitter250sml-normal.png", "button-twitter250sml-press.png");
        }
        ButtonTwitter.scale = scale;
        ButtonTwitter.parentUIObject = ButtonGameCenter;
        ButtonTwitter.positionFromRight(1.1f);

        ButtonRunAgain = UIButton.create(MenuToolKit, "button-playagain2-normal.png", "button-playagain2-press.png");
        ButtonRunAgain.scale = scale;
        ButtonRunAgain.pixelsFromBottomRight(75,20);

        // Same bottom-right offset as ButtonRunAgain, so the two overlap and are toggled as a
        // pair.
        ButtonUnlockCostume = CreateButton("button-unlockcostume-normal.png", "button-unlockcostume-press.png");
        ButtonUnlockCostume.scale = scale;
        ButtonUnlockCostume.pixelsFromBottomRight(75, 20);

        ButtonShop = UIButton.create(MenuToolKit, "button-store2-normal.png", "button-store2-press.png");
        ButtonShop.scale = scale;
        ButtonShop.parentUIObject = ButtonRunAgain;
        ButtonShop.positionFromCenter(0f, -0.85f);
        // Starts the endless shop pulse. The two shop scale callbacks keep calling each other
        // through onComplete.
        OnShopScaleCompleteUp();

        ButtonHome = UIButton.create(MenuToolKit, "button-home4-normal.png", "button-home4-press.png");
        ButtonHome.scale = scale;
        // Both Show and Hide keep the home button hidden.
        ButtonHome.pixelsFromTopLeft((int)(10 * DrawingSettings.WidthMultiplier), (int)(10 * DrawingSettings.WidthMultiplier)); 


        
        SpritePadlock = CreateButton("icon-padlock.png", "icon-padlock.png");
        // The touch offsets widen the padlock's hit area by 70 width-scaled pixels.
        SpritePadlock.highlightedTouchOffsets = new UIEdgeOffsets((int)(70 * DrawingSettings.WidthMultiplier));
        SpritePadlock.normalTouchOffsets = new UIEdgeOffsets((int)(70 * DrawingSettings.WidthMultiplier));
        SpritePadlock.scale = scale;
        SpritePadlock.positionCenter();



        ButtonLeftArrow = CreateButton("arrow-left2.png", "arrow-left2.png");
        ButtonLeftArrow.positionFromCenter(0f, -0.4f);
        // The left arrow passes left=false, which lowers the carousel index; the right arrow
        // passes true, which raises it. Both read CurrentSelectedSkin at tap time.
        ButtonLeftArrow.onTouchUpInside += (UIButton sender) => { MenuManager.Manager.StartCoroutine(MoveCurrentSkinSelection(CurrentSelectedSkin, false, false)); };
        ButtonLeftArrow.normalTouchOffsets = new UIEdgeOffsets((int)(50 * DrawingSettings.WidthMultiplier));
        // The hit area is larger while the button is pressed (75) than at rest (50), so a press
        // that drifts slightly still counts.
        ButtonLeftArrow.highlightedTouchOffsets = new UIEdgeOffsets((int)(75 * DrawingSettings.WidthMultiplier));

        ButtonRightArrow = CreateButton("arrow-right2.png", "arrow-right2.png");
        ButtonRightArrow.positionFromCenter(0f, 0.4f);
        ButtonRightArrow.onTouchUpInside += (UIButton sender) => { MenuManager.Manager.StartCoroutine(MoveCurrentSkinSelection(CurrentSelectedSkin, true, false)); };
        ButtonRightArrow.normalTouchOffsets = new UIEdgeOffsets((int)(50 * DrawingSettings.WidthMultiplier));
        ButtonRightArrow.highlightedTouchOffsets = new UIEdgeOffsets((int)(75 * DrawingSettings.WidthMultiplier));

        // Eleven dots match the eleven carousel indices that MoveCurrentSkinSelection wraps
        // between.
        SelectionDots = new UISprite[11];
        for (int i = 0;i<11;i++)
        {
            SelectionDots[i] = CreateSprite("dot-empty.png");
        }
        // half is 5. Dot 5 is placed at the centre. Dots 4 down to 0 and dots 6 to 10 are each
        // parented to the neighbour nearer the centre and offset from it by dotSpacing. Because
        // the spacing is relative, the row stays centred on dot 5.
        int half = SelectionDots.Length / 2;
        float dotSpacing = 1.3f;
        float yPosition = 0.125f;
        SelectionDots[half].positionFromCenter(yPosition, 0);

        for (int i = half - 1;i>=0;i--)
        {
            SelectionDots[i].parentUIObject = SelectionDots[i + 1];
            SelectionDots[i].positionFromRight(dotSpacing);
        }
        for (int i = half + 1;i<SelectionDots.Length;i++)
        {
            SelectionDots[i].parentUIObject = SelectionDots[i - 1];
            SelectionDots[i].positionFromLeft(dotSpacing);
        }

        SpriteHighScoreStar = CreateSprite("highscore-star2.png");
        SpriteHighScoreStar.parentUIObject = TextScore;
        SpriteHighScoreStar.positionFromCenter(0.0f, 1.0f);
        // The origin is moved to the centre so the pulse scales the star about its middle.
        SpriteHighScoreStar.gameObjectOriginInCenter = true;
        // Starts the star's endless pulse even though the star stays hidden until
        // ShowHighScoreStar is called.
        OnHighScoreStarScaleCompleteUp();

        SpriteHighScoreText = CreateSprite("highscore2.png");
        SpriteHighScoreText.parentUIObject = SpriteHighScoreStar;
        SpriteHighScoreText.positionCenter();

        StoreButtonCircle = CreateSprite("store-number-panel.png");
        StoreButtonCircle.parentUIObject = ButtonShop;
        StoreButtonCircle.scale = new Vector3(DrawingSettings.WidthMultiplier, DrawingSettings.WidthMultiplier, 1.0f);
        StoreButtonCircle.positionFromTopRight(-0.1f, -0.1f);

        TextStoreAmountPurchaseable = WhiteTextLarge.addTextInstance("6", 0, 0);
        TextStoreAmountPurchaseable.parentUIObject = StoreButtonCircle;
        TextStoreAmountPurchaseable.scale = StoreButtonCircle.scale;
        TextStoreAmountPurchaseable.positionCenter();

        // OnSwipe checks whether the shop button is visible, so swipes do nothing while the menu
        // is hidden.
        InputManager.Instance.TouchSwipe += new TouchSwipeEventHandler(OnSwipe);
    }

    public override void OnUpdate()
    {
        // Runs each frame while the badge is visible. It sets the count to 80% of the badge's
        // scale and nudges it inside the badge. The text Show rebuilds is given no scale of its
        // own, so this is where it gets one.
        if (!StoreButtonCircle.hidden)
        {
            TextStoreAmountPurchaseable.scale = StoreButtonCircle.scale * 0.8f;
            TextStoreAmountPurchaseable.pixelsFromTop((int)(5 * DrawingSettings.WidthMultiplier), (int)(6 * DrawingSettings.WidthMultiplier));
        }
    }

    /// <summary>
    /// Grow phase of the star pulse: 0.7 to 1.0 times the width factor over 0.5 s, then it hands
    /// back to the shrink phase.
    /// </summary>
    private void OnHighScoreStarScaleCompleteDown()
    {
        SpriteHighScoreStar.scaleFromTo(0.5f, new Vector3(0.7f, 0.7f, 0.7f) * DrawingSettings.WidthMultiplier, new Vector3(1f, 1f, 1f) * DrawingSettings.WidthMultiplier, Easing.Quartic.easeIn).onComplete = OnHighScoreStarScaleCompleteUp;
    }
    /// <summary>
    /// Shrink phase: 1.0 to 0.7 over 0.3 s. The two phases alternate through onComplete, so one
    /// full pulse takes 0.8 s.
    /// </summary>
    private void OnHighScoreStarScaleCompleteUp()
    {
        SpriteHighScoreStar.scaleFromTo(0.3f, new Vector3(1f, 1f, 1f) * DrawingSettings.WidthMultiplier, new Vector3(0.7f, 0.7f, 0.7f) * DrawingSettings.WidthMultiplier, Easing.Quartic.easeOut).onComplete = OnHighScoreStarScaleCompleteDown;
    }

    /// <summary>
    /// The shop button grows from 0.9 to 1.1 over 0.8 s. With the shrink phase below, one full
    /// cycle takes 1.6 s.
    /// </summary>
    private void OnShopScaleCompleteDown()
    {
        ButtonShop.scaleFromTo(0.8f, new Vector3(0.9f, 0.9f, 0.9f) * DrawingSettings.WidthMultiplier, new Vector3(1.1f, 1.1f, 1.1f) * DrawingSettings.WidthMultiplier, Easing.Linear.easeIn).onComplete = OnShopScaleCompleteUp;
    }
    private void OnShopScaleCompleteUp()
    {
        ButtonShop.scaleFromTo(0.8f, new Vector3(1.1f, 1.1f, 1.1f) * DrawingSettings.WidthMultiplier, new Vector3(0.9f, 0.9f, 0.9f) * DrawingSettings.WidthMultiplier, Easing.Linear.easeOut).onComplete = OnShopScaleCompleteDown;
    }

    /// <summary>
    /// A left swipe raises the carousel index, like the right arrow; a right swipe lowers it. The
    /// shop button's visibility stands in for "menu shown", because Show sets it visible and Hide
    /// hides it.
    /// </summary>
    private void OnSwipe(object sender, InputManager.Swipe s)
    {
        if (ButtonShop.hidden == false)
        {
            if (s == InputManager.Swipe.Left)
            {
                MenuManager.Manager.StartCoroutine(MoveCurrentSkinSelection(CurrentSelectedSkin, true, false));
            }

            if (s == InputManager.Swipe.Right)
            {
                MenuManager.Manager.StartCoroutine(MoveCurrentSkinSelection(CurrentSelectedSkin, false, false));
            }
        }
        
    }
    
    /// <summary>
    /// Refreshes the screen from the latest run. GameData must already hold the finished run's
    /// values, because the stat texts read it here. ShowHighScoreStar must be called after Show,
    /// because Show hides the star.
    /// </summary>
    public override void Show()
    {
        AVAdwhirlManager.Instance.ShowAdvertAtBase();
        Characters.Back.SetActiveRecursively(true);

        ButtonShop.hidden = false;
        ButtonRunAgain.hidden = false;
        ButtonGameCenter.hidden = true;
        ButtonHome.hidden = true;
        ButtonTwitter.hidden = false;
        ButtonFacebook.hidden = false;

        TextScore.hidden = false;
        TextDistance.hidden = false;
        TextCoins.hidden = false;
        TextMultiplier.hidden = false;

        TextStatScore.hidden = false;
        TextStatDistance.hidden = false;
        TextStatCoins.hidden = false;
        TextStatMultiplier.hidden = false;

        ButtonUnlockCostume.hidden = true;

        SpritePadlock.hidden = true;

        // If the like was recorded after the button was built, the old button is unparented and
        // destroyed. A new button with the liked artwork is then placed beside the Game Center
        // button, and the flag stops this from repeating on later Shows.
        if (PlayerData.FacebookLiked == 1 && !m_HasUsedFacebook)
        {
            m_HasUsedFacebook = true; 
            ButtonFacebook.parentUIObject = null;
            ButtonFacebook.destroy();

            ButtonFacebook = UIButton.create(MenuToolKit, "button-facebook-normal2.png", "button-facebook-press2.png");
            ButtonFacebook.scale = new Vector3(DrawingSettings.WidthMultiplier, DrawingSettings.WidthMultiplier, 1.0f);

            ButtonFacebook.parentUIObject = ButtonGameCenter;
            ButtonFacebook.positionFromLeft(1.1f);

            MenuManager.Manager.UpdateFacebookPress();
        }
        if (PlayerData.TwitterLiked == 1 && !m_HasUsedTwitter)
        {
            m_HasUsedTwitter = true;
            ButtonTwitter.parentUIObject = null;
            ButtonTwitter.destroy();

            ButtonTwitter = UIButton.create(MenuToolKit, "button-twitter-normal.png", "button-twitter-press.png");
            ButtonTwitter.scale = new Vector3(DrawingSettings.WidthMultiplier, DrawingSettings.WidthMultiplier, 1.0f);

            ButtonTwitter.parentUIObject = ButtonGameCenter;
            ButtonTwitter.positionFromRight(1.1f);

            MenuManager.Manager.UpdateTwitterPress();
        }

       
        // Each stat text is unparented, destroyed and rebuilt rather than edited. The field is
        // nulled in between, so a failed rebuild leaves no destroyed object behind.
        if (TextStatScore != null)
        {
            TextStatScore.parentUIObject = null;
            TextStatScore.destroy();
            TextStatScore = null;
        }
        TextStatScore = YellowTextLarge.addTextInstance(AVUtility.NumberWithCommas((int)GameData.ScoreThisRun), 0, 0);
        TextStatScore.textScale = 0.8f * DrawingSettings.WidthMultiplier;
        TextStatScore.parentUIObject = TextScore;
        TextStatScore.positionFromTop(0.8f);

        if (TextStatDistance != null)
        {
            TextStatDistance.parentUIObject = null;
            TextStatDistance.destroy();
            TextStatDistance = null;
        }
        TextStatDistance = YellowTextLarge.addTextInstance(AVUtility.NumberWithCommas(GameData.DistanceThisRun) + "m", 0, 0);
        TextStatDistance.textScale = 0.7f * DrawingSettings.WidthMultiplier;
        TextStatDistance.parentUIObject = TextDistance;
        // The rebuilt numbers are placed with a width-scaled pixel offset from the parent's right
        // side, not with the relative offset OnCreate uses.
        TextStatDistance.pixelsFromRight((int)(-175 * DrawingSettings.WidthMultiplier));

        if (TextStatCoins != null)
        {
            TextStatCoins.parentUIObject = null;
            TextStatCoins.destroy();
            TextStatCoins = null;
        }
        TextStatCoins = YellowTextLarge.addTextInstance(AVUtility.NumberWithCommas(GameData.CoinsCollectedOnRun), 0, 0);
        TextStatCoins.textScale = 0.7f * DrawingSettings.WidthMultiplier;
        TextStatCoins.parentUIObject = TextCoins;
        TextStatCoins.pixelsFromRight((int)(-175 * DrawingSettings.WidthMultiplier));

        if (TextStatMultiplier != null)
        {
            TextStatMultiplier.parentUIObject = null;
            TextStatMultiplier.destroy();
            TextStatMultiplier = null;
        }

        TextStatMultiplier = YellowTextLarge.addTextInstance(GameData.GetCurrentInGameMultiplier().ToString() + "x", 0, 0);
        TextStatMultiplier.textScale = 0.7f * DrawingSettings.WidthMultiplier;
        TextStatMultiplier.parentUIObject = TextMultiplier;
        TextStatMultiplier.pixelsFromRight((int)(-175 * DrawingSettings.WidthMultiplier));

        //START POLISHING SCREEN
        foreach (var dot in SelectionDots)
        {
            // Clears every dot. The carousel reset below then fills the one for the stored skin.
            dot.hidden = false;
            dot.setSpriteImage("dot-empty.png");
        }
        // Resets the carousel before the arrows appear. This also decides the padlock, the Run
        // Again button and the unlock button, overriding the values set earlier in Show.
        ShowCurrentSkinInCharacterSelect();

        ButtonLeftArrow.hidden = false;
        ButtonRightArrow.hidden = false;

        // Hidden on every Show; the caller reveals it afterwards for a new high score.
        SpriteHighScoreStar.hidden = true;
        SpriteHighScoreText.hidden = true;

        // The count must be refreshed before the badge decision below reads it.
        UpdateNumUpgradesAvailable();

        // A count of 0 hides the badge and its text. Otherwise the text is rebuilt with the count
        // (3 affordable upgrades shows "3"), and OnUpdate then sizes and places it.
        if (m_UpgradesAvailable > 0)
        {
            if (TextStoreAmountPurchaseable != null)
            {
                TextStoreAmountPurchaseable.parentUIObject = null;
                TextStoreAmountPurchaseable.destroy();
            }
            TextStoreAmountPurchaseable = WhiteTextLarge.addTextInstance(m_UpgradesAvailable.ToString(), 0, 0);
            TextStoreAmountPurchaseable.parentUIObject = StoreButtonCircle;
            TextStoreAmountPurchaseable.hidden = false;
            StoreButtonCircle.hidden = false;
        }
        else
        {
            TextStoreAmountPurchaseable.hidden = true;
            StoreButtonCircle.hidden = true;
        }
        //END POLISHING SCREEN
    }

    /// <summary>
    /// Counts how many of the six upgrades can be bought now, starting from 0 on each call. An
    /// upgrade counts when its level is below the cap of 5 and GameData.CoinsToSpend covers the
    /// price at the index equal to that level. Example: TimeSlow at level 2 with 1,500 coins counts
    /// only if TimeSlowPrices[2] is 1,500 or less. The level check comes first, so a level of 5
    /// never indexes its price array; each array therefore needs entries 0 to 4.
    /// </summary>
    public void UpdateNumUpgradesAvailable()
    {
        m_UpgradesAvailable = 0; 
        if (PlayerData.TimeSlow < 5 && GameData.CoinsToSpend >= PlayerData.TimeSlowPrices[PlayerData.TimeSlow])
        {
            m_UpgradesAvailable++;
        }
        if (PlayerData.Sprint < 5 && GameData.CoinsToSpend >= PlayerData.SprintPrices[PlayerData.Sprint])
        {
            m_UpgradesAvailable++;
        }
        if (PlayerData.Invincibility < 5 && GameData.CoinsToSpend >= PlayerData.InvincibilityPrices[PlayerData.Invincibility])
        {
            m_UpgradesAvailable++;
        }
        if (PlayerData.CoinMultiplier < 5 && GameData.CoinsToSpend >= PlayerData.CoinMultiplierPrices[PlayerData.CoinMultiplier])
        {
            m_UpgradesAvailable++;
        }
        if (PlayerData.Magnet < 5 && GameData.CoinsToSpend >= PlayerData.MagnetPrices[PlayerData.Magnet])
        {
            m_UpgradesAvailable++;
        }
        if (PlayerData.TripleValue < 5 && GameData.CoinsToSpend >= PlayerData.TripleValuePrices[PlayerData.TripleValue])
        {
            m_UpgradesAvailable++;
        }
    }

    /// <summary>
    /// UpdateCharacterSkin runs after the characters are deactivated and before the widgets hide.
    /// It saves the carousel's skin only if that skin is unlocked, so leaving on a locked skin
    /// keeps the previous choice.
    /// </summary>
    public override void Hide()
    {
        AVAdwhirlManager.Instance.HideAdvert();
        Characters.Back.SetActiveRecursively(false);
        Characters.Deactivate(); 

        UpdateCharacterSkin();

        ButtonShop.hidden = true;
        ButtonRunAgain.hidden = true;
        ButtonGameCenter.hidden = true;
        ButtonTwitter.hidden = true;
        ButtonFacebook.hidden = true;
        ButtonHome.hidden = true;
     
        TextScore.hidden = true;
        TextDistance.hidden = true;
        TextCoins.hidden = true;
        TextMultiplier.hidden = true;

        TextStatScore.hidden = true;
        TextStatDistance.hidden = true;
        TextStatCoins.hidden = true;
        TextStatMultiplier.hidden = true;

        ButtonLeftArrow.hidden = true;
        ButtonRightArrow.hidden = true;

        ButtonUnlockCostume.hidden = true;
        
        SpriteHighScoreStar.hidden = true;
        SpriteHighScoreText.hidden = true;
        SpritePadlock.hidden = true;

        TextStoreAmountPurchaseable.hidden = true;
        StoreButtonCircle.hidden = true;

        foreach (var dot in SelectionDots)
        {
            dot.hidden = true;
        }

    }

    /// <summary>
    /// Only has a visible effect after Show, which hides both sprites.
    /// </summary>
    public void ShowHighScoreStar()
    {
        SpriteHighScoreStar.hidden = false;
        SpriteHighScoreText.hidden = false;
    }

    public override void OnDestroy()
    {
    }

    /// <summary>
    /// Resets the carousel to the stored skin. PlayerData.SkinSelected values 7, 8, 9, 5 and 6 map
    /// to carousel indices 5, 6, 7, 8 and 9; other values are used as they are. Example: a stored 5
    /// shows at index 8.
    /// </summary>
    public void ShowCurrentSkinInCharacterSelect()
    {
        Characters.Deactivate();
        CurrentSelectedSkin = PlayerData.SkinSelected;
        if (PlayerData.SkinSelected == 7)
            CurrentSelectedSkin = 5;
        if (PlayerData.SkinSelected == 8)
            CurrentSelectedSkin = 6;
        if (PlayerData.SkinSelected == 9)
            CurrentSelectedSkin = 7;
        if (PlayerData.SkinSelected == 5)
            CurrentSelectedSkin = 8;
        if (PlayerData.SkinSelected == 6)
            CurrentSelectedSkin = 9;
        // With forceStop set, the characters are placed at rest and no slide plays. That path
        // never waits a frame, so StartCoroutine finishes it before returning. If a slide is still
        // running, the call is dropped and CurrentSelectedSkin keeps the value set above.
        MenuManager.Manager.StartCoroutine(MoveCurrentSkinSelection(CurrentSelectedSkin, true, true));
        DecideUnlockCostumeButton();
    }

    /// <summary>
    /// Writes the carousel choice back to PlayerData.SkinSelected. It returns without writing if
    /// that skin's unlock flag is 0. Indices 0 and 10 have no flag to check, so they are always
    /// saved.
    /// </summary>
    public void UpdateCharacterSkin()
    {
        switch(CurrentSelectedSkin)
        {
            case 0:
                break;
            case 1: 
                if (PlayerData.SkinBUnlocked == 0) { return; }
                break;
            case 2:
                if (PlayerData.SkinCUnlocked == 0) { return; }
                break;
            case 3:
                if (PlayerData.SkinDUnlocked == 0) { return; }
                break;
            case 4:
                if (PlayerData.SkinEUnlocked == 0) { return; }
                break;
            case 5:
                if (PlayerData.SkinHUnlocked == 0) { return; }
                break;
            case 6:
                if (PlayerData.SkinGirlUnlocked == 0) { return; }
                break;
            case 7:
                if (PlayerData.SkinNinjaUnlocked == 0) { return; }
                break;
            case 8:
                if (PlayerData.SkinFUnlocked == 0) { return; }
                break;
            case 9:
                if (PlayerData.SkinGUnlocked == 0) { return; }
                break;
            case 10:
                break;
        }
        // The inverse of the mapping in ShowCurrentSkinInCharacterSelect: carousel 5, 6, 7, 8 and
        // 9 are saved as 7, 8, 9, 5 and 6. Example: index 8 with SkinFUnlocked equal to 1 saves 5.
        // Other indices are saved as they are.
        if (CurrentSelectedSkin == 5)
        { PlayerData.SkinSelected = 7; }
        else if (CurrentSelectedSkin == 6)
        { PlayerData.SkinSelected = 8; }
        else if (CurrentSelectedSkin == 7)
        { PlayerData.SkinSelected = 9; }
        else if (CurrentSelectedSkin == 8)
        { PlayerData.SkinSelected = 5; }
        else if (CurrentSelectedSkin == 9)
        { PlayerData.SkinSelected = 6; }
        else
        { PlayerData.SkinSelected = CurrentSelectedSkin; }
    }

    /// <summary>
    /// Shows Run Again when the centred skin is usable and the unlock button when it is not.
    /// Indices 0 and 10 are always usable. For 1 to 9 it reads the same unlock flags as
    /// UpdateCharacterSkin. The unlocked branches also hide the padlock; the locked branches leave
    /// it as MoveCurrentSkinSelection set it. Any other index changes nothing.
    /// </summary>
    public void DecideUnlockCostumeButton()
    {
        switch (CurrentSelectedSkin)
        {
            case 0:
                SpritePadlock.hidden = true;
                ButtonUnlockCostume.hidden = true;
                ButtonRunAgain.hidden = false;
                break;
            case 1: 
                if (PlayerData.SkinBUnlocked == 1)
                {
                    ButtonRunAgain.hidden = false;
                    SpritePadlock.hidden = true;
                    ButtonUnlockCostume.hidden = true;
                }
                else
                {
                    ButtonRunAgain.hidden = true;
                    ButtonUnlockCostume.hidden = false;
                }
                break;
            case 2:
                if (PlayerData.SkinCUnlocked == 1)
                {
                    ButtonRunAgain.hidden = false;
                    SpritePadlock.hidden = true;
                    ButtonUnlockCostume.hidden = true;
                }
                else
                {
                    ButtonRunAgain.hidden = true;
                    ButtonUnlockCostume.hidden = false;
                }
                break;
            case 3:
                if (PlayerData.SkinDUnlocked == 1)
                {
                    ButtonRunAgain.hidden = false;
                    SpritePadlock.hidden = true;
                    ButtonUnlockCostume.hidden = true;
                }
                else
                {
                    ButtonRunAgain.hidden = true;
                    ButtonUnlockCostume.hidden = false;
                }
                break;
            case 4:
                if (PlayerData.SkinEUnlocked == 1)
                {
                    ButtonRunAgain.hidden = false;
                    SpritePadlock.hidden = true;
                    ButtonUnlockCostume.hidden = true;
                }
                else
                {
                    ButtonRunAgain.hidden = true;
                    ButtonUnlockCostume.hidden = false;
                }
                break;
            case 5:
                if (PlayerData.SkinHUnlocked == 1)
                {
                    ButtonRunAgain.hidden = false;
                    SpritePadlock.hidden = true;
                    ButtonUnlockCostume.hidden = true;
                }
                else
                {
                    ButtonRunAgain.hidden = true;
                    ButtonUnlockCostume.hidden = false;
                }
                break;
            case 6:
                if (PlayerData.SkinGirlUnlocked == 1)
                {
                    ButtonRunAgain.hidden = false;
                    SpritePadlock.hidden = true;
                    ButtonUnlockCostume.hidden = true;
                }
                else
                {
                    ButtonRunAgain.hidden = true;
                    ButtonUnlockCostume.hidden = false;
                }
                break;
            case 7:
                if (PlayerData.SkinNinjaUnlocked == 1)
                {
                    ButtonRunAgain.hidden = false;
                    SpritePadlock.hidden = true;
                    ButtonUnlockCostume.hidden = true;
                }
                else
                {
                    ButtonRunAgain.hidden = true;
                    ButtonUnlockCostume.hidden = false;
                }
                break;
            case 8:
                if (PlayerData.SkinFUnlocked == 1)
                {
                    ButtonRunAgain.hidden = false;
                    SpritePadlock.hidden = true;
                    ButtonUnlockCostume.hidden = true;
                }
                else
                {
                    ButtonRunAgain.hidden = true;
                    ButtonUnlockCostume.hidden = false;
                }
                break;
            case 9:
                if (PlayerData.SkinGUnlocked == 1)
                {
                    ButtonRunAgain.hidden = false;
                    SpritePadlock.hidden = true;
                    ButtonUnlockCostume.hidden = true;
                }
                else
                {
                    ButtonRunAgain.hidden = true;
                    ButtonUnlockCostume.hidden = false;
                }
                break;
            case 10:
                SpritePadlock.hidden = true;
                ButtonUnlockCostume.hidden = true;
                ButtonRunAgain.hidden = false;
                break;
        }
    }

    
    /// <summary>
    /// Slides the carousel one step from skinFrom, or with forceStop only lays it out at rest.
    /// Every call site passes CurrentSelectedSkin as skinFrom. Four characters take part: A left of
    /// centre, B in the centre, C right of centre, and D, which grows into the slot that the
    /// incoming skin leaves.
    /// </summary>
    private IEnumerator MoveCurrentSkinSelection(int skinFrom, bool left, bool forceStop)
    {
        // A second call during a slide exits here without touching moving, so repeated taps are
        // dropped rather than queued.
        if (moving > 0) { yield break; }
        while (moving > 0) { yield return new WaitForEndOfFrame(); }
        moving++;


        // t runs from 0 to 1 and advances by deltaTime times timeScale, so a slide takes about 0.2
        // s. At 60 fps t grows by about 0.083 per frame and reaches 1 after 12 frames.
        float t = 0;
        float timeScale = 5f;

        // All characters are deactivated first; only the four picked below are then switched back
        // on.
        Characters.Deactivate();

        GameObject skinA = null; //PREVIOUS
        GameObject skinB = null; //CURRENT
        GameObject skinC = null; //NEXT
        GameObject skinD = null; // BACK
 
        // characterLocked refers to the skin that will end up centred (skinFrom+1 when left,
        // skinFrom-1 otherwise); it drives the padlock and that skin's final brightness.
        // previousCharacterLocked refers to skinFrom and sets the outgoing skin's starting
        // brightness. Indices 0 and 10 have no unlock flag, so moving onto them never locks.
        bool characterLocked = false;
        bool previousCharacterLocked = false;

        // Each case names the skins at skinFrom-1, skinFrom and skinFrom+1, wrapping between 0 and
        // 10, plus D, two steps away in the direction of travel. Example: skinFrom 0 moving left
        // gives A GranXmas (10), B GranOriginal (0), C GranWonder (1) and D GranZombie (2).
        switch (skinFrom)
        {
            case 0:
            if (left && PlayerData.SkinBUnlocked == 0)
                characterLocked = true;
            skinA = Characters.GranXmas;
            skinB = Characters.GranOriginal;
            skinC = Characters.GranWonder;
            skinD = left ? Characters.GranZombie : Characters.GranPenguin;
            break;
            case 1:
            if (PlayerData.SkinBUnlocked == 0)
                previousCharacterLocked = true;
            if (left && PlayerData.SkinCUnlocked == 0)
                characterLocked = true; 
            skinA = Characters.GranOriginal;
            skinB = Characters.GranWonder;
            skinC = Characters.GranZombie;
            skinD = left ? Characters.GranHippy : Characters.GranXmas;
            break;
            case 2:
            if (PlayerData.SkinCUnlocked == 0)
                previousCharacterLocked = true;
            if (left && PlayerData.SkinDUnlocked == 0)
                characterLocked = true;

            if (!left && PlayerData.SkinBUnlocked == 0)
                characterLocked = true;
            skinA = Characters.GranWonder;
            skinB = Characters.GranZombie;
            skinC = Characters.GranHippy;
            skinD = left ? Characters.GranBanana : Characters.GranOriginal;
                
            break;
            case 3:
            if (PlayerData.SkinDUnlocked == 0)
                previousCharacterLocked = true;
            if (left && PlayerData.SkinEUnlocked == 0)
                characterLocked = true;

            if (!left && PlayerData.SkinCUnlocked == 0)
                characterLocked = true;
            skinA = Characters.GranZombie;
            skinB = Characters.GranHippy;
            skinC = Characters.GranBanana;
            skinD = left ? Characters.GranPanda : Characters.GranWonder;
            break;
            case 4:
            if (PlayerData.SkinEUnlocked == 0)
                previousCharacterLocked = true;
            if (left && PlayerData.SkinHUnlocked == 0)
                characterLocked = true;

            if (!left && PlayerData.SkinDUnlocked == 0)
                characterLocked = true;
            skinA = Characters.GranHippy;
            skinB = Characters.GranBanana;
            skinC = Characters.GranPanda;
            skinD = left ? Characters.GranGirl : Characters.GranZombie;
            break;
            case 5:
            if (PlayerData.SkinHUnlocked == 0)
                previousCharacterLocked = true;
            if (left && PlayerData.SkinGirlUnlocked == 0)
                characterLocked = true;
            if (!left && PlayerData.SkinEUnlocked == 0)
                characterLocked = true;

            skinA = Characters.GranBanana;
            skinB = Characters.GranPanda;
            skinC = Characters.GranGirl;
            skinD = left ? Characters.GranNinja : Characters.GranHippy;
            break;
            case 6:
            if (PlayerData.SkinGirlUnlocked == 0)
                previousCharacterLocked = true;
            if (left && PlayerData.SkinNinjaUnlocked == 0)
                characterLocked = true;

            if (!left && PlayerData.SkinHUnlocked == 0)
                characterLocked = true;
            skinA = Characters.GranPanda;
            skinB = Characters.GranGirl;
            skinC = Characters.GranNinja;
            skinD = left ? Characters.GranDino : Characters.GranBanana;
            break;

            case 7:
            if (PlayerData.SkinNinjaUnlocked == 0)
                previousCharacterLocked = true;
            if (left && PlayerData.SkinFUnlocked == 0)
                characterLocked = true;
            if (!left && PlayerData.SkinGirlUnlocked == 0)
                characterLocked = true;
            skinA = Characters.GranGirl;
            skinB = Characters.GranNinja;
            skinC = Characters.GranDino;
            skinD = left ? Characters.GranPenguin : Characters.GranPanda;
            break;
            case 8:
            if (PlayerData.SkinFUnlocked == 0)
                previousCharacterLocked = true;
            if (left && PlayerData.SkinGUnlocked == 0)
                characterLocked = true;

            if (!left && PlayerData.SkinNinjaUnlocked == 0)
                characterLocked = true;
            skinA = Characters.GranNinja;
            skinB = Characters.GranDino;
            skinC = Characters.GranPenguin;
            skinD = left ? Characters.GranXmas : Characters.GranGirl;
            break;
            case 9:
            if (PlayerData.SkinGUnlocked == 0)
                previousCharacterLocked = true;
            if (!left && PlayerData.SkinFUnlocked == 0)
                characterLocked = true;
            skinA = Characters.GranDino;
            skinB = Characters.GranPenguin;
            skinC = Characters.GranXmas;
            skinD = left ? Characters.GranOriginal : Characters.GranNinja;

            break;
            case 10:
            if (!left && PlayerData.SkinGUnlocked == 0)
                characterLocked = true;
            skinA = Characters.GranPenguin;
            skinB = Characters.GranXmas;
            skinC = Characters.GranOriginal;
            skinD = left ? Characters.GranWonder : Characters.GranDino;
            break;
        }
        
        SkinnedMeshRenderer rendA = null;
        SkinnedMeshRenderer rendB = null;
        SkinnedMeshRenderer rendC = null;
        SkinnedMeshRenderer rendD = null;

        // Rest layout. A and C sit at x -0.2 and 0.2 with scale 1 and dark tints; B is centred at
        // scale 2 and full brightness; D starts at scale 0, so it is unseen until the slide grows
        // it. These tints go to each character's first SkinnedMeshRenderer's material, while the
        // slide loop tints all of its materials.
        if (skinA != null)
        {
            skinA.SetActiveRecursively(true);
            rendA = skinA.GetComponentInChildren<SkinnedMeshRenderer>();
            skinA.transform.localPosition = new Vector3(-0.2f, -0.1f, 1f);
            if (rendA != null)
                rendA.material.color = new Color(0.2f, 0.2f, 0.2f, 1f);
            skinA.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        if (skinB != null)
        {
            skinB.SetActiveRecursively(true);
            rendB = skinB.GetComponentInChildren<SkinnedMeshRenderer>();
            skinB.transform.localPosition = new Vector3(0f, -0.1f, 1f);
            if (rendB != null)
                rendB.material.color = new Color(1f, 1f, 1f, 1f);
            skinB.transform.localScale = new Vector3(2f, 2f, 2f);
        }

        if (skinC != null)
        {
            skinC.SetActiveRecursively(true);
            rendC = skinC.GetComponentInChildren<SkinnedMeshRenderer>();
            skinC.transform.localPosition = new Vector3(0.2f, -0.1f, 1f);
            if (rendC != null)
                rendC.material.color = new Color(0.1f, 0.1f, 0.1f, 1f);
            skinC.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        if (skinD != null)
        {
            skinD.SetActiveRecursively(true);
            rendD = skinD.GetComponentInChildren<SkinnedMeshRenderer>();
            // D waits on the side the incoming skin leaves: x 0.2 when the index goes up and C
            // moves to the centre, and -0.2 when it goes down and A does.
            skinD.transform.localPosition = new Vector3(left ? 0.2f : -0.2f, -0.1f, 1f);
            if (rendD != null)
                rendD.material.color = new Color(0.1f, 0.2f, 0.2f, 1f);
            skinD.transform.localScale = new Vector3(0f, 0f, 0f);
        }

        

        

        // Clears the dot at the current index. The filled image is set again at the new index, or
        // at the same index on the early exits below.
        foreach (var dot in SelectionDots)
        {
            SelectionDots[CurrentSelectedSkin].setSpriteImage("dot-empty.png");
        }
        // The padlock follows characterLocked, which is worked out for the direction passed in,
        // including on forceStop calls.
        if (characterLocked)
        {
            SpritePadlock.hidden = false;
        }
        else
        {
            SpritePadlock.hidden = true;
        }
        // forceStop keeps the rest layout, refills the dot and releases moving without changing
        // CurrentSelectedSkin.
        if (forceStop)
        {
            moving--;
            SelectionDots[CurrentSelectedSkin].setSpriteImage("dot-filled.png");
            yield break;
        }

        // A and C are null only when skinFrom is outside 0 to 10, because every case sets them.
        // The call then ends like forceStop, without moving.
        if (left && skinC == null)
        {
            moving--;
            SelectionDots[CurrentSelectedSkin].setSpriteImage("dot-filled.png");
            yield break;
        }
        if (!left && skinA == null)
        {
            moving--;
            SelectionDots[CurrentSelectedSkin].setSpriteImage("dot-filled.png");
            yield break;
            
        }

        // left raises the index. Wrapping: 10 going up becomes 0, and 0 going down becomes 10.
        if (!left)
            CurrentSelectedSkin--;
        else
            CurrentSelectedSkin++;

        if (CurrentSelectedSkin < 0)
            CurrentSelectedSkin = 10;
        if (CurrentSelectedSkin > 10)
            CurrentSelectedSkin = 0;

        SelectionDots[CurrentSelectedSkin].setSpriteImage("dot-filled.png");
        // Runs as soon as the index changes, so the buttons already match the skin sliding in
        // while the slide is still playing.
        DecideUnlockCostumeButton();
        
        // Each pass draws one frame. Once t reaches 1 it is clamped, and that last pass draws the
        // exact final pose before the loop ends.
        bool movingCharacters = true;
        while (movingCharacters)
        {
            
            if (t >= 1f)
            {
                t = 1f;
                movingCharacters = false;
            }

            // Index going up. A shrinks from 1 to 0. B shrinks from 2 to 1, slides to -0.2 and
            // dims to 0.1. C grows from 1 to 2, slides to the centre and brightens to 1.0, or to
            // 0.3 if locked. D grows from 0 to 1 in C's old slot. Example at t 0.5 with B
            // unlocked: B is at scale 1.5, x -0.1, brightness 0.55.
            if (left)
            {
                if (skinA != null)
                {
                    float skinAScale = Mathf.Lerp(1f, 0f, t);
                    skinA.transform.localScale = new Vector3(skinAScale, skinAScale, skinAScale);
                }

                if (skinB != null)
                {
                    float skinBScale = Mathf.Lerp(2f, 1f, t);
                    skinB.transform.localScale = new Vector3(skinBScale, skinBScale, skinBScale);
                    float skinBXPos = Mathf.Lerp(0f, -0.2f, t);
                    skinB.transform.localPosition = new Vector3(skinBXPos, -0.1f, 1f);
                    // A locked outgoing skin starts from 0.3, the same brightness a locked skin
                    // reaches when it slides into the centre.
                    float skinBColor = Mathf.Lerp(previousCharacterLocked ? 0.3f : 1.0f, 0.1f, t);
                    foreach (var m in rendB.materials)
                    {
                        m.color = new Color(skinBColor, skinBColor, skinBColor, 1f);
                    }
                    
                }

                if (skinC != null)
                {
                    float skinCScale = Mathf.Lerp(1f, 2f, t);
                    skinC.transform.localScale = new Vector3(skinCScale, skinCScale, skinCScale);
                    float skinCXPos = Mathf.Lerp(0.2f, 0f, t);
                    skinC.transform.localPosition = new Vector3(skinCXPos, -0.1f, 1f);
                    float skinCColor = Mathf.Lerp(0.1f, characterLocked ? 0.3f : 1.0f, t);
                    foreach (var m in rendC.materials)
                    {
                        m.color = new Color(skinCColor, skinCColor, skinCColor, 1f);
                    }
                }
                if (skinD != null)
                {
                    float skinDScale = Mathf.Lerp(0f, 1f, t);
                    skinD.transform.localScale = new Vector3(skinDScale, skinDScale, skinDScale);
                    // D is held at a fixed dark tint on every frame while it grows.
                    foreach (var m in rendD.materials)
                    {
                        m.color = new Color(0.1f, 0.1f, 0.1f, 1f);
                    }
                }
            }
            else
            {
                // Index going down mirrors the case above. A grows from 1 to 2 into the centre and
                // brightens to 1.0, or 0.3 if locked. B shrinks and slides to 0.2. C shrinks away.
                // D grows at -0.2.
                if (skinA != null)
                {
                    float skinAScale = Mathf.Lerp(1f, 2f, t);
                    skinA.transform.localScale = new Vector3(skinAScale, skinAScale, skinAScale);

                    float skinAXPos = Mathf.Lerp(-0.2f, 0f, t);
                    skinA.transform.localPosition = new Vector3(skinAXPos, -0.1f, 1f);
                    float skinAColor = Mathf.Lerp(0.1f, characterLocked ? 0.3f : 1.0f, t);
                    foreach (var m in rendA.materials)
                    {
                        m.color = new Color(skinAColor, skinAColor, skinAColor, 1f);
                    }
                }
                
                if (skinB != null)
                {
                    float skinBScale = Mathf.Lerp(2f, 1f, t);
                    skinB.transform.localScale = new Vector3(skinBScale, skinBScale, skinBScale);
                    float skinBXPos = Mathf.Lerp(0f, 0.2f, t);
                    skinB.transform.localPosition = new Vector3(skinBXPos, -0.1f, 1f);
                    float skinBColor = Mathf.Lerp(previousCharacterLocked ? 0.3f : 1.0f, 0.1f, t);
                    foreach (var m in rendB.materials)
                    {
                        m.color = new Color(skinBColor, skinBColor, skinBColor, 1f);
                    }
                }
                if (skinC != null)
                {
                    float skinCScale = Mathf.Lerp(1f, 0f, t);
                    skinC.transform.localScale = new Vector3(skinCScale, skinCScale, skinCScale);
                }

                if (skinD != null)
                {
                    float skinDScale = Mathf.Lerp(0f, 1f, t);
                    skinD.transform.localScale = new Vector3(skinDScale, skinDScale, skinDScale);
                    foreach (var m in rendD.materials)
                    {
                        m.color = new Color(0.1f, 0.1f, 0.1f, 1f);
                    }
                }
            }
            

            // t is advanced after drawing, so the first frame shows t at 0, which is the rest
            // layout.
            t += (Time.deltaTime * timeScale);
            yield return new WaitForEndOfFrame();
        }

        // moving is released only after the final pose is drawn, so arrow and swipe input is
        // ignored until the slide ends.
        moving--;
        yield break;

    }

}
