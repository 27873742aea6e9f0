/*
 * Builds and runs an end-of-run screen. It shows the run's score, distance and coins, a short
 * friends leaderboard, social and navigation buttons, a store button with a badge counting
 * affordable upgrades, and a ten-position costume carousel of 3D models. OnCreate runs from the
 * constructor, creates every widget once and chains most positions through parentUIObject. Show
 * refreshes values from GameData and PlayerData and lays out the carousel; Hide hides everything
 * and saves the centred costume if it is unlocked. Arrow taps and swipes start the
 * MoveCurrentSkinSelection coroutine, which shares the moving counter and CurrentSelectedSkin with
 * the unlock-button logic. CurrentSelectedSkin uses the carousel's own order, so
 * ShowCurrentSkinInCharacterSelect and UpdateCharacterSkin convert it to and from
 * PlayerData.SkinSelected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MenuLevelEndOld : Menu 
{
	/// <summary>
	/// Carousel scales: the centred costume is drawn at CHAR_SELECT_MAX_SCALE and its two
	/// neighbours at CHAR_SELECT_MIN_SCALE. The model entering on a step grows from zero up to the
	/// minimum.
	/// </summary>
	private const float CHAR_SELECT_MAX_SCALE	= 1.5f;
	private const float CHAR_SELECT_MIN_SCALE	= 0.75f;
	private const float CHAR_SELECT_HEIGHT		= -0.225f;	// aligned with ground
	/// <summary>
	/// Local x offset of the two side models from the centre model, which sits at x = 0, so each
	/// step slides models by exactly this distance.
	/// </summary>
	private const float CHAR_SELECT_MESH_DIST	= 0.15f;

	// UI elemnts
	private List<UITextInstance>	m_FriendsTexts				= new List<UITextInstance>();

	public UISprite					TextScore;						// Reads "Score"
	public UISprite					TextDistance;					// Reads "Distance"
	public UISprite					TextCoins;						// Reads "Coins"
    public UISprite					TextMultiplier;

	public UISprite					SpriteHighScoreStar;
	public UISprite					SpriteHighScoreText;
    public UISprite                 StoreButtonCircle;
    public UISprite					CoinIcon;

    /// <summary>
    /// Ten page dots, one per carousel index 0–9; the dot at CurrentSelectedSkin is drawn filled.
    /// </summary>
    public UISprite[]               SelectionDots;

	public UIButton					ButtonTwitter;					
	public UIButton					ButtonGameCenter;				
	public UIButton					ButtonFacebook;					
	public UIButton					ButtonRunAgain;					
	public UIButton					ButtonShop;						
	public UIButton					ButtonHome;						
	/// <summary>
	/// Built as a button with a touch margin. MoveCurrentSkinSelection shows it over the carousel
	/// when the costume its step moves onto is locked.
	/// </summary>
	public UIButton					SpritePadlock;					
	public UIButton					ButtonLeftArrow;					
	public UIButton					ButtonRightArrow;						
	public UIButton					ButtonUnlockCostume;					

	public UITextInstance			TextStatScore;
	public UITextInstance			TextStatDistance;
	public UITextInstance			TextStatCoins;
    public UITextInstance           TextStatMultiplier;
    /// <summary>
    /// Count text drawn inside StoreButtonCircle.
    /// </summary>
    public UITextInstance           TextStoreAmountPurchaseable;

	/// <summary>
	/// Holds the costume models and the Back object that Show and Hide switch on and off.
	/// Characters.Deactivate is called before the carousel enables the models it lays out.
	/// </summary>
	public GranRunCharacters		Characters;

	/// <summary>
	/// Count of running carousel steps. MoveCurrentSkinSelection returns at once while it is above
	/// zero, so a tap or swipe during an animation is dropped, not queued. Every exit path of that
	/// coroutine decrements it again.
	/// </summary>
	private int						moving						= 0;

	/// <summary>
	/// Carousel index 0–9 of the centred costume, not the PlayerData.SkinSelected value. Indices
	/// 5–9 map to stored values 7, 8, 9, 5, 6; the rest are equal.
	/// </summary>
	public int						CurrentSelectedSkin;

	/// <summary>
	/// Set once the "liked" artwork for that button exists, so Show swaps each social button at
	/// most once.
	/// </summary>
	private bool					m_HasUsedFacebook			= false;
	private bool					m_HasUsedTwitter			= false;
    	
	/// <summary>
	/// Number of upgrade lines, 0 to 6, that are below level 5 and affordable with the coins to
	/// spend. UpdateNumUpgradesAvailable sets it and the store badge shows it.
	/// </summary>
	private int						m_UpgradesAvailable;

    /// <summary>
    /// Rows filled during the current UpdateFriendScoreList pass; also the index of the next row
    /// that AddFriendToScoreBoard writes.
    /// </summary>
    private int                     m_FriendsAddedToBoard;
	
	public MenuLevelEndOld() : base()
	{
		// Widgets are built during construction, so every UI field is set before Show or Hide can
		// reach it.
		OnCreate();
	}
	

	public override void OnCreate()
	{
		// Uniform scale taken from the width factor, applied to most widgets so they size with the
		// screen width.
		Vector3 v = new Vector3(DrawingSettings.WidthMultiplier,DrawingSettings.WidthMultiplier,DrawingSettings.WidthMultiplier);
							
		TextScore			= MenuToolKit.addSprite("title-score3.png", 0, 0);
		TextScore.scale		= v*0.9f;
		// TextScore anchors the score, distance, coins, coin icon and high-score star, which are
		// all positioned relative to it.
		TextScore.pixelsFromTop((int)(35.0f*DrawingSettings.HeightMultiplier));
		
		// Show destroys this text and creates it again with the run's score.
		TextStatScore		= YellowTextLarge.addTextInstance("999,999,999");
		TextStatScore.textScale = 0.8f*DrawingSettings.WidthMultiplier;
		TextStatScore.parentUIObject = TextScore;
		TextStatScore.positionFromTop(0.8f);

		// Show replaces these distance and coin texts with large-font versions at new positions.
		TextStatDistance			= YellowTextSmall.addTextInstance(AVUtility.NumberWithCommas(GameData.DistanceThisRun) + "m");
		TextStatDistance.textScale = DrawingSettings.WidthMultiplier;
		TextStatDistance.parentUIObject = TextScore;
		TextStatDistance.positionFromLeft(1.1f);

		TextStatCoins				= YellowTextSmall.addTextInstance(AVUtility.NumberWithCommas(GameData.CoinsCollectedOnRun));
		TextStatCoins.textScale = DrawingSettings.WidthMultiplier;
		TextStatCoins.parentUIObject = TextScore;
		TextStatCoins.positionFromLeft(1.0f, 1.1f);

		// Home sits at a fixed corner. Facebook, Twitter and Game Center hang below it in a chain,
		// each placed with positionFromTop(1.1f) relative to the button above.
		ButtonHome 			= UIButton.create(MenuToolKit, "button-home4-normal.png", "button-home4-press.png", 0, 0);
		ButtonHome.scale				= v;
		ButtonHome.pixelsFromTopLeft((int)(10.0f*DrawingSettings.WidthMultiplier), (int)(10.0f*DrawingSettings.WidthMultiplier));

		// When the page is already liked at creation, the liked artwork is used now and the flag
		// stops Show from swapping it again.
		if (PlayerData.FacebookLiked == 1)
		{
			m_HasUsedFacebook = true;
			ButtonFacebook		 = UIButton.create(MenuToolKit, "button-facebook-normal2.png", "button-facebook-press2.png", 0, 0);	
		}
		else
		{
			ButtonFacebook		 = UIButton.create(MenuToolKit, "button-facebook250sml-normal.png", "button-facebook250sml-press.png", 0, 0);	
		}
		ButtonFacebook.scale					= v;
		ButtonFacebook.parentUIObject			= ButtonHome;
		ButtonFacebook.positionFromTop(1.1f);
		
		if (PlayerData.TwitterLiked == 1)
		{
			m_HasUsedTwitter = true;
			ButtonTwitter		= UIButton.create(MenuToolKit, "button-twitter-normal.png", "button-twitter-press.png", 0, 0);	
		}
		else
		{
			ButtonTwitter		= UIButton.create(MenuToolKit, "button-twitter250sml-normal.png", "button-twitter250sml-press.png", 0, 0);	
		}
		ButtonTwitter.scale				= v;
		ButtonTwitter.parentUIObject		= ButtonFacebook;
		ButtonTwitter.positionFromTop(1.1f);
		
		ButtonGameCenter 	= UIButton.create(MenuToolKit, "button-gamecenter-normal.png", "button-gamecenter-press.png", 0, 0);	
		ButtonGameCenter.parentUIObject		= ButtonTwitter;
		ButtonGameCenter.scale					= v; 
		ButtonGameCenter.positionFromTop(1.1f);		

		// Run Again and Unlock Costume share the same corner position; for an index in 0–9,
		// DecideUnlockCostumeButton shows exactly one of them.
		ButtonRunAgain		 = UIButton.create(MenuToolKit, "button-playagain2-normal.png", "button-playagain2-press.png", 0, 0);	
		ButtonRunAgain.scale					= v;
		ButtonRunAgain.pixelsFromBottomRight(90, 20);

		ButtonUnlockCostume		 = CreateButton("button-unlockcostume-normal.png", "button-unlockcostume-press.png");	
		ButtonUnlockCostume.scale					= v;
		ButtonUnlockCostume.pixelsFromBottomRight(90, 20);
		
		ButtonShop			 = UIButton.create(MenuToolKit, "button-store2-normal.png", "button-store2-press.png", 0, 0);	
		ButtonShop.scale					= v;
		ButtonShop.parentUIObject			= ButtonRunAgain;
		// The store button is positioned from Run Again, its parent, so moving Run Again moves it
		// too.
		ButtonShop.positionFromCenter(0, -0.85f);	

        // Starts the shop pulse. OnShopScaleCompleteUp and OnShopScaleCompleteDown restart each
        // other from onComplete, so nothing here stops it, hidden or not.
        OnShopScaleCompleteUp();

		SpritePadlock 	= CreateButton("icon-padlock.png", "icon-padlock.png");
		// Touch margins are scaled by the width factor; for example, a factor of 2 gives
		// UIEdgeOffsets(140) around the padlock.
		SpritePadlock.highlightedTouchOffsets 	= new UIEdgeOffsets((int)(70.0f*DrawingSettings.WidthMultiplier));
		SpritePadlock.normalTouchOffsets 	= new UIEdgeOffsets((int)(70.0f*DrawingSettings.WidthMultiplier));
		SpritePadlock.scale				= v;
		SpritePadlock.positionFromCenter(0.125f, 0.0f);

		ButtonLeftArrow	= CreateButton ("arrow-left2.png", "arrow-left2.png");
		ButtonLeftArrow.positionFromCenter(0.125f, -0.35f);
		// Left arrow passes left = false: the models slide right and the index steps down by one,
		// wrapping from 0 to 9.
		ButtonLeftArrow.onTouchUpInside += (UIButton sender) =>
		{
			MenuManager.Manager.StartCoroutine(MoveCurrentSkinSelection(CurrentSelectedSkin, false, false));
		};
		ButtonLeftArrow.normalTouchOffsets 		= new UIEdgeOffsets((int)(50.0f*DrawingSettings.WidthMultiplier));
		ButtonLeftArrow.highlightedTouchOffsets 	= new UIEdgeOffsets((int)(75.0f*DrawingSettings.WidthMultiplier));
		
		ButtonRightArrow	= CreateButton ("arrow-right2.png", "arrow-right2.png");
		ButtonRightArrow.positionFromCenter(0.125f, 0.35f);
		// Right arrow passes left = true: the models slide left, the right neighbour becomes
		// centred, and the index steps up, wrapping from 9 to 0.
		ButtonRightArrow.onTouchUpInside += (UIButton sender) =>
		{
			MenuManager.Manager.StartCoroutine(MoveCurrentSkinSelection(CurrentSelectedSkin, true, false));
		};
		ButtonRightArrow.normalTouchOffsets 	 	= new UIEdgeOffsets((int)(50.0f*DrawingSettings.WidthMultiplier));
		ButtonRightArrow.highlightedTouchOffsets 	= new UIEdgeOffsets((int)(75.0f*DrawingSettings.WidthMultiplier));

        // Ten dots, matching the ten carousel indices handled by the switches below.
        SelectionDots = new UISprite[] { CreateSprite("dot-empty.png"), CreateSprite("dot-empty.png"), CreateSprite("dot-empty.png"), CreateSprite("dot-empty.png"), CreateSprite("dot-empty.png"), CreateSprite("dot-empty.png"), CreateSprite("dot-empty.png"), CreateSprite("dot-empty.png"), CreateSprite("dot-empty.png"), CreateSprite("dot-empty.png") };
        // Dot 5 is placed first. Dots 4 down to 0 are each chained to their right-hand neighbour
        // and dots 6 to 9 to their left-hand one, 1.3 apart, so the row spreads out from that one
        // dot.
        int initialDot = SelectionDots.Length / 2;
        float spacing = 1.3f;
        SelectionDots[initialDot].positionFromCenter(0.225f, 0);

        for (int i = (initialDot - 1); i >= 0; i--)
        {
            SelectionDots[i].parentUIObject = SelectionDots[i + 1];
            SelectionDots[i].positionFromRight(spacing);
        }

        for (int i = (initialDot + 1); i < SelectionDots.Length; i++)
        {
            SelectionDots[i].parentUIObject = SelectionDots[i - 1];
            SelectionDots[i].positionFromLeft(spacing);
        }

        SpriteHighScoreStar = CreateSprite("highscore-star2.png");
        SpriteHighScoreStar.parentUIObject = TextScore;
        SpriteHighScoreStar.positionFromCenter(0, 1.0f);
        // Origin in the centre, so the pulse scales the star about its middle.
        SpriteHighScoreStar.gameObjectOriginInCenter = true;

        // Starts the star pulse: from 1.0 to 0.7 times the width factor over 0.3 s, then back to
        // 1.0 over 0.5 s, repeating through the two onComplete callbacks.
        OnHighScoreStarScaleCompleteUp();

        SpriteHighScoreText = CreateSprite("highscore2.png");
        SpriteHighScoreText.parentUIObject = SpriteHighScoreStar;
        SpriteHighScoreText.positionCenter();

        StoreButtonCircle = CreateSprite("store-number-panel.png");
		StoreButtonCircle.parentUIObject = ButtonShop;
        StoreButtonCircle.scale = new Vector3(DrawingSettings.WidthMultiplier, DrawingSettings.WidthMultiplier, 1);
        StoreButtonCircle.positionFromTopRight(-0.1f, -0.1f);

        // Show recreates this text with the computed count or hides it.
        TextStoreAmountPurchaseable = WhiteTextLarge.addTextInstance("6");
        TextStoreAmountPurchaseable.parentUIObject = StoreButtonCircle;
        TextStoreAmountPurchaseable.scale = StoreButtonCircle.scale;
        TextStoreAmountPurchaseable.positionCenter();

		CoinIcon				= CreateSprite("coin-1.png");
		CoinIcon.scale	        = v*0.75f;

		// OnSwipe handles swipes, and acts only while the store button is visible.
		InputManager.Instance.TouchSwipe += OnSwipe;
	}

    public override void OnUpdate()
    {
        // While the badge is shown, its text is rescaled each frame to 80% of the badge and kept
        // at a fixed pixel offset inside it; a badge scale of 1.5 gives text scale 1.2.
        if(!StoreButtonCircle.hidden)
        {
            TextStoreAmountPurchaseable.scale = StoreButtonCircle.scale * 0.8f;
            TextStoreAmountPurchaseable.pixelsFromTop((int)(5.0f * DrawingSettings.WidthMultiplier), (int)(6.0f * DrawingSettings.WidthMultiplier));
        }
    }

    void OnHighScoreStarScaleCompleteDown()
    {	
        SpriteHighScoreStar.scaleFromTo(0.5f, new Vector3(0.7f, 0.7f, 0.7f) * DrawingSettings.WidthMultiplier, new Vector3(1.0f, 1.0f, 1.0f) * DrawingSettings.WidthMultiplier, Easing.Quartic.easeIn).onComplete = OnHighScoreStarScaleCompleteUp;
    }
    
    void OnHighScoreStarScaleCompleteUp()
    {	
        SpriteHighScoreStar.scaleFromTo(0.3f, new Vector3(1.0f, 1.0f, 1.0f) * DrawingSettings.WidthMultiplier, new Vector3(0.7f, 0.7f, 0.7f) * DrawingSettings.WidthMultiplier, Easing.Quartic.easeOut).onComplete = OnHighScoreStarScaleCompleteDown;
    }

    void OnShopScaleCompleteDown()
    {	
        ButtonShop.scaleFromTo(0.8f, new Vector3(0.9f, 0.9f, 0.9f) * DrawingSettings.WidthMultiplier, new Vector3(1.1f, 1.1f, 1.1f) * DrawingSettings.WidthMultiplier, Easing.Linear.easeIn).onComplete = OnShopScaleCompleteUp;
    }

    /// <summary>
    /// Shop pulse: 1.1 to 0.9 times the width factor and back, 0.8 s each way with linear easing.
    /// </summary>
    void OnShopScaleCompleteUp()
    {
        ButtonShop.scaleFromTo(0.8f, new Vector3(1.1f, 1.1f, 1.1f) * DrawingSettings.WidthMultiplier, new Vector3(0.9f, 0.9f, 0.9f) * DrawingSettings.WidthMultiplier, Easing.Linear.easeOut).onComplete = OnShopScaleCompleteDown;
    }

    void OnSwipe(object sender, InputManager.Swipe s)
    {
        // A visible store button stands for the menu being shown; otherwise swipes are ignored.
        if(!ButtonShop.hidden)
        {
            // A left swipe does what the right arrow does: the models move left and the index
            // advances.
            if (s == InputManager.Swipe.Left)
                MenuManager.Manager.StartCoroutine(MoveCurrentSkinSelection(CurrentSelectedSkin, true, false));

            if (s == InputManager.Swipe.Right)
                MenuManager.Manager.StartCoroutine(MoveCurrentSkinSelection(CurrentSelectedSkin, false, false));
        }
    }

	public override void Show()
	{
		base.Show();
        // The advert shown here is hidden again in Hide.
        AVAdwhirlManager.Instance.ShowAdvertAtBase();
        Characters.Back.SetActiveRecursively(true);
	
		ButtonShop.hidden					= false;
		ButtonRunAgain.hidden				= false;
		// Game Center stays hidden while the other buttons in its chain are shown.
		ButtonGameCenter.hidden			= true;
		ButtonTwitter.hidden				= false; 
		ButtonFacebook.hidden				= false;
		ButtonHome.hidden					= false;
		TextScore.hidden					= false;
		TextStatScore.hidden				= false;
		TextStatDistance.hidden				= false;	
		TextStatCoins.hidden				= false;

		// Padlock and Unlock Costume start hidden; the carousel layout below decides their final
		// state.
		ButtonUnlockCostume.hidden 		= true;
		SpritePadlock.hidden 				= true;

		// When the like state changes after OnCreate, the plain button is replaced with the
		// "liked" artwork in its place in the Home, Facebook, Twitter, Game Center chain. The
		// flag ensures this swap happens only once.
		if (PlayerData.FacebookLiked == 1 && !m_HasUsedFacebook)
		{
			m_HasUsedFacebook = true;
			// Parents are cleared before the old button is destroyed, so Twitter is not left
			// attached to a destroyed object. Twitter is chained to the new button afterwards.
			ButtonFacebook.parentUIObject = null;
			ButtonTwitter.parentUIObject = null;
			ButtonFacebook.destroy();
			ButtonFacebook		 = UIButton.create(MenuToolKit, "button-facebook-normal2.png", "button-facebook-press2.png", 0, 0);	
			
			ButtonFacebook.scale					= new Vector3(DrawingSettings.WidthMultiplier, DrawingSettings.WidthMultiplier, 1);
			ButtonFacebook.parentUIObject			= ButtonHome;
			ButtonFacebook.positionFromTop(1.1f);
			ButtonTwitter.parentUIObject		= ButtonFacebook;
			MenuManager.Manager.UpdateFacebookPress();
		}
	
		if (PlayerData.TwitterLiked == 1 && !m_HasUsedTwitter)
		{
			m_HasUsedTwitter = true;
			// Same swap as for Facebook, one link further down the chain: Game Center is detached
			// first and attached again to the new Twitter button.
			ButtonTwitter.parentUIObject = null;
			ButtonGameCenter.parentUIObject = null;
			ButtonTwitter.destroy();
			ButtonTwitter		= UIButton.create(MenuToolKit, "button-twitter-normal.png", "button-twitter-press.png", 0, 0);	
			
			ButtonTwitter.scale				= new Vector3(DrawingSettings.WidthMultiplier, DrawingSettings.WidthMultiplier, 1);
			ButtonTwitter.parentUIObject		= ButtonFacebook;
			ButtonTwitter.positionFromTop(1.1f);
			ButtonGameCenter.parentUIObject		= ButtonTwitter;
			MenuManager.Manager.UpdateTwitterPress();
		}
	
		// The stat texts are destroyed and recreated, not updated; each is detached from TextScore
		// before it is destroyed.
		if(TextStatScore != null)
		{
			TextStatScore.parentUIObject = null;
			TextStatScore.destroy();
			TextStatScore				= null;
		}
		// The cast drops any fraction of the score, so 1234.9 is formatted from 1234.
		TextStatScore				= YellowTextLarge.addTextInstance(AVUtility.NumberWithCommas((int)GameData.ScoreThisRun));
        TextStatScore.textScale = 0.8f * DrawingSettings.WidthMultiplier;
		TextStatScore.parentUIObject = TextScore;
		TextStatScore.positionFromTop(0.8f);

		if(TextStatDistance != null)
		{
			TextStatDistance.parentUIObject = null;
			TextStatDistance.destroy();
			TextStatDistance				= null;
		}
		TextStatDistance				= YellowTextLarge.addTextInstance(AVUtility.NumberWithCommas(GameData.DistanceThisRun) + "m");
        TextStatDistance.textScale = 0.7f * DrawingSettings.WidthMultiplier;
		TextStatDistance.parentUIObject = TextScore;
		TextStatDistance.positionFromRight(0.0f, -1.075f);

		if(TextStatCoins != null)
		{
			// The coin icon is detached from the old coins text before that text is destroyed. It
			// is attached to the new text below and positioned with positionFromRight(1.1f)
			// against it.
			CoinIcon.parentUIObject = null;
			TextStatCoins.parentUIObject = null;
			TextStatCoins.destroy();
			TextStatCoins				= null;
		}
		TextStatCoins				= YellowTextLarge.addTextInstance(AVUtility.NumberWithCommas(GameData.CoinsCollectedOnRun));
        TextStatCoins.textScale = 0.7f * DrawingSettings.WidthMultiplier;
        TextStatCoins.parentUIObject = TextScore;
		TextStatCoins.positionFromRight(0.7f, -1.075f);

		CoinIcon.parentUIObject = TextStatCoins;
        CoinIcon.positionFromRight(1.1f);

        // All ten dots are reset to empty; the carousel layout below fills the one for the current
        // costume.
        foreach (UISprite sprite in SelectionDots)
        {
            sprite.hidden = false;
            sprite.setSpriteImage("dot-empty.png");
        }
        
        // Lays out the carousel without animation and sets the Run Again, Unlock Costume and
        // padlock visibility, overriding the defaults set above.
        ShowCurrentSkinInCharacterSelect();

        ButtonLeftArrow.hidden = false;
        ButtonRightArrow.hidden = false;

        // The high-score star is hidden on every Show; ShowHighScoreStar reveals it.
        SpriteHighScoreStar.hidden = true;
        SpriteHighScoreText.hidden = true;

        // The badge text is recreated with the count only when the count is positive. With no
        // affordable upgrade, the badge and its text are hidden and OnUpdate stops repositioning
        // them.
        UpdateNumUpgradesAvailable();
		if(m_UpgradesAvailable > 0)
        {
			if(TextStoreAmountPurchaseable != null)
			{
				TextStoreAmountPurchaseable.parentUIObject = null;
				TextStoreAmountPurchaseable.destroy();
			}
            TextStoreAmountPurchaseable = WhiteTextLarge.addTextInstance("" + m_UpgradesAvailable);
            TextStoreAmountPurchaseable.parentUIObject = StoreButtonCircle;
            TextStoreAmountPurchaseable.hidden = false;
		    StoreButtonCircle.hidden = false;
        }
        else
        {
            TextStoreAmountPurchaseable.hidden = true;
		    StoreButtonCircle.hidden = true;
        }

		// Friend scores are requested, and the list is drawn straight away from whatever
		// AVFacebookUnity.Instance.Friends holds at this moment.
		AVFacebookUnity.Instance.RetrieveFriendScores();
		UpdateFriendScoreList();
	}

	public void UpdateFriendScoreList()
	{
		// Returns at once while the menu is hidden, so a call after Hide leaves the hidden rows
		// untouched.
		if(_Hidden)
			return;

		AVFacebookUnity.Instance.SortFriendsByScore();

		// Becomes true once the user's own entry is reached in the sorted list.
		bool playerSet = false;

        m_FriendsAddedToBoard = 0;
		// Example with the user ranked 8th of 10: friends 1–4 fill rows 1–4 and friends 5–7 are
		// skipped. The user then fills row 5 as "8. Name - score", and friend 9 ends the loop. If
		// the user is in the top four, the fifth friend fills row 5; if the user is absent, only
		// four rows appear.
		for(int i = 0; i < AVFacebookUnity.Instance.Friends.Count; i++)
		{
			AVFacebookFriend friend = AVFacebookUnity.Instance.Friends[i];
			if(friend.ID == AVFacebookUnity.Instance.GetUserID())
				playerSet = true;

			if(m_FriendsAddedToBoard < 4)
			{
				AddFriendToScoreBoard(friend, i);
			}
			else if(m_FriendsAddedToBoard == 4 && playerSet == true) // Checks to see if the player has been added to leader board
			{
				AddFriendToScoreBoard(friend, i);
			}
			else if(m_FriendsAddedToBoard >= 5)
				break;
		}
	}

    /// <summary>
    /// Rows are created lazily and reused on later calls, each chained beneath the one before. Hide
    /// hides every row, and a row is shown again when it is filled, so rows left over from an
    /// earlier, longer list stay hidden.
    /// </summary>
    private void AddFriendToScoreBoard(AVFacebookFriend friend, int position)
    {
        // A new row is created only when the list has no row at this index yet, so the rows grow
        // to the largest count ever shown, at most five here.
        if (m_FriendsTexts.Count <= m_FriendsAddedToBoard)
        {
            UITextInstance friendName = WhiteTextSmall.addTextInstance(string.Empty);

            if (m_FriendsAddedToBoard == 0)
            {
                // The first row is placed from the screen's top-left; each later row is parented
                // to the row above and placed below it.
                friendName.positionFromTopLeft(0.2f, 0.35f);
            }
            else
            {
                friendName.parentUIObject = m_FriendsTexts[m_FriendsAddedToBoard - 1];
                friendName.positionFromTopLeft(1.75f, 0);
            }
            m_FriendsTexts.Add(friendName);
        }

        // Position is zero-based, so the friend at index 2 with 1500 points reads "3. Name -
        // 1500".
        m_FriendsTexts[m_FriendsAddedToBoard].text = "" + (position + 1) + ". " + friend.Name + " - " + friend.Score;
        m_FriendsTexts[m_FriendsAddedToBoard].hidden = false;
        m_FriendsAddedToBoard++;
    }

    public void UpdateNumUpgradesAvailable()
    {
        m_UpgradesAvailable = 0;
        // Each of the six lines counts when its level is below the cap of 5 and the coins cover
        // the price at the current level. The level check comes first, so price arrays are indexed
        // only with levels 0–4. Example: 900 coins, TimeSlow at level 2 costing 750 and every
        // other line costing more gives 1.
        if (PlayerData.TimeSlow < 5 && GameData.CoinsToSpend >= PlayerData.TimeSlowPrices[PlayerData.TimeSlow])
            m_UpgradesAvailable++;
        if (PlayerData.Sprint < 5 && GameData.CoinsToSpend >= PlayerData.SprintPrices[PlayerData.Sprint])
            m_UpgradesAvailable++;
        if (PlayerData.Invincibility < 5 && GameData.CoinsToSpend >= PlayerData.InvincibilityPrices[PlayerData.Invincibility])
            m_UpgradesAvailable++;
        if (PlayerData.CoinMultiplier < 5 && GameData.CoinsToSpend >= PlayerData.CoinMultiplierPrices[PlayerData.CoinMultiplier])
            m_UpgradesAvailable++;
        if (PlayerData.Magnet < 5 && GameData.CoinsToSpend >= PlayerData.MagnetPrices[PlayerData.Magnet])
            m_UpgradesAvailable++;
        if (PlayerData.TripleValue < 5 && GameData.CoinsToSpend >= PlayerData.TripleValuePrices[PlayerData.TripleValue])
            m_UpgradesAvailable++;
    }

	public override void Hide()
	{
		AVAdwhirlManager.Instance.HideAdvert();
		Characters.Back.SetActiveRecursively(false);
		Characters.Deactivate();
		// The selection is saved before the models are hidden; UpdateCharacterSkin keeps the
		// previous PlayerData.SkinSelected when the centred costume is locked.
		UpdateCharacterSkin();
		ButtonShop.hidden					= true;
		ButtonRunAgain.hidden				= true;
		ButtonGameCenter.hidden			= true;
		ButtonTwitter.hidden				= true; 
		ButtonFacebook.hidden				= true;
		ButtonHome.hidden					= true;
		TextScore.hidden					= true;
		TextStatScore.hidden				= true;
		TextStatDistance.hidden				= true;	
		TextStatCoins.hidden				= true;
		ButtonLeftArrow.hidden				= true;
		ButtonRightArrow.hidden				= true;
		ButtonUnlockCostume.hidden 			= true;
		SpriteHighScoreStar.hidden 			= true;
		SpriteHighScoreText.hidden 			= true;
		SpritePadlock.hidden 				= true;
        TextStoreAmountPurchaseable.hidden  = true;
		StoreButtonCircle.hidden            = true;

        foreach (UISprite sprite in SelectionDots)
        {
            sprite.hidden = true;
        }

        // Leaderboard rows are only hidden, never destroyed, and AddFriendToScoreBoard reuses them
        // on the next Show.
        foreach (UITextInstance friendName in m_FriendsTexts)
        {
            friendName.hidden = true;
        }

		base.Hide();
	}

    /// <summary>
    /// Show hides the star and its text each time; this reveals both for the current showing.
    /// </summary>
    public void ShowHighScoreStar()
    {
        SpriteHighScoreStar.hidden = false;
        SpriteHighScoreText.hidden = false;
    }

	public override void OnDestroy()
	{
	}


	public void ShowCurrentSkinInCharacterSelect()
	{
		Characters.Deactivate();

		// Converts the stored value to a carousel index: 7→5, 8→6, 9→7, 5→8, 6→9, with 0–4
		// unchanged. Each test reads PlayerData.SkinSelected, not the converted value, so no two
		// mappings can apply in a row.
		CurrentSelectedSkin = PlayerData.SkinSelected;

		if(PlayerData.SkinSelected == 7)
			CurrentSelectedSkin = 5;
		if(PlayerData.SkinSelected == 8)
			CurrentSelectedSkin = 6;
		if(PlayerData.SkinSelected == 9)
			CurrentSelectedSkin = 7;
		if(PlayerData.SkinSelected == 5)
			CurrentSelectedSkin = 8;
		if(PlayerData.SkinSelected == 6)
			CurrentSelectedSkin = 9;

		// With forceStop the coroutine lays out the four models at rest and fills the dot without
		// changing the index. Because that path has no yield before it ends, the layout finishes
		// inside StartCoroutine, before DecideUnlockCostumeButton runs. If a step is already
		// running, no layout happens.
		MenuManager.Manager.StartCoroutine(MoveCurrentSkinSelection(CurrentSelectedSkin, true, true));

		DecideUnlockCostumeButton();
	}

	public void UpdateCharacterSkin()
	{	
		// Returns without saving when the centred costume is locked. Index 0 has no case, so it is
		// always saved. The flag tested for each index is the same one MoveCurrentSkinSelection
		// and DecideUnlockCostumeButton use.
		switch(CurrentSelectedSkin)
		{
		    case 1:
				if(PlayerData.SkinBUnlocked == 0)
					return;
		     	break;
		    case 2:
				if(PlayerData.SkinCUnlocked == 0)
					return;
		     	break;
		    case 3:
				if(PlayerData.SkinDUnlocked == 0)
					return;
		     	break;
		    case 4:
				if(PlayerData.SkinEUnlocked == 0)
					return;
		     	break;
		    case 5:
				if(PlayerData.SkinHUnlocked == 0)
					return;
		     	break;
		    case 6:
				if(PlayerData.SkinGirlUnlocked == 0)
					return;
		     	break;
		    case 7:
				if(PlayerData.SkinNinjaUnlocked == 0)
					return;
		     	break;
		    case 8:
				if(PlayerData.SkinFUnlocked == 0)
					return;
		     	break;
		    case 9:
				if(PlayerData.SkinGUnlocked == 0)
					return;
		     	break;
		}

		// Inverse of the conversion in ShowCurrentSkinInCharacterSelect: 5→7, 6→8, 7→9, 8→5, 9→6,
		// others stored as they are. A show followed by a hide with no step therefore writes back
		// the same value.
		if(CurrentSelectedSkin == 5)
			PlayerData.SkinSelected = 7;
		else if(CurrentSelectedSkin == 6)
			PlayerData.SkinSelected = 8;
		else if(CurrentSelectedSkin == 7)
			PlayerData.SkinSelected = 9;
		else if(CurrentSelectedSkin == 8)
			PlayerData.SkinSelected = 5;
		else if(CurrentSelectedSkin == 9)
			PlayerData.SkinSelected = 6;
		else
			PlayerData.SkinSelected = CurrentSelectedSkin;
	}

	public void DecideUnlockCostumeButton()
	{
		// For an unlocked costume, Run Again replaces Unlock Costume and the padlock is hidden.
		// For a locked one, Unlock Costume replaces Run Again and the padlock is left as
		// MoveCurrentSkinSelection set it. An index outside 0–9 changes nothing.
		switch(CurrentSelectedSkin)
		{
		    case 0:
				SpritePadlock.hidden = true;
				ButtonUnlockCostume.hidden = true;
				ButtonRunAgain.hidden = false;
		     	break;
		    case 1:
				if(PlayerData.SkinBUnlocked == 1)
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
				if(PlayerData.SkinCUnlocked == 1)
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
				if(PlayerData.SkinDUnlocked == 1)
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
				if(PlayerData.SkinEUnlocked == 1)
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
				if(PlayerData.SkinHUnlocked == 1)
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
				if(PlayerData.SkinGirlUnlocked == 1)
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
				if(PlayerData.SkinNinjaUnlocked == 1)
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
				if(PlayerData.SkinFUnlocked == 1)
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
				if(PlayerData.SkinGUnlocked == 1)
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
		}
	}

	/// <summary>
	/// Performs one carousel step, or with forceStop a static layout, over four models: A left of
	/// centre, B centred, C right of centre, and D, which enters at scale zero. With left = true
	/// the models slide left, C becomes centred, D grows in on the right and the index goes up.
	/// With left = false, A becomes centred, D appears on the left and the index goes down.
	/// </summary>
	private IEnumerator MoveCurrentSkinSelection(int skinFrom, bool left, bool forceStop)
	{
		// Drops the request while another step runs; because it returns here, the wait loop below
		// is never entered with moving above zero.
		if(moving > 0)
			yield break;
		while(moving > 0)
		{
			yield return new WaitForEndOfFrame();
		}
		
		// Takes the guard, which is released on each of the three early exits and at the end.
		moving++;
		float t = 0;
		// t grows by deltaTime × 5, so a step lasts about 0.2 s, roughly 13 frames at 60 frames
		// per second.
		float timeScale = 5.0f;

		Characters.Deactivate();

		GameObject skinA = null;
		GameObject skinB = null;
		GameObject skinC = null;
		GameObject skinD = null;

		bool characterLocked = false;
		bool previousCharacterLocked = false;

		// Carousel order for indices 0–9 is Original, Wonder, Zombie, Hippy, Banana, Panda, Girl,
		// Ninja, Dino, Penguin. For index n, A is n−1, B is n, C is n+1, and D is n+2 when left or
		// n−2 otherwise, all wrapping modulo 10. For example, index 0 with left = false uses
		// Penguin, Original, Wonder and Dino.
		switch(skinFrom)
		{
        	case 0:
				// characterLocked refers to the costume this step would centre: index n+1 when
				// left, n−1 otherwise. Index 0 has no unlock flag, so cases 1 and 9 test only the
				// direction that does not land on it.
				if(left && PlayerData.SkinBUnlocked == 0)
					characterLocked = true;
				if(!left && PlayerData.SkinGUnlocked == 0)
					characterLocked = true;

				skinA = Characters.GranPenguin;
				skinB = Characters.GranOriginal;
                skinC = Characters.GranWonder;
				if(left)
                	skinD = Characters.GranZombie;
				else
                	skinD = Characters.GranDino;
            	break;
        	case 1:
				if(PlayerData.SkinBUnlocked == 0)
					previousCharacterLocked = true;
				if(left && PlayerData.SkinCUnlocked == 0)
					characterLocked = true;

            	skinA = Characters.GranOriginal;
				skinB = Characters.GranWonder;
                skinC = Characters.GranZombie;
				if(left)
                	skinD = Characters.GranHippy;
				else
                	skinD = Characters.GranPenguin;
           		break;
        	case 2:
				if(PlayerData.SkinCUnlocked == 0)
					previousCharacterLocked = true;
				if(left && PlayerData.SkinDUnlocked == 0)
					characterLocked = true;
				if(!left && PlayerData.SkinBUnlocked == 0)
					characterLocked = true;

            	skinA = Characters.GranWonder;
				skinB = Characters.GranZombie;
                skinC = Characters.GranHippy;
				if(left)
                	skinD = Characters.GranBanana;
				else
                	skinD = Characters.GranOriginal;
            	break;
        	case 3:
				if(PlayerData.SkinDUnlocked == 0)
					previousCharacterLocked = true;
				if(left && PlayerData.SkinEUnlocked == 0)
					characterLocked = true;
				if(!left && PlayerData.SkinCUnlocked == 0)
					characterLocked = true;

            	skinA = Characters.GranZombie;
				skinB = Characters.GranHippy;
                skinC = Characters.GranBanana;
				if(left)
                	skinD = Characters.GranPanda;
				else
                	skinD = Characters.GranWonder;
            	break;
        	case 4:
				if(PlayerData.SkinEUnlocked == 0)
					previousCharacterLocked = true;
				if(left && PlayerData.SkinHUnlocked == 0)
					characterLocked = true;
				if(!left && PlayerData.SkinDUnlocked == 0)
					characterLocked = true;

            	skinA = Characters.GranHippy;
				skinB = Characters.GranBanana;
                skinC = Characters.GranPanda;
				if(left)
                	skinD = Characters.GranGirl;
				else
                	skinD = Characters.GranZombie;
            	break;
        	case 5:
				if(PlayerData.SkinHUnlocked == 0)
					previousCharacterLocked = true;
				if(left && PlayerData.SkinGirlUnlocked == 0)
					characterLocked = true;
				if(!left && PlayerData.SkinEUnlocked == 0)
					characterLocked = true;

            	skinA = Characters.GranBanana;
				skinB = Characters.GranPanda;
                skinC = Characters.GranGirl;
				if(left)
                	skinD = Characters.GranNinja;
				else
                	skinD = Characters.GranHippy;
            	break;
        	case 6:
				if(PlayerData.SkinGirlUnlocked == 0)
					previousCharacterLocked = true;
				if(left && PlayerData.SkinNinjaUnlocked == 0)
					characterLocked = true;
				if(!left && PlayerData.SkinHUnlocked == 0)
					characterLocked = true;

            	skinA = Characters.GranPanda;
				skinB = Characters.GranGirl;
                skinC = Characters.GranNinja;
				if(left)
                	skinD = Characters.GranDino;
				else
                	skinD = Characters.GranBanana;
            	break;
        	case 7:
				if(PlayerData.SkinNinjaUnlocked == 0)
					previousCharacterLocked = true;
				if(left && PlayerData.SkinFUnlocked == 0)
					characterLocked = true;
				if(!left && PlayerData.SkinGirlUnlocked == 0)
					characterLocked = true;

				skinA = Characters.GranGirl;
				skinB = Characters.GranNinja;
                skinC = Characters.GranDino;
				if(left)
                	skinD = Characters.GranPenguin;
				else
                	skinD = Characters.GranPanda;
            	break;
        	case 8:
				if(PlayerData.SkinFUnlocked == 0)
					previousCharacterLocked = true;
				if(left && PlayerData.SkinGUnlocked == 0)
					characterLocked = true;
				if(!left && PlayerData.SkinNinjaUnlocked == 0)
					characterLocked = true;

				skinA = Characters.GranNinja;
				skinB = Characters.GranDino;
                skinC = Characters.GranPenguin;
				if(left)
                	skinD = Characters.GranOriginal;
				else
                	skinD = Characters.GranGirl;
            	break;
        	case 9:
				if(PlayerData.SkinGUnlocked == 0)
					previousCharacterLocked = true;
				if(!left && PlayerData.SkinFUnlocked == 0)
					characterLocked = true;

				skinA = Characters.GranDino;
				skinB = Characters.GranPenguin;
                skinC = Characters.GranOriginal;
				if(left)
                	skinD = Characters.GranWonder;
				else
                	skinD = Characters.GranNinja;
            	break;
		}
		
		SkinnedMeshRenderer rendA	= null;
		SkinnedMeshRenderer rendB = null;
		SkinnedMeshRenderer rendC = null;
		SkinnedMeshRenderer rendD = null;

		// Rest layout: A at −dist and C at +dist with minimum scale and dark tints, and B centred
		// at maximum scale in full colour.
		if(skinA != null)
		{
			skinA.SetActiveRecursively(true);
			rendA 	= skinA.GetComponentInChildren<SkinnedMeshRenderer>();
			skinA.transform.localPosition = new Vector3(-CHAR_SELECT_MESH_DIST, CHAR_SELECT_HEIGHT, 1.0f);
			if(rendA != null)
			{
				rendA.material.color = new Color(0.2f, 0.2f, 0.2f, 1.0f);
			}
			skinA.transform.localScale = new Vector3(CHAR_SELECT_MIN_SCALE, CHAR_SELECT_MIN_SCALE, CHAR_SELECT_MIN_SCALE);
		}

		if(skinB != null)
		{
			skinB.SetActiveRecursively(true);
			rendB 	= skinB.GetComponentInChildren<SkinnedMeshRenderer>();
			skinB.transform.localPosition = new Vector3(0.0f, CHAR_SELECT_HEIGHT, 1.0f);
			if(rendB != null)
			{
				rendB.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
			skinB.transform.localScale = new Vector3(CHAR_SELECT_MAX_SCALE, CHAR_SELECT_MAX_SCALE, CHAR_SELECT_MAX_SCALE);
		}

		if(skinC != null)
		{
			skinC.SetActiveRecursively(true);
			rendC 	= skinC.GetComponentInChildren<SkinnedMeshRenderer>();
			skinC.transform.localPosition = new Vector3(CHAR_SELECT_MESH_DIST, CHAR_SELECT_HEIGHT, 1.0f);
			if(rendC != null)
			{
				rendC.material.color = new Color(0.1f, 0.1f, 0.1f, 1.0f);
			}
			skinC.transform.localScale = new Vector3(CHAR_SELECT_MIN_SCALE, CHAR_SELECT_MIN_SCALE, CHAR_SELECT_MIN_SCALE);
		}

		if(skinD != null)
		{
			skinD.SetActiveRecursively(true);
			rendD 	= skinD.GetComponentInChildren<SkinnedMeshRenderer>();
			if(left)
				skinD.transform.localPosition = new Vector3(CHAR_SELECT_MESH_DIST, CHAR_SELECT_HEIGHT, 1.0f);
			else
				skinD.transform.localPosition = new Vector3(-CHAR_SELECT_MESH_DIST, CHAR_SELECT_HEIGHT, 1.0f);
			if(rendD != null)
			{
				rendD.material.color = new Color(0.1f, 0.2f, 0.2f, 1.0f);
			}
			// D starts at zero scale on the side it grows in on: C's x when left, A's x otherwise.
			skinD.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		}

        // Resets the dot of the costume being left to empty before the index changes.
        foreach (UISprite sprite in SelectionDots)
        {
            SelectionDots[CurrentSelectedSkin].setSpriteImage("dot-empty.png");
        }

		// Padlock visibility is set before the forceStop and null exits, so it also applies to a
		// static layout.
		if(characterLocked)
			SpritePadlock.hidden = false;
		else
			SpritePadlock.hidden = true;

		// Exits without moving for forceStop, or when the model that would become centred is null,
		// which happens for skinFrom outside 0–9 or a null model reference. Each exit releases the
		// guard and fills the current dot.
		if(forceStop)
		{
			moving--;
            SelectionDots[CurrentSelectedSkin].setSpriteImage("dot-filled.png");
			yield break;
		}
		else if( left && skinC == null)
		{
			moving--;
            SelectionDots[CurrentSelectedSkin].setSpriteImage("dot-filled.png");
			yield break;
		}
		else if( !left && skinA == null)
		{
			moving--;
            SelectionDots[CurrentSelectedSkin].setSpriteImage("dot-filled.png");
			yield break;
		}

		// Wraps the index: stepping down from 0 gives 9, and stepping up from 9 gives 0.
		if(!left)
			CurrentSelectedSkin--;
		else	
			CurrentSelectedSkin++;	

		if(CurrentSelectedSkin < 0)
			CurrentSelectedSkin = 9;
		if(CurrentSelectedSkin > 9)
			CurrentSelectedSkin = 0;

        // The new dot and the Run Again or Unlock Costume button change at the start of the
        // animation, not at its end.
        SelectionDots[CurrentSelectedSkin].setSpriteImage("dot-filled.png");
        DecideUnlockCostumeButton();

		bool movingCharacters = true;
		while(movingCharacters)
		{
			// The check runs before the update, so the last frame is drawn with t clamped to
			// exactly 1 and every model ends on its final pose.
			if(t >= 1)
			{
				t = 1;
				movingCharacters = false;
			}

			if(left)
			{
				// Left step: A shrinks away, B slides to −dist and shrinks, C slides to the centre
				// and grows, and D grows to minimum at +dist. At t = 0.5, B's scale is 1.125 and
				// its x is −0.075.
				if(skinA != null)
				{
					float skinAScale = Mathf.Lerp(CHAR_SELECT_MIN_SCALE, 0, t);
					skinA.transform.localScale = new Vector3(skinAScale, skinAScale, skinAScale);
				}

				if(skinB != null)
				{
					float skinBScale = Mathf.Lerp(CHAR_SELECT_MAX_SCALE, CHAR_SELECT_MIN_SCALE, t);
					skinB.transform.localScale = new Vector3(skinBScale, skinBScale, skinBScale);
	
					float skinBXPos = Mathf.Lerp(0, -CHAR_SELECT_MESH_DIST, t); 
					skinB.transform.localPosition = new Vector3(skinBXPos, CHAR_SELECT_HEIGHT, 1.0f);
				}

				if(skinC != null)
				{
					float skinCScale = Mathf.Lerp(CHAR_SELECT_MIN_SCALE, CHAR_SELECT_MAX_SCALE, t);
					skinC.transform.localScale = new Vector3(skinCScale, skinCScale, skinCScale);
	
					float skinCXPos = Mathf.Lerp(CHAR_SELECT_MESH_DIST, 0, t); 
					skinC.transform.localPosition = new Vector3(skinCXPos, CHAR_SELECT_HEIGHT, 1.0f);
				}
	
				if(skinD != null)
				{
					float skinDScale = Mathf.Lerp(0, CHAR_SELECT_MIN_SCALE, t);
					skinD.transform.localScale = new Vector3(skinDScale, skinDScale, skinDScale);
				}
			}
			else
			{
				// Mirror of the left step: A slides to the centre and grows, B slides to +dist and
				// shrinks, C shrinks away, and D grows at −dist.
				if(skinA != null)
				{
					float skinAScale = Mathf.Lerp(CHAR_SELECT_MIN_SCALE, CHAR_SELECT_MAX_SCALE, t);
					skinA.transform.localScale = new Vector3(skinAScale, skinAScale, skinAScale);
	
					float skinAXPos = Mathf.Lerp(-CHAR_SELECT_MESH_DIST, 0, t); 
					skinA.transform.localPosition = new Vector3(skinAXPos, CHAR_SELECT_HEIGHT, 1.0f);
				}

				if(skinB != null)
				{
					float skinBScale = Mathf.Lerp(CHAR_SELECT_MAX_SCALE, CHAR_SELECT_MIN_SCALE, t);
					skinB.transform.localScale = new Vector3(skinBScale, skinBScale, skinBScale);
	
					float skinBXPos = Mathf.Lerp(0, CHAR_SELECT_MESH_DIST, t); 
					skinB.transform.localPosition = new Vector3(skinBXPos, CHAR_SELECT_HEIGHT, 1.0f);
				}

				if(skinC != null)
				{
					float skinCScale = Mathf.Lerp(CHAR_SELECT_MIN_SCALE, 0, t);
					skinC.transform.localScale = new Vector3(skinCScale, skinCScale, skinCScale);
				}
				if(skinD != null)
				{
					float skinDScale = Mathf.Lerp(0, CHAR_SELECT_MIN_SCALE, t);
					skinD.transform.localScale = new Vector3(skinDScale, skinDScale, skinDScale);
				}
			}

			t += Time.deltaTime * timeScale;
			// Waits for the end of the frame so each pose is rendered before the next update.
			yield return new WaitForEndOfFrame();
		}

		// The tints follow the step: the costume now centred is drawn at full brightness and the
		// one that left the centre takes the tint of the side it moved to.
		SkinnedMeshRenderer rendCentred = left ? rendC : rendA;
		if(rendCentred != null)
			rendCentred.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		if(rendB != null)
			rendB.material.color = left ? new Color(0.2f, 0.2f, 0.2f, 1.0f) : new Color(0.1f, 0.1f, 0.1f, 1.0f);

		// The guard is released only after the tints are set, so a new step cannot start on a
		// half-finished pose.
		moving--;
	}
}
