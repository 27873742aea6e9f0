/*
 * Builds a statistics and achievements screen. OnCreate makes a full-screen shadow, a title, a
 * scrollable vertical panel, a back button and one icon, title and description row per
 * achievement. The panel holds seven stat label sprites, each with a yellow number text parented
 * to it, and a divider before the achievement rows. Show unhides everything, recomputes the
 * multiplier, writes the current player values and swaps achievement icons, while Hide reverses
 * the visibility. OnDestroy destroys the elements and nulls the panel, so Show and Hide must not
 * run after it.
 */
using UnityEngine;

public class MenuStats: Menu
{
    /// <summary>
    /// Passed as the two arguments of every stat text's pixelsFromLeft call, scaled by
    /// UI.scaleFactor, and LEFT_OFFSET also by WidthMultiplier before an int cast; with scaleFactor
    /// 2 and WidthMultiplier 1.5 they give -12 and (int)(300*2*1.5) = 900.
    /// </summary>
    private const int TOP_OFFSET = -6;
    private const int LEFT_OFFSET = 300;

    /// <summary>
    /// Achievement text scales are multiplied by HeightMultiplier and STAT_SCALE by
    /// WidthMultiplier, so with HeightMultiplier 2 a title gets 1.2 and a description 0.8.
    /// </summary>
    private const float ACHIEVEMENT_TITLE_SCALE = 0.6f;
    private const float ACHIEVEMENT_DESC_SCALE = 0.4f;
    private const float STAT_SCALE = 0.6f;

    public UITextInstance TextStatMultiplier;
    public UITextInstance TextStatCoins;
    public UITextInstance TextStatBestScore;
    public UITextInstance TextStatMostCoins;
    public UITextInstance TextStatFarthestDistance;
    public UITextInstance TextStatTotalCoins;
    public UITextInstance TextStatTotalDistance;

    public UIScrollableVerticalLayout ScrollPanel;
    public UIButton ButtonBack;

    public UISprite TextTitle;
    public UISprite TextMultiplier;
    public UISprite TextCoins;
    public UISprite TextBestScore;
    public UISprite TextMostCoins;
    public UISprite TextFarthestDistance;
    public UISprite TextTotalCoins;
    public UISprite TextureTotalDistance;
    public UISprite Divider;
    public UISprite ShadowBack;

    /// <summary>
    /// Groups the three elements of one achievement row so Show, Hide, OnDestroy and
    /// UpdateAchievements can reach them, since rows have no fields of their own.
    /// </summary>
    private class UIAchievementControl
    {
        public UISprite icon;
        public UITextInstance title;
        public UITextInstance desc;
    }

    /// <summary>
    /// Filled in the same order as AchievementData.Achievements, and UpdateAchievements looks rows
    /// up by that array's index, so the list must be at least as long as the array.
    /// </summary>
    private System.Collections.Generic.List<UIAchievementControl> m_AchievementList = new System.Collections.Generic.List<UIAchievementControl>();

    public MenuStats()
    {
        // All fields are assigned here, so every element exists as soon as the menu is
        // constructed.
        OnCreate();
    }

