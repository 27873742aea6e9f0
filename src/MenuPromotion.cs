using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuPromotion : IMenu
{
    #region Editor Inspector
    public GameObject ScaleParent;
    public DynamicAds houseAdMenu;
    public GameObject coinButton;
    public GameObject equipButton;
    public UILabel characterPrice;
    public int costumeID;
    public bool isSpecialEnabled;

    public MenuCostume menuCostume;

    #region Buttons
    //Bottom Buttons
    public ButtonEventHandler ButtonBuyCharacter;
    public ButtonEventHandler ButtonLater;
    public ButtonEventHandler ButtonPromotionButton;

    #endregion
    #endregion

    #region MonoBehaviour Functions
    void Start()
    {
        ButtonBuyCharacter.onTouchUpInside += ButtonBuyOnClick;
        ButtonLater.onTouchUpInside += ButtonLaterOnClick;
        ButtonPromotionButton.onTouchUpInside += ButtonPromotionOnClick;
        
        characterPrice.text = menuCostume.Characters.GetPriceForPrefab(menuCostume.Characters.GetCharacterEnum(costumeID)).ToString("N0");
    }
#if UNITY_ANDROID
    private void OnApplicationPause(bool pauseStatus)
    {
        if (AVAndroidInterface.AppUtility.CheckIfAppInstalled(houseAdMenu.appPromoPackage))
        {
            GiveCostume();
        }
    }
#endif

    private void OnEnable()
    {
        houseAdMenu.Start();

        menuCostume.InitOrderedChars();
    }
    #endregion

    #region Button Event Callbacks
    void ButtonBuyOnClick(object sender, EventArgs e)
    {
        StartCoroutine(AnimatedHide(() =>
        {
            GranRunCharacters.CharacterData data
                = menuCostume.Characters.GetCharacterDataForPrefab(menuCostume.Characters.GetCharacterEnum(costumeID));

            if (menuCostume.Characters.IsCharacterLocked(data.characterName))
            {
                if (NMenuManager.Manager.CanSpendAmountAndPurchase(menuCostume.Characters.GetPriceForPrefab(data.characterName)) == SpendType.Succeeded)
                {
                    Flurry.TrackEvent("PromotionBuyCoinPressed");
                    GoogleAnalytics.TrackEvent(GoogleAnalytics.CATEGORY_COSTUMESCREEN, "Promotion Costume", "Promo");

                    menuCostume.Characters.UnlockSkinAndSelect(data.characterName);
                    menuCostume.DetectCurrentSkinForCharacterSelect();
                    coinButton.SetActive(false);
                    equipButton.SetActive(false);
                    if (menuCostume.Characters.IsCharacterLocked(data.characterName))
                    {
                        coinButton.SetActive(true);
                    }
                    else
                    {
                        equipButton.SetActive(true);
                    }
                }
            }
            else
            {
                Flurry.TrackEvent("CharacterEquip", data.Name, "Costume");
                GoogleAnalytics.TrackEvent(GoogleAnalytics.CATEGORY_COSTUMESCREEN, "Equipped Costume", data.Name);
                menuCostume.Characters.UpdateSkinForSelectedPrefab(data.characterName);
                menuCostume.DetectCurrentSkinForCharacterSelect();
                NMenuManager.Manager.PopMenu();
            }
        }));
    }

    void ButtonLaterOnClick(object sender, EventArgs e)
    {
        StartCoroutine(AnimatedHide(() =>
        {
            NMenuManager.Manager.PopMenu();
        }));
    }

    void GiveCostume()
    {
        MenuCostume costumeMenu = NMenuManager.Manager.GetCostumeMenu();
        GranRunCharacters.CharacterData data
                            = costumeMenu.Characters.GetCharacterDataForPrefab(costumeMenu.Characters.GetCharacterEnum(NMenuManager.Manager.GetPromoMenu().costumeID));
        if (costumeMenu.Characters.IsCharacterLocked(data.characterName))
        {
            costumeMenu.Characters.UnlockSkinAndSelect(data.characterName);
            costumeMenu.DetectCurrentSkinForCharacterSelect();
        }
    }


    #region HouseAd Functions

    public void ButtonPromotionOnClick(object sender, EventArgs e)
    {
        StartCoroutine(AnimatedHide(() =>
        {
            if (AVAndroidInterface.AppUtility.CheckIfAppInstalled(houseAdMenu.appPromoPackage))
            {
                GiveCostume();
            }
            else
            {
                Application.OpenURL("market://details?id=" + houseAdMenu.appPromoPackage);
            }

            NMenuManager.Manager.PopMenu();
        }));
    }

    #endregion

    #endregion

    public override void Show()
    {
        base.Show();

        GranRunCharacters.CharacterData data
                = menuCostume.Characters.GetCharacterDataForPrefab(menuCostume.Characters.GetCharacterEnum(costumeID));

        coinButton.SetActive(false);
        equipButton.SetActive(false);
        if (menuCostume.Characters.IsCharacterLocked(data.characterName))
        {
            coinButton.SetActive(true);
        }
        else
        {
            equipButton.SetActive(true);
        }

        StartCoroutine(AnimatedShow());
        AVAdwhirlManager.Instance.HideAdvert();
    }

    IEnumerator AnimatedShow()
    {
        ScaleParent.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        TweenScale scaleTween = TweenScale.Begin(ScaleParent, 0.75f, Vector3.one);
        scaleTween.method = UITweener.Method.EaseInOut;
        yield return new WaitForSeconds(0.75f);
    }

    IEnumerator AnimatedHide(Action finishAction)
    {
        finishAction();
        yield break;
    }

    void BackButtonOnClick(object sender, EventArgs e)
    {
        ButtonLaterOnClick(sender, e);
    }

    public override void OnBackButtonPressed()
    {
        BackButtonOnClick(null, null);
    }

    #region Interface Functions

    public override string ToString()
    {
        return string.Format("Character Advertisement");
    }

    #endregion
}
