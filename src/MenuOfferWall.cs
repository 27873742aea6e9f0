using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class MenuOfferWall : IMenu
{
    const int Facebook_Like_Reward = 1000;
    const int Twitter_Follow_Reward = 1000;
    const int Twitter_Tweet_Reward = 500;
    const int TweetResetTimeInHours = 12;
    const string FacebookRewardToCollectKey = "fb_reward_to_collect";
    const string TwitterFollowRewardToCollectKey = "twt_follow_reward_to_collect";
    const string TwitterTweetRewardToCollectKey = "twt_twt_to_reward_to_collect";
    const string FacebookLikeCheckKey = "fb_check_like";

    #region Editor Inspector
    public ButtonEventHandler BackButton;
    public GameObject ScrollPanel;
    public GameObject ButtonParentObject;
    bool m_Animating = false;
    public UITable ScrollTable;
    public AudioSource musicSource;

    public GameObject ScrollAnimatorParent;
    public GameObject RandomOfferTilePrefab;
    public GameObject GemOfferTilePrefab;
    public GameObject CoinOfferTilePrefab;
    GameObject videoAdTable;
    List<OfferWallSlot> m_RewardButtons = new List<OfferWallSlot>();
    List<string> HouseAdSlots = new List<string>();
    #endregion

    private NativeXRewardSlot FeaturedReward;
    public Action OnRenterApp;

    bool didClickFB;
    Action OnAppResumeRewardCompletions;
    [HideInInspector]
    public bool hasCreatedButton;
    bool hasGivenTwitter;
    OfferWallSlot facebookOfferBtn;

    double lastLoadedTime;

    private void CompleteAnyResumeRewards()
    {
        if (OnAppResumeRewardCompletions != null)
        {
            OnAppResumeRewardCompletions.Invoke();
            OnAppResumeRewardCompletions = null;
        }
    }

    #region MonoBehavior Functions
    void Start()
    {
        lastLoadedTime = Time.time - 100;

        CreateOfferButtons();

        if (!GameConstants.CompileForAmazonAppStore)
        {
            OfferWallNativeX.Instance.FeaturedOfferReceived += DidReceivedNativeXRewardSlot;
            OfferWallNativeX.Instance.GetFeaturedReward();
        }

        BackButton.GetComponent<ButtonEventHandler>().onTouchUpInside += BackButtonOnClick;
    }

    void CreateOfferButtons()
    {
        if (!GameConstants.CompileForAmazonAppStore)
        {
        }
#if !UNITY_EDITOR
#if UNITY_ANDROID
        if (PlayerData.FacebookLiked != 1)
        {
            CreateOfferButton("Facebook", "Like us on Facebook", "i-icon-reward-facebook", OfferWallSlot.eRewardType.Coins, Facebook_Like_Reward, (offerBtn) =>
            {
                if (PlayerData.FacebookLiked == 0)
                {
                    facebookOfferBtn = offerBtn;
                    didClickFB = true;
                    AVFacebookUnity.Instance.OnFacebookPageLiked = null;
                    AVFacebookUnity.Instance.OnFacebookPageLiked += delegate
                    {
                        PlayerPrefs.SetInt(FacebookLikeCheckKey, 0);
                        AVFacebookUnity.Instance.OnFacebookPageLiked = null;
                    };
                    AVFacebookUnity.Instance.OnFacebookPageNotLiked = delegate
                    {
                        Debug.Log("Facebook user doesn't like");
                        PlayerPrefs.SetInt(FacebookLikeCheckKey, 1);
                        AVFacebookUnity.Instance.LikeFacebookPage();
                        AVFacebookUnity.Instance.OnFacebookPageNotLiked = null;
                    };
                    Debug.Log("Facebook Get user likes");
                    AVFacebookUnity.Instance.GetUserHasLikedPage();
                }
                else
                {
                    CompleteReward(offerBtn);
                    PlayerData.FacebookLiked = 1;
                }
            }, 7);
        }
#endif
        //Twitter Follow
        bool hasFollowed = PlayerData.TwitterFollowed == 1;

        string dTime = PlayerData.TwitterTweetTime;
        bool hasCooledOff = true;
        if (dTime != null && dTime.Length > 0)
        {
            DateTime previousTime = DateTime.Parse(dTime, CultureInfo.InvariantCulture);
            if ((DateTime.Now - previousTime).TotalHours < TweetResetTimeInHours)
            {
                hasCooledOff = false;
            }
        }

        if (!hasFollowed || hasCooledOff)
        {
            if (!hasFollowed)
            {
                CreateOfferButton("Twitter", "Follow Us!", "i-icon-reward-twitter", OfferWallSlot.eRewardType.Coins, Twitter_Follow_Reward, (offerBtn) =>
                {
                    if(!AVTwitterUnity.Instance.FollowUser("example_game", (userName) =>
                    {
                        if (PlayerData.TwitterFollowed == 0)
                        {
                            CompleteReward(offerBtn);
                        }
                        PlayerData.TwitterFollowed = 1;
                        PlayerPrefs.SetInt(TwitterFollowRewardToCollectKey, 0);
                        PlayerPrefs.Save();
                    }))
                    {
                        PlayerPrefs.SetInt(TwitterFollowRewardToCollectKey, 1);
                        PlayerPrefs.Save();
                        OnAppResumeRewardCompletions += delegate
                        {
                            if (PlayerData.TwitterFollowed == 0)
                            {
                                CompleteReward(offerBtn);
                            }
                            PlayerData.TwitterFollowed = 1;
                            PlayerPrefs.SetInt(TwitterFollowRewardToCollectKey, 0);
                            PlayerPrefs.Save();
                        };
                    }
                }, 6);
            }

            if (hasCooledOff)
            {
                CreateOfferButton("Twitter", "Share!", "i-icon-reward-twitter", OfferWallSlot.eRewardType.Coins, Twitter_Tweet_Reward, (offerBtn) =>
                {
                    string[] tags = { "GranRun", "PunkBusting", "angryGran" };
                    if (!AVTwitterUnity.Instance.PostMessage("I'm playing @example_game! Can you beat my score?", "http://link.example/game", tags, () =>
                    {
                        if (!hasGivenTwitter)
                        {
                            CompleteReward(offerBtn);
                            hasGivenTwitter = true;
                        }
                        PlayerData.TwitterTweetTime = DateTime.Now.ToString(CultureInfo.InvariantCulture);
                        PlayerPrefs.SetInt(TwitterTweetRewardToCollectKey, 0);
                        PlayerPrefs.Save();
                    }))
                    {
                        PlayerPrefs.SetInt(TwitterTweetRewardToCollectKey, 1);
                        PlayerPrefs.Save();
                        OnAppResumeRewardCompletions += delegate
                        {
                            if (!hasGivenTwitter)
                            {
                                CompleteReward(offerBtn);
                                hasGivenTwitter = true;
                            }
                            PlayerData.TwitterTweetTime = DateTime.Now.ToString(CultureInfo.InvariantCulture);
                            PlayerPrefs.SetInt(TwitterTweetRewardToCollectKey, 0);
                            PlayerPrefs.Save();
                        };
                    }
                }, 5);
            }
        }
#endif
    }

    const string houseAdRewardsPrefixKey = "harwpk";
    void AddHouseAdOfferButtons()
    {
        string slotPrefix = "OfferWallAd";
        int nextIteration = 1;
        int adsShowing = 0;
        AVHouseAd slot = AVHouseAdManager.Manager.GetAdvertAtSlot(slotPrefix + nextIteration);
        while (slot != null && adsShowing < 5)
        {
            Debug.Log(slot.adURL);
            string[] segments = slot.adURL.Split(new char[] { '#' }, 4);
            if (segments.Length == 4)
            {
                int val = 0;
                int.TryParse(segments[2], out val);
                if (val == 0)
                {
                    val = 50;
                }

                if (!HasAddedHouseAdRewardSlot(segments[3]) && PlayerPrefs.GetInt(houseAdRewardsPrefixKey + segments[3], 0) != 1)
                {
                    AddHouseAdRewardSlot(segments[3]);

                    adsShowing += 1;
                    int slotIteration = nextIteration;
                    CreateOfferButton(segments[0], segments[1], null, OfferWallSlot.eRewardType.Coins, val, (slot2) =>
                    {
                        AVHouseAdInterface.OpenHouseAdUrl(segments[3], slotPrefix + slotIteration);
                        PlayerPrefs.SetInt(houseAdRewardsPrefixKey + segments[3], 1);
                        StartCoroutine(DelayedRewardCompletion(slot2));
                    }, 0, slot.image);
                }

            }
            nextIteration += 1;

            slot = AVHouseAdManager.Manager.GetAdvertAtSlot(slotPrefix + nextIteration);
        }
    }

    private bool HasAddedHouseAdRewardSlot(string url)
    {
        return HouseAdSlots.Contains(url);
    }

    private void AddHouseAdRewardSlot(string url)
    {
        if (!HasAddedHouseAdRewardSlot(url))
        {
            HouseAdSlots.Add(url);
        }
    }

    private void DidReceivedNativeXRewardSlot(NativeXRewardSlot slot)
    {
        if (!GameConstants.CompileForAmazonAppStore)
        {
            if (FeaturedReward != null)
            {
                if (slot.Id == FeaturedReward.Id)
                    return;

                m_RewardButtons.Remove(FeaturedReward.RewardButton);
                if (FeaturedReward.RewardButton != null)
                {
                    Destroy(FeaturedReward.RewardButton.gameObject);
                }
                FeaturedReward = null;
            }
            FeaturedReward = slot;
            bool coins = true;
            int amnt = 1;
            if (slot.Currencies.Count > 0)
            {
                coins = slot.Currencies[0].DisplayName == "coins";
                amnt = slot.Currencies[0].DevicePayoutAmount;
            }

            OfferWallSlot item = CreateOfferButton(slot.DisplayName, slot.MessageBoxDescription, null, coins ? OfferWallSlot.eRewardType.Coins : OfferWallSlot.eRewardType.Gems, amnt, (button) =>
            {
                OfferWallNativeX.Instance.FeaturedOfferClicked(slot);
            }, 9, slot.SmallIconTexture);

            FeaturedReward.RewardButton = item;
            StartCoroutine(DelayedReorderTable());
        }
    }

    void DestroyRewardButtons()
    {
        for (int i = m_RewardButtons.Count - 1; i >= 0; i--)
        {
            Destroy(m_RewardButtons[i].gameObject);
            m_RewardButtons.RemoveAt(i);
        }
        FeaturedReward = null;
    }

    IEnumerator DelayedReorderTable()
    {
        ScrollTable.repositionNow = true;
        yield return new WaitForSeconds(0.01f);
    }

    IEnumerator DelayedRewardCompletion(OfferWallSlot slot)
    {
        yield return new WaitForSeconds(2.0f);
        CompleteReward(slot);
    }

    OfferWallSlot CreateOfferButton(string title, string info, string iconSpriteName, OfferWallSlot.eRewardType rewardType, int reward, Action<OfferWallSlot> OnClick, int listPriority = 0, Texture2D iconTexture = null, bool isVideo = false)
    {
        GameObject go = null;
        if (rewardType == OfferWallSlot.eRewardType.Coins)
        {
            go = Instantiate(CoinOfferTilePrefab) as GameObject;
        }
        else if (rewardType == OfferWallSlot.eRewardType.Gems)
        {
            go = Instantiate(GemOfferTilePrefab) as GameObject;
        }
        else if (rewardType == OfferWallSlot.eRewardType.Random)
        {
            go = Instantiate(RandomOfferTilePrefab) as GameObject;
        }
        OfferWallSlot RewardButton = go.GetComponent<OfferWallSlot>();

        m_RewardButtons.Add(RewardButton);

        if (isVideo)
        {
            videoAdTable = go;
        }

        go.transform.parent = ScrollTable.transform;
        go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        if (iconTexture == null)
        {
            RewardButton.SetButtonInfo(title, info, iconSpriteName, rewardType, reward);
        }
        else
        {
            RewardButton.SetButtonInfo(title, info, null, rewardType, reward, iconTexture);
        }

        go.name = listPriority + " " + "Offer_btn_" + rewardType + " " + (m_RewardButtons.Count - 1);
        RewardButton.GetComponent<ButtonEventHandler>().onTouchUpInside += (sender, e) =>
        {
            Flurry.TrackEvent("OfferButton", title, "Button");
            AudioManager.PlayMenuForward();

            if (OnClick != null)
            {
                OnClick(RewardButton);
            }
        };

        if (listPriority > 0)
        {
            StartCoroutine(DelayedReorderTable());
        }

        return RewardButton;
    }

    void CompleteReward(OfferWallSlot RewardButton)
    {
        if (RewardButton == null) return;

        if (RewardButton.RewardType == OfferWallSlot.eRewardType.Coins)
        {
            AwardCoins(RewardButton.RewardAmount);
        }
        else if (RewardButton.RewardType == OfferWallSlot.eRewardType.Gems)
        {
            AwardGems(RewardButton.RewardAmount);
        }
        else
        {
            AwardRandomVideoReward();
        }
        Destroy(RewardButton.gameObject);
        m_RewardButtons.Remove(RewardButton);
        StartCoroutine(DelayedReorderTable());
    }

    static void AwardCoins(int amount)
    {
        PlayerData.Coins += amount;
        GameData.CoinsToSpend = PlayerData.Coins;
        AVMsgBox.Show("Congratulations", "You earned " + amount + " Coins!");
        NMenuManager.Manager.UpdateMenuCoinDisplay();
        Flurry.TrackEvent("OfferWallReward", "Coins", amount.ToString(), " ", " ");
        GoogleAnalytics.TrackEvent("OfferWallReward", "Coins", amount.ToString(), amount);
    }

    static void AwardGems(int amount)
    {
        PlayerData.Gems += amount;
        GameData.GemsToSpend = PlayerData.Gems;
        if (amount == 1)
        {
            AVMsgBox.Show("Congratulations", "You earned 1 Gem!");
        }
        else
        {
            AVMsgBox.Show("Congratulations", "You earned " + amount + " Gems!");
        }
        NMenuManager.Manager.UpdateMenuCoinDisplay();
        Flurry.TrackEvent("OfferWallReward", "Gems", amount.ToString(), " ", " ");
        GoogleAnalytics.TrackEvent("OfferWallReward", "Gems", amount.ToString(), amount);
    }

    public static void AwardRandomVideoReward()
    {
        int amount = 1;
        var rewardType = OfferWallSlot.GetRandomReward(ref amount);
        if (rewardType == OfferWallSlot.eRewardType.Coins)
        {
            AVMsgBox.Show("Video Reward", "You have received a random reward of " + amount + " coins!");
            PlayerData.Coins += amount;
            GameData.CoinsToSpend = PlayerData.Coins;
        }
        else
        {
            AVMsgBox.Show("Video Reward", "You have received a random reward of " + amount + " gem!");
            PlayerData.Gems += amount;
            GameData.GemsToSpend = PlayerData.Gems;
        }
        NMenuManager.Manager.UpdateMenuCoinDisplay();
    }


    public override void Show()
    {
        base.Show();

        AddHouseAdOfferButtons();

        musicSource.enabled = false;

        if (!GameConstants.CompileForAmazonAppStore && Time.time - lastLoadedTime > 30)
        {
            lastLoadedTime = Time.time;
            OfferWallNativeX.Instance.InvokeFeaturedOfferReceivedIfExists();
            OfferWallNativeX.Instance.GetFeaturedReward();
            OfferWallNativeX.Instance.CheckForAvailableCurrency();
        }

        StartCoroutine(AnimatedShow());

        ScrollTable.repositionNow = true;
    }

    public void ScrollToPosition(int position)
    {
        UIDraggablePanel scrollPanel = ScrollPanel.GetComponent<UIDraggablePanel>();
        scrollPanel.SetDragAmount(0f, 0.0002752546f * position, true);
        ScrollPanel.transform.localPosition = new Vector3(-160,
                                                          - ScrollPanel.GetComponent<UIPanel>().clipRange.y,
                                                          0);
    }

    IEnumerator AnimatedShow()
    {
        m_Animating = true;
        ResetTransformsForAnimation();
        AVUtility.TweenPositionEaseInOut(ScrollAnimatorParent, TWEEN_POSITION_TIME, new Vector3(0, 0, 0));
        yield return new WaitForSeconds(TWEEN_POSITION_TIME * 0.1f);
        AVUtility.TweenPositionEaseInOut(ButtonParentObject, TWEEN_POSITION_TIME, new Vector3(0, 0, 0));
        yield return new WaitForSeconds(TWEEN_POSITION_TIME);
        m_Animating = false;
    }

    void ResetTransformsForAnimation()
    {
        ButtonParentObject.transform.localPosition = new Vector3(0.0f, -240.0f, 0.0f);
        ScrollAnimatorParent.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, 0.0f, 0.0f);
    }

    IEnumerator AnimatedHide(Action finishAction)
    {
        musicSource.enabled = true;
        AVAdvertisingManager.Instance.CancelAutoShowVideoInterstitial();
        m_Animating = true;
        AVUtility.TweenPositionEaseInOut(ButtonParentObject, TWEEN_POSITION_TIME, new Vector3(0, -240, 0));
        yield return new WaitForSeconds(TWEEN_POSITION_TIME * 0.1f);
        AVUtility.TweenPositionEaseInOut(ScrollAnimatorParent, TWEEN_POSITION_TIME, new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0));
        yield return new WaitForSeconds(TWEEN_POSITION_TIME);
        finishAction();
        m_Animating = false;
    }

    void DoubleCoinsButtonOnClick(object sender, EventArgs e)
    {
        AudioManager.PlayMenuForward();
        if (AVInAppUnity.Instance != null)
        {
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.DoubleCoinsPurchase);
        }
    }

    void BackButtonOnClick(object sender, EventArgs e)
    {
        if(!m_Animating)
        {
            AudioManager.PlayMenuBack();
        
            StartCoroutine(AnimatedHide(() => { NMenuManager.Manager.PopMenu(); }));
        }
    }

    public override void OnBackButtonPressed()
    {
        BackButtonOnClick(null, null);
    }

    public override string ToString()
    {
        return string.Format("OfferWall");
    }

    private void OnApplicationPause(bool pauseState)
    {
        if (!pauseState)
        {
            if (didClickFB && facebookOfferBtn != null)
            {
                CompleteReward(facebookOfferBtn);
                PlayerData.FacebookLiked = 1;
            }
            else if (PlayerPrefs.GetInt(FacebookLikeCheckKey, 0) == 1 && PlayerData.FacebookLiked != 1)
            {
                AVFacebookUnity.Instance.GetUserHasLikedPage();
            }
            CompleteAnyResumeRewards();
        }
    }

    bool DoesDeviceSuck()
    {
        return false;
    }

    void Update()
    {
        if (!DoesDeviceSuck())
        {
            if (AVAdvertisingManager.Instance.IsVideoInterstitialReady())
            {
                if (!hasCreatedButton)
                {
                    hasCreatedButton = true;
                    CreateOfferButton("Watch A Video", "Get a random reward!", "i-icon-reward-playvideo", OfferWallSlot.eRewardType.Random, 0, (offerBtn) =>
                    {
                        AVAdvertisingManager.Instance.ShowVideoInterstitial();
                        hasCreatedButton = false;

                        if (videoAdTable != null)
                        {
                            Destroy(videoAdTable);
                        }
                        lastLoadedTime = Time.time;
                        ScrollTable.repositionNow = true;
                    }, 9, null, true);
                    ScrollTable.repositionNow = true;
                }
            }
        }
    }

    public static void CheckForUncollectedRewards()
    {
        if (PlayerPrefs.GetInt(FacebookLikeCheckKey, 0) == 1 && PlayerData.FacebookLiked != 1)
        {
            AVFacebookUnity.Instance.OnFacebookPageLiked = null;
            AVFacebookUnity.Instance.OnFacebookPageLiked += delegate
            {
                PlayerPrefs.SetInt(FacebookLikeCheckKey, 0);
                PlayerData.FacebookLiked = 1;
                AVFacebookUnity.Instance.OnFacebookPageLiked = null;
                AwardCoins(Facebook_Like_Reward);
            };

            AVFacebookUnity.Instance.GetUserHasLikedPage();
        }

        if (PlayerPrefs.GetInt(TwitterFollowRewardToCollectKey, 0) == 1 &&
            PlayerData.TwitterFollowed != 1)
        {
            PlayerPrefs.SetInt(TwitterFollowRewardToCollectKey, 0);
            PlayerData.TwitterFollowed = 1;
            AwardCoins(Twitter_Follow_Reward);
        }

        if (PlayerPrefs.GetInt(TwitterTweetRewardToCollectKey, 0) == 1)
        {
            PlayerPrefs.SetInt(TwitterTweetRewardToCollectKey, 0);
            AwardCoins(Twitter_Tweet_Reward);
        }
    }
    #endregion

}