    public override void OnCreate()
    {
        // One uniform scale from WidthMultiplier is shared by the title, stat label sprites and
        // back button; the divider and achievement rows use other scales.
        float scale = DrawingSettings.WidthMultiplier;
        Vector3 scaleVect = new Vector3(scale, scale, scale);

        ShadowBack = CreateSprite("shadow-back.png");
        // Sized to the whole screen in pixels rather than scaled like the other sprites.
        ShadowBack.setSize(Screen.width, Screen.height);
        ShadowBack.zIndex = 10f;

        TextTitle = CreateSprite("title-stats-achievements.png");
        TextTitle.scale = scaleVect;
        TextTitle.pixelsFromTop(20);

        ScrollPanel = new UIScrollableVerticalLayout(10);
        // Every child below is added between this call and endUpdates.
        ScrollPanel.beginUpdates();
        // The panel takes a fraction 1/1.3 of each screen side; a 1300x650 screen gives 1000x500.
        float height = Screen.height / 1.3f;
        float width = Screen.width / 1.3f;
		ScrollPanel.setSize(width, height);
		// Parenting to the title lets positionFromTop place the panel relative to the title rather
		// than the screen.
		ScrollPanel.parentUIObject = TextTitle;
		ScrollPanel.positionFromTop(1.1f);
        ScrollPanel.zIndex = 3f;

        TextMultiplier = CreateSprite("title-multiplier3.png");
        TextMultiplier.scale = scaleVect;
        ScrollPanel.addChild(TextMultiplier);
        // Each stat text starts empty and is parented to its label sprite, so it moves with the
        // label inside the panel; UpdateStats fills in the value.
        TextStatMultiplier = Menu.YellowTextLarge.addTextInstance(string.Empty, 0, 0);
        TextStatMultiplier.parentUIObject = TextMultiplier;
        TextStatMultiplier.textScale = STAT_SCALE * DrawingSettings.WidthMultiplier;
        TextStatMultiplier.pixelsFromLeft(TOP_OFFSET * UI.scaleFactor, (int)(LEFT_OFFSET * UI.scaleFactor * DrawingSettings.WidthMultiplier));

        TextCoins = CreateSprite("title-coins2.png");
        TextCoins.scale = scaleVect;
        ScrollPanel.addChild(TextCoins);
        TextStatCoins = Menu.YellowTextLarge.addTextInstance(string.Empty, 0, 0);
        TextStatCoins.parentUIObject = TextCoins;
        TextStatCoins.textScale = STAT_SCALE * DrawingSettings.WidthMultiplier;
        TextStatCoins.pixelsFromLeft(TOP_OFFSET * UI.scaleFactor, (int)(LEFT_OFFSET * UI.scaleFactor * DrawingSettings.WidthMultiplier));

        TextBestScore = CreateSprite("title-bestscore.png");
        TextBestScore.scale = scaleVect;
        ScrollPanel.addChild(TextBestScore);
        TextStatBestScore = Menu.YellowTextLarge.addTextInstance(string.Empty, 0, 0);
        TextStatBestScore.parentUIObject = TextBestScore;
        TextStatBestScore.textScale = STAT_SCALE * DrawingSettings.WidthMultiplier;
        TextStatBestScore.pixelsFromLeft(TOP_OFFSET * UI.scaleFactor, (int)(LEFT_OFFSET * UI.scaleFactor * DrawingSettings.WidthMultiplier));

        TextMostCoins = CreateSprite("title-mostcoins.png");
        TextMostCoins.scale = scaleVect;
        ScrollPanel.addChild(TextMostCoins);
        TextStatMostCoins = Menu.YellowTextLarge.addTextInstance(string.Empty, 0, 0);
        TextStatMostCoins.parentUIObject = TextMostCoins;
        TextStatMostCoins.textScale = STAT_SCALE * DrawingSettings.WidthMultiplier;
        TextStatMostCoins.pixelsFromLeft(TOP_OFFSET * UI.scaleFactor, (int)(LEFT_OFFSET * UI.scaleFactor * DrawingSettings.WidthMultiplier));
        
        TextFarthestDistance = CreateSprite("title-farthestdistance.png");
        TextFarthestDistance.scale = scaleVect;
        ScrollPanel.addChild(TextFarthestDistance);
        TextStatFarthestDistance = Menu.YellowTextLarge.addTextInstance(string.Empty, 0, 0);
        TextStatFarthestDistance.parentUIObject = TextFarthestDistance;
        TextStatFarthestDistance.textScale = STAT_SCALE * DrawingSettings.WidthMultiplier;
        TextStatFarthestDistance.pixelsFromLeft(TOP_OFFSET * UI.scaleFactor, (int)(LEFT_OFFSET * UI.scaleFactor * DrawingSettings.WidthMultiplier));

        TextTotalCoins = CreateSprite("title-totalcoins.png");
        TextTotalCoins.scale = scaleVect;
        ScrollPanel.addChild(TextTotalCoins);
        TextStatTotalCoins = Menu.YellowTextLarge.addTextInstance(string.Empty, 0, 0);
        TextStatTotalCoins.parentUIObject = TextTotalCoins;
        TextStatTotalCoins.textScale = STAT_SCALE * DrawingSettings.WidthMultiplier;
        TextStatTotalCoins.pixelsFromLeft(TOP_OFFSET * UI.scaleFactor, (int)(LEFT_OFFSET * UI.scaleFactor * DrawingSettings.WidthMultiplier));

        TextureTotalDistance = CreateSprite("title-totaldistance.png");
        TextureTotalDistance.scale = scaleVect;
        ScrollPanel.addChild(TextureTotalDistance);
        TextStatTotalDistance = Menu.YellowTextLarge.addTextInstance(string.Empty, 0, 0);
        TextStatTotalDistance.parentUIObject = TextureTotalDistance;
        TextStatTotalDistance.textScale = STAT_SCALE * DrawingSettings.WidthMultiplier;
        TextStatTotalDistance.pixelsFromLeft(TOP_OFFSET * UI.scaleFactor, (int)(LEFT_OFFSET * UI.scaleFactor * DrawingSettings.WidthMultiplier));

        Divider = CreateSprite("divider.png");
        // Divider gets the shared scale divided by 1.2; with WidthMultiplier 1.2 that is 1.0 on
        // each axis.
        Divider.scale = scaleVect / 1.2f;
        ScrollPanel.addChild(Divider);

        string textureName = string.Empty;

        // One row per achievement; an achievement counts as unlocked when Progress reaches Goal,
        // so Progress 5 with Goal 5 uses the lit icon and 4 uses the disabled one.
        for (int i = 0; i < AchievementData.Achievements.Length; i++)
        {
            AchievementData.Achievement achievement = AchievementData.Achievements[i];

            if (achievement.Progress >= achievement.Goal)
            {
                textureName = "achievement-icon2.png";
            }
            else
            {
                textureName = "achievement-icon-disabled.png";
            }

            UISprite icon = CreateSprite(textureName);
            // Records the texture name chosen here, which UpdateAchievements compares against to
            // decide whether to call setSpriteImage.
            icon.userData = textureName;
            // Icons scale by HeightMultiplier, unlike the stat sprites which use WidthMultiplier.
            icon.scale = new Vector3(DrawingSettings.HeightMultiplier, DrawingSettings.HeightMultiplier, DrawingSettings.HeightMultiplier);
            icon.positionCenter();
            ScrollPanel.addChild(icon);

            // Title and description are parented to the icon, the title placed from its top-left
            // and the description from its bottom-left, both offset 1.1 to the side.
            UITextInstance title = Menu.WhiteTextLarge.addTextInstance(achievement.Title, 0, 0);
            title.parentUIObject = icon;
            title.textScale = ACHIEVEMENT_TITLE_SCALE * DrawingSettings.HeightMultiplier;
            title.positionFromTopLeft(-0.1f, 1.1f);

            UITextInstance desc = Menu.YellowTextLarge.addTextInstance(achievement.Description, 0, 0);
            desc.textScale = ACHIEVEMENT_DESC_SCALE * DrawingSettings.HeightMultiplier;
            desc.parentUIObject = icon;
            desc.positionFromBottomLeft(0, 1.1f);

            UIAchievementControl control = new UIAchievementControl();
            control.icon = icon;
            control.title = title;
            control.desc = desc;
            m_AchievementList.Add(control);
        }

        // Closes the update block opened before the children were added.
        ScrollPanel.endUpdates();

        ScrollPanel.endUpdates();

        // The back button is not added to the panel, so it stays pinned 20 pixels from the
        // bottom-left corner instead of scrolling.
        ButtonBack = UIButton.create(MenuToolKit, "backnormal.png", "backpressed.png", 0, 0);
        ButtonBack.scale = scaleVect;
        ButtonBack.pixelsFromBottomLeft(20, 20);
    }

