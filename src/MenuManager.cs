/*
 * Runs the game's menu screens as a stack, where the top entry is the only visible screen, a push
 * opens a screen and a pop closes it and shows the one below again. Start hands the shared UI
 * toolkits and fonts to Menu, loads saved settings, finds the game and player objects in the
 * scene, and then pushes the main menu. Each screen is built the first time it is opened, with its
 * buttons bound to handlers in this class. Those handlers push or pop screens, change GameData and
 * PlayerData, spend or add coins, or tell the game object to start, resume or end a run. OnUpdate
 * has to be called every frame from outside; it updates the top screen and turns the Escape key
 * into that screen's back action.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Start stores this instance in the static Manager. The public On... methods and UpdateCoins are
/// the entry points used by other code, and the private handlers are bound to menu buttons.
/// </summary>
public class MenuManager : MonoBehaviour {

	//reference to this class
	public static MenuManager Manager;
    
    //initialized through Inspector
    public UIToolkit            MenuOverlayToolkit;
	public UIToolkit 			MenuToolKit;
    /// <summary>
    /// The volumes of these two sources follow the loaded settings at start and then the option
    /// sliders.
    /// </summary>
    public AudioSource          MusicSource;
    public AudioSource          SoundSource;

    //menu stack implemented here
    private Stack<Menu> m_MenuStack = new Stack<Menu>();

    //menus
    private MenuStore			m_StoreMenu;
    /// <summary>
    /// Screens are created lazily and kept for reuse, so each one's button handlers are bound only
    /// once. A screen stays null until it is first opened, which is why UpdateCoins and
    /// OnCoinDPurchaseBought check for null before touching the store and more-coins screens.
    /// </summary>
    public  MenuPlay			m_PlayMenu;
    private MenuStats			m_StatsMenu;
    private MenuOptions         m_OptionsMenu;
    private MenuMoreCoins       m_MoreCoinsMenu;
    private MenuLevelEnd        m_LevelEndMenu;
    private MenuPause           m_PauseMenu;

    /// <summary>
    /// ObjectLookup fills these from the scene. The handlers below call them without null checks,
    /// so both objects must exist before a run starts.
    /// </summary>
    private csTempleRun        m_TempleRunObject;
    private GamePlayer          m_PlayerObject;

    /// <summary>
    /// Passed to the level-end screen every time that screen is pushed.
    /// </summary>
    public GranRunCharacters Characters;
    
    /// <summary>
    /// Shows the version text on every screen except the play screen, where CreatePlayMenu clears
    /// it.
    /// </summary>
    public VersionDisplay versionDisplay;

    /// <summary>
    /// The order of steps matters here. Menu's static toolkits and fonts must be set before any
    /// screen is constructed, and LoadGameData must run before the last two lines, because the
    /// volumes come from the options it loads.
    /// </summary>
    void Start()
    {
        //set the object reference
        Manager = this;
        
        //pass on the toolkit reference
        Menu.MenuOverlayToolkit = MenuOverlayToolkit;
		Menu.MenuToolKit = MenuToolKit;
		
        //init the static text fonts
        Menu.WhiteTextLarge = new UIText(MenuOverlayToolkit,"dimbo-64-white-glyphs","dimbo-64-white.png");
        // All four fonts (large and small, white and yellow) are built on the overlay toolkit and
        // shared by every menu through static fields.
        Menu.YellowTextLarge = new UIText(MenuOverlayToolkit,"dimbo-64-yellow-glyphs","dimbo-64-yellow.png");

        Menu.YellowTextSmall = new UIText(MenuOverlayToolkit,"dimbo-26-yellow-glyphs","dimbo-26-yellow.png");
        Menu.WhiteTextSmall = new UIText(MenuOverlayToolkit,"dimbo-26-white-glyphs","dimbo-26-white.png");

        //load the data
        LoadGameData();

        //init stuff
        ObjectLookup();
        HookExternalEvents();

        // Runs before CreateMainMenu, so the skin choice it may make is already in place when the
        // first screen is built.
        AwardXmasGran();

        Debug.Log("Device ID:" + SystemInfo.deviceModel + "/DPI:" + Screen.dpi);

        //open to the main menu screen
        CreateMainMenu();
        
        // These values were copied from PlayerData by LoadGameData.
        MusicSource.volume = GameData.OptionMusicVolume;
        SoundSource.volume = GameData.OptionSoundVolume;
	}
    
    /// <summary>
    /// This is not Unity's Update, so nothing here runs unless another object calls it each frame.
    /// The top screen is updated first, and Escape is then handled against that same screen.
    /// </summary>
    public void OnUpdate()
    {
        //handle back button
        if (m_MenuStack.Count > 0)
        {
            m_MenuStack.Peek().OnUpdate();
            
            if( Input.GetKeyDown(KeyCode.Escape) )
            {
                // Escape calls each screen's own back or close handler with a null sender, which
                // those handlers ignore. On the play screen it pauses the run, on the pause screen
                // it resumes, and on the level-end screen it goes home. A screen type with no
                // branch here, such as the dynamic advert, gets no Escape action.
                Menu current = m_MenuStack.Peek();
                
                if( current is MenuMain )
                {
                    // On the main menu Escape asks for confirmation first and quits only when the
                    // answer is yes.
                    YesNoDialogFunction f = delegate
                    (bool yes)
                    {
                        if (yes)
                            Application.Quit();
                    
                    };
                    AVDialogBox.CreateYesNoBox("Angry Gran Run", "Are you sure you want to quit?", f);
                }
                else if( current is MenuStats )
                    OnStatsMenuBackTouchUp(null);
                else if( current is MenuOptions )
                    OnOptionsMenuBackTouchUp(null);
                else if( current is MenuStore )
                    OnStoreBackTouchUp(null);
                else if( current is MenuMoreCoins )
                    OnMoreCoinsBackTouchUp(null);
                else if( current is MenuPlay )
                    OnPlayPauseTouchUp(null);
                else if (current is MenuPause)
                    OnPauseResumeTouchUp(null);
                else if (current is MenuLevelEnd)
                    OnLevelEndHomePress(null);
            }
        }
    }
    
    /// <summary>
    /// Searches the scene only for references that are still null. Calls from CreatePlayMenu
    /// therefore cost nothing once both objects are found, and they still pick up objects that
    /// appear after Start.
    /// </summary>
    void ObjectLookup()
    {
        if (m_TempleRunObject == null)
            m_TempleRunObject = FindObjectOfType(typeof(csTempleRun)) as csTempleRun;
        if (m_PlayerObject == null)
            m_PlayerObject = FindObjectOfType(typeof(GamePlayer)) as GamePlayer;
    }
    
    /// <summary>
    /// Binds the outside services once at start: friend-score updates and the in-app purchase
    /// callbacks.
    /// </summary>
    void HookExternalEvents()
    {
        AVFacebookUnity.Instance.FriendStatRetrieved += OnFacebookScoresUpdated;

        //in app purchase setup
        SetUpInAppCallbacks();
    }

    //pushes menu on the menu stack
    void PushMenu(Menu menu)
    {
        // A null menu is ignored and the stack is left unchanged.
        if (menu==null)
            return;

        // Only the top screen is shown, so the current one is hidden before the new one is pushed
        // and shown.
        if (m_MenuStack.Count>0)
            m_MenuStack.Peek().Hide();

        m_MenuStack.Push(menu);
        menu.Show();
    }
    
    //pops menu from the menu stack
    void PopMenu()
    {
        //cant do this if theres no items
        if (m_MenuStack.Count == 0)
            return;

        Menu oldmenu = null;

        // The popped screen is hidden and the screen now on top is shown again. When the stack is
        // empty the method returns before reaching this point.
        oldmenu = m_MenuStack.Pop();

        if (oldmenu !=null)
            oldmenu.Hide();
        
        if (m_MenuStack.Count>0)
        {
            m_MenuStack.Peek().Show();
            
            //HACK - reload store data because some things delete themselves
            if (m_MenuStack.Peek().GetType() == typeof(MenuStore))
            {
                // When the store is revealed, Show runs a second time after the frame finishes,
                // through DelayedMenuUpdate.
                StartCoroutine(DelayedMenuUpdate(m_MenuStack.Peek()));
            }
        }
    }
    
    //creates the main menu screen
    void CreateMainMenu()
    {
        // Builds a new MenuMain on every call. Start is the only caller in this class, so its
        // buttons are bound once.
        MenuMain menu = new MenuMain();
        
        //button hooks
        menu.m_PlayButton.onTouchUpInside 			+= OnMainMenuPlayTouchUp;
        menu.m_StoreButton.onTouchUpInside 			+= OnMainMenuStoreTouchUp;
        menu.m_MoreCoinsButton.onTouchUpInside 		+= OnMainMenuMoreCoinsTouchUp;
        menu.m_StatsButton.onTouchUpInside 			+= OnMainMenuStatsTouchUp;
        menu.m_OptionsButton.onTouchUpInside 		+= OnMainMenuOptionsTouchUp;
        
        PushMenu(menu);
        versionDisplay.text.text = GameData.VersionNumber;
    }
    
    /// <summary>
    /// The play screen is built and bound once. ObjectLookup runs on every call, so the player
    /// object used by the boost and resurrection buttons is found before play begins.
    /// </summary>
    void CreatePlayMenu()
    {
        if (m_PlayMenu == null)
        {
            m_PlayMenu = new MenuPlay();
            m_PlayMenu.ButtonPause.onTouchUpInside 				+= OnPlayPauseTouchUp;
            m_PlayMenu.ButtonBoost.onTouchUpInside 				+= OnPlayBoostTouchUp;
            m_PlayMenu.ButtonSuperBoost.onTouchUpInside 		+= OnPlaySuperBoostTouchUp;
            m_PlayMenu.ButtonSuperResurrection.onTouchUpInside  += OnPlaySuperResurrectionTouchUp;
        }
        
        //data update
        ObjectLookup();
        
        PushMenu(m_PlayMenu);
        versionDisplay.text.text = string.Empty;
    }
    
    void CreatePauseMenu()
    {
        if (m_PauseMenu == null)
        {
            m_PauseMenu = new MenuPause();
            m_PauseMenu.ButtonResume.onTouchUpInside            += OnPauseResumeTouchUp;
            m_PauseMenu.ButtonMainMenu.onTouchUpInside          += OnPauseMenuTouchUp;
        }
        
        PushMenu(m_PauseMenu);
        versionDisplay.text.text = GameData.VersionNumber;
    }
    
    /// <summary>
    /// The buttons are bound only on first creation. Characters is assigned again on every call,
    /// before the screen is pushed and shown.
    /// </summary>
    void CreateLevelEndMenu()
    {
        if (m_LevelEndMenu == null)
        {
            m_LevelEndMenu = new MenuLevelEnd();
            m_LevelEndMenu.ButtonRunAgain.onTouchUpInside    += OnLevelEndRunAgainTouchUp;
            m_LevelEndMenu.ButtonUnlockCostume.onTouchUpInside  += OnLevelEndUnlockCostumePress;
            m_LevelEndMenu.SpritePadlock.onTouchUpInside		 += OnLevelEndUnlockCostumePress;
            m_LevelEndMenu.ButtonShop.onTouchUpInside           += OnLevelEndShopTouchUp;
            m_LevelEndMenu.ButtonFacebook.onTouchUpInside       += OnLevelEndFacebookPress;
            m_LevelEndMenu.ButtonGameCenter.onTouchUpInside     += OnLevelEndGameCenterPress;
            m_LevelEndMenu.ButtonHome.onTouchUpInside           += OnLevelEndHomePress;
            m_LevelEndMenu.ButtonTwitter.onTouchUpInside        += OnLevelEndTwitterPress;
        }

        //reset data
        m_LevelEndMenu.Characters   = Characters;
        
        PushMenu(m_LevelEndMenu);
        versionDisplay.text.text = GameData.VersionNumber;
    }
    
    void CreateOptionsMenu()
    {
        if (m_OptionsMenu == null)
        {
            m_OptionsMenu = new MenuOptions();
            m_OptionsMenu.SliderSensitivity.onChange    += OnOptionsMenuSensitivityChange;
            m_OptionsMenu.SliderSound.onChange          += OnOptionsMenuSoundChange;
            m_OptionsMenu.SliderMusic.onChange          += OnOptionsMenuMusicChange;
            m_OptionsMenu.ButtonBack.onTouchUpInside    += OnOptionsMenuBackTouchUp;
        }

        PushMenu(m_OptionsMenu);
        versionDisplay.text.text = GameData.VersionNumber;
    }
    
    /// <summary>
    /// Builds the stats screen and binds its back button without showing it; CreateStatsMenu pushes
    /// it afterwards.
    /// </summary>
    void PreloadStats()
    {
        if (m_StatsMenu == null)
        {
            m_StatsMenu = new MenuStats();

            m_StatsMenu.ButtonBack.onTouchUpInside += OnStatsMenuBackTouchUp;
        }
    }
    
    void CreateStatsMenu()
    {
        PreloadStats();
        PushMenu(m_StatsMenu);
        versionDisplay.text.text = GameData.VersionNumber;
    }

    /// <summary>
    /// Builds the store once and binds every item button. The costume handlers below select skin
    /// indices from 0 to 10.
    /// </summary>
    void PreloadStore()
    {
        if (m_StoreMenu == null)
        {
            m_StoreMenu = new MenuStore();
            
            m_StoreMenu.ButtonBack.onTouchUpInside      +=  OnStoreBackTouchUp;
            m_StoreMenu.ButtonMoreCoins.onTouchUpInside +=  OnStoreMoreCoinsTouchUp;

            m_StoreMenu.ItemSlowTime.buttonMain.onTouchUpInside         +=  OnStoreSlowTimeTouchUp;
            m_StoreMenu.ItemSprint.buttonMain.onTouchUpInside           +=  OnStoreSprintTouchUp;
            m_StoreMenu.ItemInvincibility.buttonMain.onTouchUpInside    +=  OnStoreInvincibilityTouchUp;
            m_StoreMenu.ItemMultiplier.buttonMain.onTouchUpInside       +=  OnStoreMultiplierTouchUp;
            m_StoreMenu.ItemMagnet.buttonMain.onTouchUpInside           +=  OnStoreMagnetTouchUp;
            m_StoreMenu.ItemDoubleCoins.buttonMain.onTouchUpInside      +=  OnStoreDoubleCoinsTouchUp;
            m_StoreMenu.ItemDoubleJump.buttonMain.onTouchUpInside       +=  OnStoreDoubleJumpTouchUp;
            m_StoreMenu.ItemResurrection.buttonMain.onTouchUpInside     +=  OnStoreResurrectionTouchUp;
            m_StoreMenu.ItemSuperResurrection.buttonMain.onTouchUpInside+=  OnStoreSuperResurrectionTouchUp;
            m_StoreMenu.ItemBoost.buttonMain.onTouchUpInside            +=  OnStoreBoostTouchUp;
            m_StoreMenu.ItemSuperBoost.buttonMain.onTouchUpInside       +=  OnStoreSuperBoostTouchUp;
            m_StoreMenu.ItemPermanentDoubleJump.buttonMain.onTouchUpInside  += OnStorePermaDoubleJumpTouchUp;
            m_StoreMenu.ItemPermanentBoost.buttonMain.onTouchUpInside       += OnStorePermaBoostTouchUp;
            m_StoreMenu.ItemPermanentSuperBoost.buttonMain.onTouchUpInside  += OnStorePermaSuperBoostTouchUp;

            m_StoreMenu.ItemDefaultGran.buttonMain.onTouchUpInside  += OnStoreDefaultGranTouchUp;

            m_StoreMenu.ItemWonderGran.buttonMain.onTouchUpInside   += OnStoreWonderGranTouchUp;
            m_StoreMenu.ItemThrillerGran.buttonMain.onTouchUpInside += OnStoreZombieGranTouchUp;
            m_StoreMenu.ItemHippyGran.buttonMain.onTouchUpInside    += OnStoreHippyGranTouchUp;
            m_StoreMenu.ItemBananaGran.buttonMain.onTouchUpInside   += OnStoreBananaTouchUp;
            m_StoreMenu.ItemPandaGran.buttonMain.onTouchUpInside	+= OnStorePandaTouchUp;
            m_StoreMenu.ItemGirlGran.buttonMain.onTouchUpInside		+= OnStoreGirlGranTouchUp;
            m_StoreMenu.ItemNinjaGran.buttonMain.onTouchUpInside	+= OnStoreNinjaGranTouchUp;

            m_StoreMenu.ItemDinoGran.buttonMain.onTouchUpInside     += OnStoreDinoGranTouchUp;
            m_StoreMenu.ItemPenguinGran.buttonMain.onTouchUpInside  += OnStorePenguinTouchUp;
            m_StoreMenu.ItemXmasGran.buttonMain.onTouchUpInside     += OnStoreXmasTouchUp;
        }
    }
    
    /// <summary>
    /// PushMenu has already called Show once. A second Show is then queued for the end of the
    /// frame, and the coin label is refreshed now that the store exists.
    /// </summary>
    void CreateStoreMenu()
    {
        PreloadStore();
        PushMenu(m_StoreMenu);
        
        //HACK - force an update
        StartCoroutine(DelayedMenuUpdate(m_StoreMenu));
        UpdateCoins();
        versionDisplay.text.text = GameData.VersionNumber;
    }
    
    /// <summary>
    /// ButtonGoldTwo is bound to the handler that requests the GoldLarge product.
    /// </summary>
    void CreateMoreCoinsMenu()
    {
        if (m_MoreCoinsMenu == null)
        {
            m_MoreCoinsMenu = new MenuMoreCoins();

            m_MoreCoinsMenu.ButtonBack.onTouchUpInside      += OnMoreCoinsBackTouchUp;
            
            m_MoreCoinsMenu.ButtonBronze.onTouchUpInside    += OnMoreCoinsBronzeTouchUp;
            m_MoreCoinsMenu.ButtonSilver.onTouchUpInside    += OnMoreCoinsSilverTouchUp;
            m_MoreCoinsMenu.ButtonGoldOne.onTouchUpInside     += OnMoreCoinsGoldTouchUp;
            m_MoreCoinsMenu.ButtonGoldTwo.onTouchUpInside    += OnMoreCoinsGoldTwoTouchUp;
            m_MoreCoinsMenu.ButtonDiamond.onTouchUpInside   += OnMoreCoinsDiamondTouchUp;
            m_MoreCoinsMenu.ButtonFacebook.onTouchUpInside  += OnMoreCoinsFacebookTouchUp;
            m_MoreCoinsMenu.ButtonTwitter.onTouchUpInside   += OnMoreCoinsTwitterTouchUp;
        }

        PushMenu(m_MoreCoinsMenu);
        versionDisplay.text.text = GameData.VersionNumber;
    }

    /// <summary>
    /// Each call pushes a newly built advert screen rather than a reused one.
    /// </summary>
    public void ShowDynamicAdPage()
    {
        PushMenu(new MenuDynamicAdvert());
    }

    /// <summary>
    /// Pops only when the advert is the top screen. If another screen has been pushed over it, the
    /// stack is left alone.
    /// </summary>
    public void OnDynamicAdDestroyed()
    {
        //check if dyn ad is the active menu screen, if so, exit it
        if( m_MenuStack.Peek() is MenuDynamicAdvert )
        {
            PopMenu();
        }
    }
    
    /// <summary>
    /// Waits until the current frame has finished rendering, then calls Show on the same menu
    /// again.
    /// </summary>
    IEnumerator DelayedMenuUpdate(Menu menu)
    {
        yield return new WaitForEndOfFrame();
        menu.Show();
    }
    
    public void OnFacebookScoresUpdated()
    {
    }
    
    //////////////////////////////////////////////
    //button touchup handling
    //////////////////////////////////////////////
    
    void OnMainMenuPlayTouchUp(UIButton obj) {
        //the game manager, takes care of the score boards, we just notify it to start a new game
        m_TempleRunObject.StartNewGame();

        // The game is told to start before the play screen is pushed, and CreatePlayMenu then
        // refreshes the scene references.
        CreatePlayMenu();
        AudioManager.Manager.PlaySound(AudioManager.Manager.MenuBongoTry);
    }
    void OnMainMenuStoreTouchUp(UIButton obj)		{
        CreateStoreMenu();
        AudioManager.PlayMenuForward();
    }
    void OnMainMenuMoreCoinsTouchUp(UIButton obj)   {
        CreateMoreCoinsMenu();
        AudioManager.PlayMenuForward();
    }
    void OnMainMenuStatsTouchUp(UIButton obj)		{
        CreateStatsMenu();
        AudioManager.PlayMenuForward();
    }
    void OnMainMenuOptionsTouchUp(UIButton obj)		{
        CreateOptionsMenu();
        AudioManager.PlayMenuForward();
    }

    void OnQuitConfirm(bool yes)
    {
        if (yes)
            Application.Quit();
    }

    /// <summary>
    /// Uses m_PlayMenu without a null check, so it relies on CreatePlayMenu having run first.
    /// </summary>
    public void OnDeathOccurred()
    {
        m_PlayMenu.HidePause();
    }

    /// <summary>
    /// Pushes the level-end screen and then saves the settings through SaveGameData. Outside the
    /// tutorial, every death increments the play count. The first two counted deaths do nothing
    /// more. From the third onward, the player is asked to rate until they have done so, and after
    /// that a house ad is shown instead.
    /// </summary>
    public void OnDeathMenuShow()
    {
        CreateLevelEndMenu();
        
        //ask to rate, etc.
        if( !GameData.IsInTutorial )
        {
            PlayerData.NumTimesPlayed++;
            
            if( PlayerData.NumTimesPlayed >= 3 )
            {
                if( AVRatingsManager.Manager.HasRated() == false )
                    AVRatingsManager.Manager.AskToRate();
                else
                    AVHouseAdManager.Manager.DisplayAdFromSlot( "DeathScreenPopup" );
            }
        }

        //Save game data
        SaveGameData();
    }

    /// <summary>
    /// Calls the level-end screen directly, so CreateLevelEndMenu must have run first.
    /// </summary>
    public void OnShowHighScoreStar()
    {
        m_LevelEndMenu.ShowHighScoreStar();
    }

    /// <summary>
    /// Shows the play screen's pause button again.
    /// </summary>
    public void OnHideStartingConsumables()
    {
        m_PlayMenu.ShowPause();
    }
    
    /// <summary>
    /// The pause screen is pushed over the play screen, which hides the play screen until a pop.
    /// </summary>
    void OnPlayPauseTouchUp(UIButton obj) {
        CreatePauseMenu();
        GameData.GameState = GameState.Pause;
    }
    
    public void OnResurrectionUsed() {
        m_PlayMenu.UpdateResurrectionDisplay();
    }
    
    void OnPlaySuperResurrectionTouchUp(UIButton obj) {
        //resurrect faster backstep
        m_PlayerObject.ActivateSuperResurrection();
        m_PlayMenu.HideSuperResurrection();
    }
    
    /// <summary>
    /// Holding a permanent boost (PermaBoost not 0) means no stock is used up. Otherwise one boost
    /// is subtracted from GameData.BoostQuantity. Both boost buttons are then hidden.
    /// </summary>
    void OnPlayBoostTouchUp(UIButton obj) {
        if( PlayerData.PermaBoost == 0 )
            GameData.BoostQuantity--;
        
        GameData.IsBoosting = true;
        m_PlayerObject.SetPlayerAsPowered();
        m_PlayMenu.HideBoosts();
    }
    
    /// <summary>
    /// Same flow as the boost button, but driven by the super boost quantity and the permanent
    /// super boost flag.
    /// </summary>
    void OnPlaySuperBoostTouchUp(UIButton obj) {
        if( PlayerData.PermaSuperBoost == 0 )
            GameData.SuperBoostQuantity--;
        
        GameData.IsSuperBoosting = true;
        m_PlayerObject.SetPlayerAsPowered();
        m_PlayMenu.HideBoosts();
    }
    
    /// <summary>
    /// Popping the pause screen shows the play screen again, and then the state returns to Playing.
    /// ResumePlay runs as a coroutine on this component.
    /// </summary>
    void OnPauseResumeTouchUp(UIButton obj) {
        PopMenu(); //remove pause
        GameData.GameState = GameState.Playing;
        AudioManager.PlayMenuForward();
        StartCoroutine( m_PlayMenu.ResumePlay() );
    }
    
    /// <summary>
    /// Exits from pause to the main menu: two pops remove the pause and play screens. The player is
    /// then killed with the reason "menu", the state is set to MainMenu, and the game is told to
    /// end.
    /// </summary>
    void OnPauseMenuTouchUp(UIButton obj) {
        
        PopMenu(); //remove pause
        PopMenu(); //remove play
        
        m_PlayerObject.KillPlayer("menu");
        GameData.GameState = GameState.MainMenu;
        m_TempleRunObject.EndGame();
    }
    
    /// <summary>
    /// The chosen skin is applied before the game resets for another run. Popping the level-end
    /// screen then shows the play screen again with its powerups.
    /// </summary>
    void OnLevelEndRunAgainTouchUp(UIButton obj) {
        m_LevelEndMenu.UpdateCharacterSkin();
        
        //reset the game manager level
        m_TempleRunObject.RunAgain();
        
        PopMenu();//remove level end
        m_PlayMenu.ShowPowerups();

        AudioManager.Manager.PlaySound(AudioManager.Manager.MenuBongoTry);
    }
    
    void OnLevelEndShopTouchUp(UIButton obj) {
        CreateStoreMenu();
        AudioManager.PlayMenuForward();
    }
    
    /// <summary>
    /// Reads the selected skin before the store is built, then scrolls the store to that index plus
    /// 12; for example, skin 4 scrolls to position 16.
    /// </summary>
    void OnLevelEndUnlockCostumePress(UIButton obj) {
        int currentSkin = m_LevelEndMenu.CurrentSelectedSkin;
        CreateStoreMenu();
        m_StoreMenu.ScrollToPosition(currentSkin + 12);
        AudioManager.PlayMenuForward();
    }
    
    /// <summary>
    /// If the page has not been liked, this opens the more-coins screen, which holds the like
    /// button. Otherwise it posts the score once, until GameData.HasPostedToFacebook is cleared.
    /// The score is cast to int before it is formatted with commas.
    /// </summary>
    void OnLevelEndFacebookPress(UIButton obj) {
        if( PlayerData.FacebookLiked == 0 )
        {
            CreateMoreCoinsMenu();
        }
        else if( GameData.HasPostedToFacebook == false )
        {
            GameData.HasPostedToFacebook = true;

            StringBuilder sb = new StringBuilder();
            sb.Append("I just got a massive score of ");
            sb.Append(AVUtility.NumberWithCommas((int)GameData.ScoreThisRun));
            sb.Append(" on Angry Gran Run! Try and beat me by downloading Angry Gran Run!");
            AVFacebookUnity.Instance.PostMessage( sb.ToString() );
        }
        AudioManager.PlayMenuForward();
    }
    
    /// <summary>
    /// Same flow as the Facebook button, but using the Twitter liked flag,
    /// GameData.HasPostedToTwitter and a different message.
    /// </summary>
    void OnLevelEndTwitterPress(UIButton obj) {
        if( PlayerData.TwitterLiked == 0 )
        {
            CreateMoreCoinsMenu();
        }
        else if( GameData.HasPostedToTwitter == false )
        {
            GameData.HasPostedToTwitter = true;

            StringBuilder sb = new StringBuilder();
            sb.Append("I just got a score of ");
            sb.Append(AVUtility.NumberWithCommas((int)GameData.ScoreThisRun));
            sb.Append(" in Angry Gran Run! Try and beat me by getting it at http://bit.ly/OMoe8V #AngryGran");
            AVTwitterUnity.Instance.PostMessage( sb.ToString() );
        }
        AudioManager.PlayMenuForward();
    }

    /// <summary>
    /// Each call adds one more subscription to the same button, on top of the one bound in
    /// CreateLevelEndMenu. A press then runs the handler once for each subscription.
    /// </summary>
    public void UpdateFacebookPress()
    {
        m_LevelEndMenu.ButtonFacebook.onTouchUpInside += OnLevelEndFacebookPress;
    }

    public void UpdateTwitterPress()
    {
        m_LevelEndMenu.ButtonTwitter.onTouchUpInside += OnLevelEndTwitterPress;
    }
    
    void OnLevelEndGameCenterPress(UIButton obj) {
    }
    
    /// <summary>
    /// Pops the level-end and play screens to go back to the main menu, then tells the game to end.
    /// </summary>
    void OnLevelEndHomePress(UIButton obj) {
        PopMenu(); //remove level end
        PopMenu(); //remove play
        
        m_TempleRunObject.EndGame();
    }
    
    /// <summary>
    /// Slider values go into GameData and take effect right away. PlayerData only receives them in
    /// SaveGameData.
    /// </summary>
    void OnOptionsMenuSensitivityChange(UISlider sender, float value) {
        GameData.OptionSensitivity = value;
    }
	
	void OnOptionsMenuSoundChange(UISlider sender, float value)
	{
		// The new volume is applied to the source immediately, so the change can be heard while
		// dragging.
		GameData.OptionSoundVolume = value;
        SoundSource.volume = GameData.OptionSoundVolume;
	}
	
	void OnOptionsMenuMusicChange(UISlider sender, float value)
	{
		GameData.OptionMusicVolume = value;
        MusicSource.volume = GameData.OptionMusicVolume;
	}
    
    /// <summary>
    /// Leaving the options screen is one of the two points that call SaveGameData; the other is the
    /// death screen.
    /// </summary>
    void OnOptionsMenuBackTouchUp(UIButton obj) {
        PopMenu();
        SaveGameData();
        AudioManager.PlayMenuBack();
    }
	
	void OnStoreBackTouchUp(UIButton obj) {
        PopMenu();
        AudioManager.PlayMenuBack();
	}

	void OnStoreMoreCoinsTouchUp(UIButton obj) {
        CreateMoreCoinsMenu();
        AudioManager.PlayMenuForward();
    }

    /// <summary>
    /// Upgrade levels run from 0 to 5. The price is read at the current level before the level is
    /// raised, so the price array needs at least five entries. For example, at level 2 the cost is
    /// TimeSlowPrices[2] and the level becomes 3; at level 5 a tap is ignored.
    /// </summary>
    void OnStoreSlowTimeTouchUp(UIButton obj) {
        if( PlayerData.TimeSlow <= 4 )
        {
            if( CanSpendAmountAndPurchase(PlayerData.TimeSlowPrices[PlayerData.TimeSlow]) )
            {
                PlayerData.TimeSlow++;
                m_StoreMenu.UpdateSlowTimeButton();
                m_StoreMenu.UpdatePanel();
            }
        }
    }
    
    void OnStoreSprintTouchUp(UIButton obj) {
        if( PlayerData.Sprint <= 4 )
        {
            if( CanSpendAmountAndPurchase(PlayerData.SprintPrices[PlayerData.Sprint]) )
            {
                PlayerData.Sprint++;
                m_StoreMenu.UpdateSprintButton();
                m_StoreMenu.UpdatePanel();
            }
        }
    }
    
    void OnStoreInvincibilityTouchUp(UIButton obj) {
        if( PlayerData.Invincibility <= 4 )
        {
            if( CanSpendAmountAndPurchase(PlayerData.InvincibilityPrices[PlayerData.Invincibility]) )
            {
                PlayerData.Invincibility++;
                m_StoreMenu.UpdateInvincibilityButton();
                m_StoreMenu.UpdatePanel();
            }
        }
    }
    
    void OnStoreMultiplierTouchUp(UIButton obj) {
        if( PlayerData.CoinMultiplier <= 4 )
        {
            if( CanSpendAmountAndPurchase(PlayerData.CoinMultiplierPrices[PlayerData.CoinMultiplier]) )
            {
                PlayerData.CoinMultiplier++;
                m_StoreMenu.UpdateMultiplierButton();
                m_StoreMenu.UpdatePanel();
            }
        }
    }
    
    void OnStoreMagnetTouchUp(UIButton obj) {
        if( PlayerData.Magnet <= 4 )
        {
            if( CanSpendAmountAndPurchase(PlayerData.MagnetPrices[PlayerData.Magnet]) )
            {
                PlayerData.Magnet++;
                m_StoreMenu.UpdateMagnetButton();
                m_StoreMenu.UpdatePanel();
            }
        }
    }
    
    /// <summary>
    /// This handler reads and raises the TripleValue level and its price table.
    /// </summary>
    void OnStoreDoubleCoinsTouchUp(UIButton obj) {
        if( PlayerData.TripleValue <= 4 )
        {
            if( CanSpendAmountAndPurchase(PlayerData.TripleValuePrices[PlayerData.TripleValue]) )
            {
                PlayerData.TripleValue++;
                m_StoreMenu.UpdateDoubleCoinsButton();
                m_StoreMenu.UpdatePanel();
            }
        }
    }
    
    /// <summary>
    /// The consumable double jump can only be bought while the permanent one is not owned.
    /// </summary>
    void OnStoreDoubleJumpTouchUp(UIButton obj) {
        if( PlayerData.PermaDoubleJump == 0 )
        {
            if( CanSpendAmountAndPurchase(PlayerData.DoubleJumpPrice) )
            {
                PlayerData.DoubleJump++;
                m_StoreMenu.UpdateConsumables();
                m_StoreMenu.UpdatePanel();
            }
        }
    }
    
    /// <summary>
    /// Resurrections have no cap; each successful purchase adds one.
    /// </summary>
    void OnStoreResurrectionTouchUp(UIButton obj) {
        if( CanSpendAmountAndPurchase(PlayerData.ResurrectionPrice) )
        {
            PlayerData.Resurrection++;
            m_StoreMenu.UpdateConsumables();
            m_StoreMenu.UpdatePanel();
        }
    }

    void OnStoreSuperResurrectionTouchUp(UIButton obj)
    {
        if( CanSpendAmountAndPurchase(PlayerData.SuperResurrectionPrice) )
        {
            PlayerData.SuperResurrection++;
            m_StoreMenu.UpdateConsumables();
            m_StoreMenu.UpdatePanel();
        }
    }
    
    /// <summary>
    /// As with double jump, a consumable boost cannot be bought once the permanent boost is owned.
    /// </summary>
    void OnStoreBoostTouchUp(UIButton obj) {
        if( PlayerData.PermaBoost == 0 )
        {
            if( CanSpendAmountAndPurchase(PlayerData.BoostPrice) )
            {
                PlayerData.Boost++;
                m_StoreMenu.UpdateConsumables();
                m_StoreMenu.UpdatePanel();
            }
        }
    }
    
    void OnStoreSuperBoostTouchUp(UIButton obj) {
        if( PlayerData.PermaSuperBoost == 0 )
        {
            if( CanSpendAmountAndPurchase(PlayerData.SuperBoostPrice) )
            {
                PlayerData.SuperBoost++;
                m_StoreMenu.UpdateConsumables();
                m_StoreMenu.UpdatePanel();
            }
        }
    }
    
    /// <summary>
    /// Each permanent item can be bought once: the check needs 0 and the increment leaves it at 1.
    /// </summary>
    void OnStorePermaDoubleJumpTouchUp(UIButton obj) {
        if( PlayerData.PermaDoubleJump == 0 )
        {
            if( CanSpendAmountAndPurchase(PlayerData.PermaDoubleJumpPrice) )
            {
                PlayerData.PermaDoubleJump++;
                m_StoreMenu.UpdatePermaDoubleJump();
                m_StoreMenu.UpdatePanel();
            }
        }
    }
    
    void OnStorePermaBoostTouchUp(UIButton obj) {
        if( PlayerData.PermaBoost == 0 )
        {
            if( CanSpendAmountAndPurchase(PlayerData.PermaBoostPrice) )
            {
                PlayerData.PermaBoost++;
                m_StoreMenu.UpdatePermaBoost();
                m_StoreMenu.UpdatePanel();
            }
        }
    }
    
    void OnStorePermaSuperBoostTouchUp(UIButton obj) {
        if( PlayerData.PermaSuperBoost == 0 )
        {
            if( CanSpendAmountAndPurchase(PlayerData.PermaSuperBoostPrice) )
            {
                PlayerData.PermaSuperBoost++;
                m_StoreMenu.UpdatePermaSuperBoost();
                m_StoreMenu.UpdatePanel();
            }
        }
    }
    
    /// <summary>
    /// The default skin costs nothing and is always selectable.
    /// </summary>
    void OnStoreDefaultGranTouchUp(UIButton obj) {
        PlayerData.SkinSelected = 0;
        m_StoreMenu.UpdateSkins();
    }
    
    /// <summary>
    /// Each paid costume follows one pattern: if it is already unlocked, tapping only selects it.
    /// Otherwise a fixed coin price is charged, and on success the costume is unlocked and
    /// selected. A failed charge opens the more-coins screen through CanSpendAmountAndPurchase.
    /// </summary>
    void OnStoreWonderGranTouchUp(UIButton obj) {
        if( PlayerData.SkinBUnlocked == 1 )
        {
            PlayerData.SkinSelected = 1;
            m_StoreMenu.UpdateSkins();
        }else
        {
            if( CanSpendAmountAndPurchase(15000) == true )
            {
                PlayerData.SkinBUnlocked = 1;
                PlayerData.SkinSelected = 1;
                m_StoreMenu.UpdateSkins();
            }
        }
    }
    
    void OnStoreZombieGranTouchUp(UIButton obj) {
        if( PlayerData.SkinCUnlocked == 1 )
        {
            PlayerData.SkinSelected = 2;
            m_StoreMenu.UpdateSkins();
        }else
        {
            if( CanSpendAmountAndPurchase(20000) == true )
            {
                PlayerData.SkinCUnlocked = 1;
                PlayerData.SkinSelected = 2;
                m_StoreMenu.UpdateSkins();
            }
        }
    }
    
    void OnStoreHippyGranTouchUp(UIButton obj) {
        if( PlayerData.SkinDUnlocked == 1 )
        {
            PlayerData.SkinSelected = 3;
            m_StoreMenu.UpdateSkins();
        }else
        {
            if( CanSpendAmountAndPurchase(25000) == true )
            {
                PlayerData.SkinDUnlocked = 1;
                PlayerData.SkinSelected = 3;
                m_StoreMenu.UpdateSkins();
            }
        }
    }
    
    void OnStoreBananaTouchUp(UIButton obj) {
        if( PlayerData.SkinEUnlocked == 1 )
        {
            PlayerData.SkinSelected = 4;
            m_StoreMenu.UpdateSkins();
        }else
        {
            if( CanSpendAmountAndPurchase(30000) == true )
            {
                PlayerData.SkinEUnlocked = 1;
                PlayerData.SkinSelected = 4;
                m_StoreMenu.UpdateSkins();
            }
        }
    }

    /// <summary>
    /// Costume indices are 1 to 4 for the earlier skins, 7 for this one, 8 and 9 for the next two,
    /// 5 and 6 for the resource-pack skins, and 10 for the holiday skin.
    /// </summary>
    void OnStorePandaTouchUp(UIButton obj) {
        if( PlayerData.SkinHUnlocked == 1 )
        {
            PlayerData.SkinSelected = 7;
            m_StoreMenu.UpdateSkins();
        }
        else
        {
            if( CanSpendAmountAndPurchase(50000) == true )
            {
                PlayerData.SkinHUnlocked = 1;
                PlayerData.SkinSelected = 7;
                m_StoreMenu.UpdateSkins();
            }
        }
    }
    
    void OnStoreGirlGranTouchUp(UIButton obj) {
        if( PlayerData.SkinGirlUnlocked == 1 )
        {
            PlayerData.SkinSelected = 8;
            m_StoreMenu.UpdateSkins();
        }
        else
        {
            if( CanSpendAmountAndPurchase(60000) == true )
            {
                PlayerData.SkinGirlUnlocked = 1;
                PlayerData.SkinSelected = 8;
                m_StoreMenu.UpdateSkins();
            }
        }
    }

    void OnStoreNinjaGranTouchUp(UIButton obj) {
        if( PlayerData.SkinNinjaUnlocked == 1 )
        {
            PlayerData.SkinSelected = 9;
            m_StoreMenu.UpdateSkins();
        }
        else
        {
            if( CanSpendAmountAndPurchase(70000) == true )
            {
                PlayerData.SkinNinjaUnlocked = 1;
                PlayerData.SkinSelected = 9;
                m_StoreMenu.UpdateSkins();
            }
        }
    }
    
    /// <summary>
    /// This skin and the next cannot be bought with coins; they are unlocked only by the Diamond
    /// purchase, which is offered through AlertToResourcesPack.
    /// </summary>
    void OnStoreDinoGranTouchUp(UIButton obj) {
        if( PlayerData.SkinFUnlocked == 1 )
        {
            PlayerData.SkinSelected = 5;
            m_StoreMenu.UpdateSkins();
        }else
        {
            AlertToResourcesPack();
        }
    }
    
    void OnStorePenguinTouchUp(UIButton obj) {
        if( PlayerData.SkinGUnlocked == 1 )
        {
            PlayerData.SkinSelected = 6;
            m_StoreMenu.UpdateSkins();
        }else
        {
            AlertToResourcesPack();
        }
    }
    
    /// <summary>
    /// Selected without any unlock check; AwardXmasGran selects it once on a first launch.
    /// </summary>
    void OnStoreXmasTouchUp(UIButton obj) {
        PlayerData.SkinSelected = 10;
        m_StoreMenu.UpdateSkins();
    }
    
    /// <summary>
    /// Works on a local copy of the balance and writes the result back only on success. For
    /// example, 20000 coins and a price of 15000 leave 5000; a balance exactly equal to the price
    /// is allowed and leaves 0.
    /// </summary>
    bool CanSpendAmountAndPurchase(int moneyVal)
    {
		//This function checks if there is enough money to spend in the shop and purchases it if there is, returns true if it worked and false if otherwise
		
		int pc = PlayerData.Coins;
		
        if( pc >= moneyVal)
        {
			pc -= moneyVal;
			PlayerData.Coins = pc;
			
			GameData.CoinsToSpend = pc;
			
            UpdateCoins();
            AudioManager.PlayShopUpgrade();
            
            return true;
        }else
        {
			//can't afford this
			
            AlertToMoreCoinsScreen();
            return false;
        }
    }

    /// <summary>
    /// Reuses the store's more-coins handler, which pushes that screen and plays the forward sound.
    /// </summary>
    void AlertToMoreCoinsScreen()
    {
        OnStoreMoreCoinsTouchUp(null);
    }

    /// <summary>
    /// The diamond purchase is started only when the player answers yes.
    /// </summary>
    void AlertToResourcesPack()
    {
		//trigger to diamond screen after telling them they need a resources pack to buy this item.
		
        YesNoDialogFunction f = delegate(bool yes)
        {
            if(yes)
				OnMoreCoinsDiamondTouchUp(null);
        };
        AVDialogBox.CreateYesNoBox("Item Requires Resource Pack!", "Would you like to purchase the resource pack?", f);
    }
    
    /// <summary>
    /// Copies PlayerData.Coins into GameData.CoinsToSpend, then updates the label on whichever coin
    /// screens have been built; screens not built yet are skipped.
    /// </summary>
    public void UpdateCoins()
    {
		GameData.CoinsToSpend = PlayerData.Coins;
		
        if( m_StoreMenu != null )
        {
			m_StoreMenu.TextYourCoins.text = AVUtility.NumberWithCommas(GameData.CoinsToSpend);
        }
		
        if( m_MoreCoinsMenu != null )
        {
            m_MoreCoinsMenu.TextYourCoins.text = AVUtility.NumberWithCommas(GameData.CoinsToSpend);
        }
    }

	//menu event handling
	
    void OnStatsMenuBackTouchUp(UIButton obj) {
        PopMenu();
        AudioManager.PlayMenuBack();
    }
	
    //in-app purchase handlers

    void SetUpInAppCallbacks()
    {
        //assign the callback functions for successful purchases, have to do this because on
        //iPhoneDispatch is the equivalent to SendMessage in it and there is no way to pass in an argument
        //(that I know of)

        AVInAppUnity.BronzePurchase.OnBought    = OnCoinAPurchaseBought;
        AVInAppUnity.SilverPurchase.OnBought    = OnCoinBPurchaseBought;
        AVInAppUnity.GoldPurchase.OnBought      = OnCoinCPurchaseBought;
        AVInAppUnity.DiamondPurchase.OnBought = OnCoinDPurchaseBought;
        // GoldLarge is the product bound to ButtonGoldTwo, and it grants the largest coin amount.
        AVInAppUnity.GoldLargePurchase.OnBought     = OnCoinEPurchaseBought;
    }

    void OnMoreCoinsBackTouchUp(UIButton obj) {
        PopMenu();
        AudioManager.PlayMenuBack();
    }
    
    void OnMoreCoinsRestoreTouchUp(UIButton obj) {
        AVInAppUnity.Instance.RestorePurchases();
    }
    
    /// <summary>
    /// Hides the button after calling Like. This handler does not set PlayerData.FacebookLiked.
    /// </summary>
    void OnMoreCoinsFacebookTouchUp(UIButton obj) {
        AVFacebookUnity.Instance.Like();
        m_MoreCoinsMenu.ButtonFacebook.hidden = true;
    }
    
    /// <summary>
    /// Posts the message, marks Twitter as liked and adds 250 coins. Hiding the button stops repeat
    /// rewards while this screen instance lives.
    /// </summary>
    void OnMoreCoinsTwitterTouchUp(UIButton obj) {
        AVTwitterUnity.Instance.PostMessage("I'm playing Angry Gran Run on my phone! Get it at http://bit.ly/RBnqnX #AngryGran");
        PlayerData.TwitterLiked = 1;
		
        PlayerData.Coins += 250;
		
        UpdateCoins();
        AudioManager.PlayShopUpgrade();
        m_MoreCoinsMenu.ButtonTwitter.hidden = true;
    }
    
    /// <summary>
    /// Each purchase button binds its callback again just before the request. When no in-app
    /// instance exists the tap does nothing.
    /// </summary>
    void OnMoreCoinsBronzeTouchUp(UIButton obj) {
        AVInAppUnity.BronzePurchase.OnBought = OnCoinAPurchaseBought;
        if (AVInAppUnity.Instance != null)
            AVInAppUnity.Instance.RequestPurchase( AVInAppUnity.BronzePurchase );
    }
    
    void OnMoreCoinsSilverTouchUp(UIButton obj) {
        AVInAppUnity.SilverPurchase.OnBought = OnCoinBPurchaseBought;
        if (AVInAppUnity.Instance != null)
            AVInAppUnity.Instance.RequestPurchase( AVInAppUnity.SilverPurchase );
    }
    
    void OnMoreCoinsGoldTouchUp(UIButton obj) {
        AVInAppUnity.GoldPurchase.OnBought = OnCoinCPurchaseBought;
        if (AVInAppUnity.Instance != null)
            AVInAppUnity.Instance.RequestPurchase( AVInAppUnity.GoldPurchase);
    }
    
    void OnMoreCoinsGoldTwoTouchUp(UIButton obj) {
        AVInAppUnity.GoldLargePurchase.OnBought = OnCoinEPurchaseBought;
        if( AVInAppUnity.Instance != null )
            AVInAppUnity.Instance.RequestPurchase( AVInAppUnity.GoldLargePurchase );
    }
    
    void OnMoreCoinsDiamondTouchUp(UIButton obj) {
        AVInAppUnity.DiamondPurchase.OnBought = OnCoinDPurchaseBought;
        if (AVInAppUnity.Instance != null)
            AVInAppUnity.Instance.RequestPurchase( AVInAppUnity.DiamondPurchase);
    }

    /// <summary>
    /// Each coin pack adds a fixed amount: Bronze (A) 4999, Silver (B) 50000, Gold (C) 300000 and
    /// GoldLarge (E) 1000000. The label is then refreshed through UpdateCoins.
    /// </summary>
    void OnCoinAPurchaseBought(){
        PlayerData.Coins += 4999;
		
        GameData.CoinsToSpend = PlayerData.Coins;
        AudioManager.PlayShopUpgrade();
        UpdateCoins();
    }
    void OnCoinBPurchaseBought(){
        PlayerData.Coins += 50000;
		
        GameData.CoinsToSpend = PlayerData.Coins;
        AudioManager.PlayShopUpgrade();
        UpdateCoins();
    }
    void OnCoinCPurchaseBought(){
        PlayerData.Coins += 300000;
		
        GameData.CoinsToSpend = PlayerData.Coins;
        AudioManager.PlayShopUpgrade();
        UpdateCoins();
    }
    void OnCoinDPurchaseBought()
    {
        // A PlayerPrefs flag makes this grant happen once. After the flag is written at the end,
        // any later callback returns here without changing anything.
        if(PlayerPrefs.GetInt("somegreatkey", 0) == 1){
            return;
        }
		
        PlayerData.Coins += 150000;
		
        GameData.CoinsToSpend = PlayerData.Coins;
        
        UpdateCoins();
        
        // Unlocks both resource-pack skins (indices 5 and 6), selects 6, and adds two each of
        // double jump, resurrection, boost and super boost.
        PlayerData.SkinFUnlocked = 1;
        PlayerData.SkinGUnlocked = 1;
        PlayerData.SkinSelected = 6;
        PlayerData.DoubleJump += 2;
        PlayerData.Resurrection += 2;
        PlayerData.Boost += 2;
        PlayerData.SuperBoost += 2;

        if( m_StoreMenu != null )
        {
            m_StoreMenu.UpdateSkins();
            m_StoreMenu.UpdateConsumables();
            m_StoreMenu.UpdatePanel();
        }
        
        AudioManager.PlayShopUpgrade();
        
        // Written only after every grant above, so the early return can only skip a grant that has
        // already been applied.
        PlayerPrefs.SetInt("somegreatkey",1);
		
    }
    void OnCoinEPurchaseBought(){
		
        PlayerData.Coins += 1000000;
		
        GameData.CoinsToSpend = PlayerData.Coins;
        AudioManager.PlayShopUpgrade();
        UpdateCoins();
    }
	
	
    //game data saveload
    
    void LoadGameData()
    {
        //load acheivement data
        AchievementData.LoadAchievements();
        
        // Achievements load first, then the saved data, and then the score multiplier is
        // calculated from what was loaded.
        GameData.LoadSavedData();
        
        //calc score multiplier
        GameData.CalculateMultiplier();

        // Options move from PlayerData into GameData here; SaveGameData copies them back the other
        // way.
        GameData.OptionSensitivity = PlayerData.Sensitivity;
        GameData.OptionSoundVolume = PlayerData.Sound;
        GameData.OptionMusicVolume = PlayerData.Music;
    }
    
    void SaveGameData()
    {
        //save acheivement data
        AchievementData.SaveAchievements();
        
        // Copies the current option values back into PlayerData after the achievements are saved.
        PlayerData.Sensitivity = GameData.OptionSensitivity;
        PlayerData.Sound = GameData.OptionSoundVolume;
        PlayerData.Music = GameData.OptionMusicVolume;
  
    }
    
    void AwardXmasGran()
    {
        // A PlayerPrefs flag limits this to a single run: the first time, it sets the flag, shows
        // the greeting box and selects skin 10.
        if( PlayerPrefs.GetInt("AwardedXmasGran",0) == 0 )
        {
            PlayerPrefs.SetInt("AwardedXmasGran",1);

            AVDialogBox.showConfirmBox("Merry Christmas!", "This update includes Christmas Angry Gran! She's been equipped ready for use so bash those punks in the Christmas Spirit!");
            PlayerData.SkinSelected = 10;

        }
    }
}