    public override void Hide()
    {
        // CanUpdate is cleared while hidden and set back to true in Show.
        ScrollPanel.CanUpdate = false;

        ScrollPanel.beginUpdates();
        ScrollPanel.endUpdates();

        TextTitle.hidden = true;
        TextStatBestScore.hidden = true;
        TextStatCoins.hidden = true;
        TextStatFarthestDistance.hidden = true;
        TextStatMostCoins.hidden = true;
        TextStatMultiplier.hidden = true;
        TextStatTotalCoins.hidden = true;
        TextStatTotalDistance.hidden = true;
        TextBestScore.hidden = true;
        TextCoins.hidden = true;
        TextFarthestDistance.hidden = true;
        TextMostCoins.hidden = true;
        TextMultiplier.hidden = true;
        TextTotalCoins.hidden = true;
        TextureTotalDistance.hidden = true;
        Divider.hidden = true;

        // Achievement rows are only reachable through the list, so they are hidden row by row.
        foreach (var achievement in m_AchievementList)
        {
            achievement.icon.hidden = true;
            achievement.title.hidden = true;
            achievement.desc.hidden = true;
        }

        ScrollPanel.hidden = true;
        ButtonBack.hidden = true;
        ShadowBack.hidden = true;
    }

    public override void Show()
    {
        // Must run before UpdateStats, which reads GameData.ScoreMultiplier into the multiplier
        // text.
        GameData.CalculateMultiplier();
        ShadowBack.hidden = false;
        ScrollPanel.CanUpdate = true;
        TextTitle.hidden = false;
        TextStatBestScore.hidden = false;
        TextStatCoins.hidden = false;
        TextStatFarthestDistance.hidden = false;
        TextStatMostCoins.hidden = false;
        TextStatMultiplier.hidden = false;
        TextStatTotalCoins.hidden = false;
        TextStatTotalDistance.hidden = false;
        TextBestScore.hidden = false;
        TextCoins.hidden = false;
        TextFarthestDistance.hidden = false;
        TextMostCoins.hidden = false;
        TextMultiplier.hidden = false;
        TextTotalCoins.hidden = false;
        TextureTotalDistance.hidden = false;
        Divider.hidden = false;

        foreach (var achievement in m_AchievementList)
        {
            achievement.icon.hidden = false;
            achievement.title.hidden = false;
            achievement.desc.hidden = false;
        }

        ScrollPanel.hidden = false;
        ButtonBack.hidden = false;

        // The begin and end pair runs after the panel and its children are unhidden and before the
        // stat texts change.
        ScrollPanel.beginUpdates();
        ScrollPanel.endUpdates();

        // Runs on every Show, so values and icons reflect any progress made since the screen was
        // last open.
        UpdateStats();
        UpdateAchievements();
    }

    public override void OnDestroy()
    {
        // Destroys the stat texts, label sprites and divider, then each achievement row, clears
        // the list and panel, and finally the button and shadow.
        TextTitle.destroy();
        TextStatBestScore.destroy();
        TextStatCoins.destroy();
        TextStatFarthestDistance.destroy();
        TextStatMostCoins.destroy();
        TextStatMultiplier.destroy();
        TextStatTotalCoins.destroy();
        TextStatTotalDistance.destroy();
        TextBestScore.destroy();
        TextCoins.destroy();
        TextFarthestDistance.destroy();
        TextMostCoins.destroy();
        TextMultiplier.destroy();
        TextTotalCoins.destroy();
        TextureTotalDistance.destroy();
        Divider.destroy();

        foreach (var achievement in m_AchievementList)
        {
            achievement.icon.destroy();
            achievement.title.destroy();
            achievement.desc.destroy();
        }

        // Cleared after its elements are destroyed so the list keeps no references to them.
        m_AchievementList.Clear();

        ScrollPanel.Clear();
        // After this, Show, Hide and UpdateStats would dereference a null panel or destroyed
        // elements.
        ScrollPanel = null;

        ButtonBack.destroy();
        ButtonBack = null;

        ShadowBack.destroy();
    }
    
    public void UpdateStats()
    {
        // The multiplier is shown with an x suffix, so 3 becomes "3x".
        TextStatMultiplier.text = GameData.ScoreMultiplier + "x";
        TextStatCoins.text = AVUtility.NumberWithCommas( PlayerData.Coins );
        // BestScore is explicitly cast to int before formatting; the other values are passed as
        // they are.
        TextStatBestScore.text = AVUtility.NumberWithCommas((int)PlayerData.BestScore);
        TextStatMostCoins.text = AVUtility.NumberWithCommas( PlayerData.MostCoins );
        TextStatFarthestDistance.text = AVUtility.NumberWithCommas( PlayerData.FurthestDistance );
        TextStatTotalCoins.text = AVUtility.NumberWithCommas( PlayerData.TotalCoins );
        TextStatTotalDistance.text = AVUtility.NumberWithCommas( PlayerData.TotalDistance );
    }

    /// <summary>
    /// Recomputes each achievement's texture with the same Progress against Goal rule as OnCreate
    /// and calls setSpriteImage when that name differs from the one stored in userData at creation.
    /// </summary>
    public void UpdateAchievements()
    {
        string textureName = string.Empty;

        for (int i = 0; i < AchievementData.Achievements.Length; i++)
        {
            AchievementData.Achievement achievement = AchievementData.Achievements[i];
            if (achievement.Progress >= achievement.Goal)
            {
                textureName = "achievement-icon2.png";
            }
            else
            {
                textureName = "achievement-icon-disabled.png";
            }

            // Relies on row i in m_AchievementList belonging to achievement i, as built in
            // OnCreate.
            string iconTex = (string)m_AchievementList[i].icon.userData;
            if (iconTex != textureName)
            {
                m_AchievementList[i].icon.setSpriteImage(textureName);
            }
        }
    }
}
