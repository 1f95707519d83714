/*
 * Creates the whole menu hierarchy in code under the MenuControl's transform and wires each button
 * to a menu method or a lambda. Build fills the menu fields on MenuControl, then adds the input
 * blocker, data control and audio sources, and finally hides the menus other than the main one.
 * Lambdas that reach other menus through mc read those fields only when clicked, so they may refer
 * to menus built later in Build. SkillButton and UseSkillPanel are shared helpers for skill
 * controls built elsewhere.
 */
using System;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class MenuBuilder
{
    public static void Build(MenuControl mc, Camera camera)
    {
        Transform root = mc.transform;
        // The book background is created inactive and handed to the main menu.
        GameObject bookBG = Ui.Image("BookBG", root).gameObject;
        bookBG.SetActive(false);

        // Buttons wired here through mc, such as the progress and achievements ones, read those
        // fields at click time, so it does not matter that those menus are filled later in this
        // list.
        mc.mainMenu = BuildMainMenu(mc, root, bookBG);
        mc.introMenu = BuildIntroMenu(root);
        mc.heroMenu = BuildHeroMenu(root);
        mc.areaMenu = BuildAreaMenu(root);
        mc.adventureMenu = AdventureMenuBuilder.Build(mc, root);
        mc.battleMenu = BattleMenuBuilder.Build(mc, root, camera);
        mc.victoryMenu = BuildVictoryMenu(root);
        mc.defeatMenu = BuildDefeatMenu(mc, root);
        mc.levelUpMenu = BuildLevelUpMenu(root);
        mc.changePathMenu = BuildChangePathMenu(root);
        mc.shopMenu = BuildShopMenu(root);
        mc.choiceMenu = BuildChoiceMenu(root);
        mc.singleChoiceMenu = BuildSingleChoiceMenu(root);
        mc.singleEffectsMenu = BuildSingleEffectsMenu(root);
        mc.fusedCardsMenu = BuildFusedCardsMenu(mc, root);
        mc.deckListMenu = BuildDeckListMenu(root);
        mc.progressMenu = BuildProgressMenu(root);
        mc.blackBorderCardsMenu = BuildBlackBorderCardsMenu(root);
        mc.questMenu = BuildQuestMenu(root);
        mc.aftermathMenu = BuildAftermathMenu(root);
        mc.achievementsMenu = BuildAchievementsMenu(root);
        mc.settingsMenu = BuildSettingsMenu(root);
        mc.notificationMenu = BuildNotificationMenu(root);
        mc.infoMenu = BuildInfoMenu(root);

        // Created inactive; GameHost.InputBlocked reports input as blocked while this object is
        // active in the hierarchy.
        mc.inputBlocker = Ui.Image("InputBlocker", root).gameObject;
        mc.inputBlocker.SetActive(false);
        mc.dataControl = Ui.Add<DataControl>("DataControl", root);
        mc.soundSource = Ui.Add<AudioSource>("SoundSource", root);
        mc.ambienceSource = Ui.Add<AudioSource>("AmbienceSource", root);

        // Hides each direct child of root that carries a BasicMenu, except the main menu. It has
        // to come after all the builders above so their menus are caught.
        foreach (Transform child in root)
        {
            BasicMenu menu = child.GetComponent<BasicMenu>();
            if (menu != null && menu != mc.mainMenu)
            {
                menu.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A shared close button that calls the menu's own CloseMenu.
    /// </summary>
    public static Button CloseButton(BasicMenu menu)
    {
        return Ui.Button("CloseMenuButton", menu.transform, menu.CloseMenu);
    }

    static MainMenu BuildMainMenu(MenuControl mc, Transform root, GameObject bookBG)
    {
        MainMenu menu = Ui.Menu<MainMenu>(root);
        Transform t = menu.transform;
        menu.bookBG = bookBG;
        // The book object is a panel given its own Image; the glow image and the holder for the
        // Spine SkeletonGraphic sit inside it.
        menu.bookObject = Ui.Panel("BookObject", t);
        menu.bookObject.gameObject.AddComponent<Image>();
        menu.glowImage = Ui.Image("GlowImage", menu.bookObject).gameObject;
        Image bookHolder = Ui.Image("BookHolder", menu.bookObject);
        menu.bookSkeletonGraphic = Ui.Add<SkeletonGraphic>("BookSkeletonGraphic", bookHolder.transform);

        menu.buttonObjectsPanel = Ui.Obj("ButtonObjectsPanel", t);
        Transform panel = menu.buttonObjectsPanel.transform;
        menu.continueButton = Ui.Button("ContinueButton", panel, menu.ContinueGame);
        Ui.Button("StartNewGameButton", panel, menu.StartNewGame);
        Ui.Button("ShowProgressMenuButton", panel, () => mc.progressMenu.ShowMenu());
        Ui.Button("ShowAchievementsMenuButton", panel, () => mc.achievementsMenu.ShowMenu());
        Ui.Button("ShowSettingsMenuButton", panel, () => mc.settingsMenu.ShowMenu());
        menu.quitButton = Ui.Button("QuitButton", panel, menu.QuitGame).gameObject;
        return menu;
    }

    static IntroMenu BuildIntroMenu(Transform root)
    {
        IntroMenu menu = Ui.Menu<IntroMenu>(root);
        // Three intro scene images, each hidden at first and stored in order in scenes.
        for (int i = 0; i < 3; i++)
        {
            GameObject scene = Ui.Image("Scene" + i, menu.transform).gameObject;
            scene.SetActive(false);
            menu.scenes.Add(scene);
        }
        menu.narrativeText = Ui.Text("NarrativeText", menu.transform);
        Ui.Button("RenderNextSceneButton", menu.transform, menu.RenderNextScene);
        return menu;
    }

    static DefeatMenu BuildDefeatMenu(MenuControl mc, Transform root)
    {
        DefeatMenu menu = Ui.Menu<DefeatMenu>(root);
        menu.summaryText = Ui.Text("SummaryText", menu.transform);
        menu.statsText = Ui.Text("StatsText", menu.transform);
        menu.leaderBoardsButton = Ui.Button("LeaderBoardsButton", menu.transform, () => mc.ReportLeaderboardScores()).gameObject;
        Ui.Button("GoToMainMenuButton", menu.transform, menu.GoToMainMenu);
        return menu;
    }

    static LevelUpMenu BuildLevelUpMenu(Transform root)
    {
        LevelUpMenu menu = Ui.Menu<LevelUpMenu>(root);
        Transform t = menu.transform;
        menu.classText = Ui.Text("ClassText", t);
        menu.levelText = Ui.Text("LevelText", t);
        menu.hPSlider = Ui.Slider("HPSlider", t);
        menu.hPText = Ui.Text("HPText", t);
        menu.maxHPText = Ui.Text("MaxHPText", t);
        menu.otherImprovementsText = Ui.Text("OtherImprovementsText", t);
        menu.holder = Ui.Panel("Holder", t);
        menu.confirmButton = Ui.Button("ConfirmButton", t, menu.ConfirmCard);
        return menu;
    }

    static ChangePathMenu BuildChangePathMenu(Transform root)
    {
        ChangePathMenu menu = Ui.Menu<ChangePathMenu>(root);
        menu.pathGrid = Ui.Panel("PathGrid", menu.transform);
        Ui.Button("ConfirmPathButton", menu.transform, menu.ConfirmPath);
        return menu;
    }

    static ChoiceMenu BuildChoiceMenu(Transform root)
    {
        ChoiceMenu menu = Ui.Menu<ChoiceMenu>(root);
        menu.titleText = Ui.Text("TitleText", menu.transform);
        menu.holder = Ui.Panel("Holder", menu.transform);
        menu.confirmButton = Ui.Button("ConfirmButton", menu.transform, menu.ConfirmCard);
        return menu;
    }

    static FusedCardsMenu BuildFusedCardsMenu(MenuControl mc, Transform root)
    {
        FusedCardsMenu menu = Ui.Menu<FusedCardsMenu>(root);
        Transform t = menu.transform;
        menu.promptText = Ui.Text("PromptText", t);
        menu.goldText = Ui.Text("GoldText", t);
        RectTransform scroll = Ui.Panel("ScrollContent", t, 1000, 900);
        menu.grid = Ui.Panel("Grid", scroll);
        menu.fuseButton = Ui.Button("FuseButton", t, menu.FuseButtonPressed);
        // Closing this menu also removes the current item from the adventure menu and then shows
        // the adventure menu again, in that order.
        Ui.Button("CloseMenuButton", t, () =>
        {
            menu.CloseMenu();
            mc.adventureMenu.RemoveItem();
            mc.adventureMenu.ShowMenu();
        });

        menu.confirmationPanel = Ui.Obj("ConfirmationPanel", t);
        Transform panel = menu.confirmationPanel.transform;
        menu.confirmationText = Ui.Text("ConfirmationText", panel);
        menu.confirmationCardHolder = Ui.Panel("ConfirmationCardHolder", panel);
        menu.confirmationCardHolder2 = Ui.Panel("ConfirmationCardHolder2", panel);
        menu.confirmButton = Ui.Button("ConfirmButton", panel, menu.ConfirmAction);
        Ui.Button("CancelActionButton", panel, menu.CancelAction);
        // The confirmation panel is built with its text, card holders and buttons, then hidden.
        menu.confirmationPanel.SetActive(false);
        return menu;
    }

    static DeckListMenu BuildDeckListMenu(Transform root)
    {
        DeckListMenu menu = Ui.Menu<DeckListMenu>(root);
        Transform t = menu.transform;
        menu.titleText = Ui.Text("TitleText", t);
        menu.deckButton = Ui.Button("DeckButton", t, menu.ShowDeck);
        menu.enhancersButton = Ui.Button("EnhancersButton", t, menu.ShowEnhancers);
        RectTransform scroll = Ui.Panel("ScrollContent", t, 1000, 900);
        menu.grid = Ui.Panel("Grid", scroll);
        CloseButton(menu);
        return menu;
    }

    static BlackBorderCardsMenu BuildBlackBorderCardsMenu(Transform root)
    {
        BlackBorderCardsMenu menu = Ui.Menu<BlackBorderCardsMenu>(root);
        menu.promptText = Ui.Text("PromptText", menu.transform);
        menu.contentPanel = Ui.Panel("ContentPanel", menu.transform, 1000, 900);
        menu.grid = Ui.Panel("Grid", menu.contentPanel);
        CloseButton(menu);
        return menu;
    }

    static SettingsMenu BuildSettingsMenu(Transform root)
    {
        SettingsMenu menu = Ui.Menu<SettingsMenu>(root);
        menu.playSpeedSlider = Ui.Slider("PlaySpeedSlider", menu.transform);
        // The slider starts at the menu's current playSpeed; the three buttons set 0, 0.5 and 1.
        menu.playSpeedSlider.value = menu.playSpeed;
        Ui.Button("SetPlaySpeedSlowButton", menu.transform, () => menu.SetPlaySpeed(0f));
        Ui.Button("SetPlaySpeedNormalButton", menu.transform, () => menu.SetPlaySpeed(0.5f));
        Ui.Button("SetPlaySpeedFastButton", menu.transform, () => menu.SetPlaySpeed(1f));
        menu.logText = Ui.Text("LogText", menu.transform);
        CloseButton(menu);
        return menu;
    }

    static NotificationMenu BuildNotificationMenu(Transform root)
    {
        NotificationMenu menu = Ui.Menu<NotificationMenu>(root);
        menu.messageText = Ui.Text("MessageText", menu.transform);
        Ui.Button("DismissNotificationButton", menu.transform, menu.DismissNotification);
        return menu;
    }

    static InfoMenu BuildInfoMenu(Transform root)
    {
        InfoMenu menu = Ui.Menu<InfoMenu>(root);
        menu.infoText = Ui.Text("InfoText", menu.transform);
        return menu;
    }

    /// <summary>
    /// A skill button carries a frame, a slot with a hidden image, and a hidden "ready" label.
    /// </summary>
    public static Button SkillButton(string name, Transform parent, Action onClick)
    {
        Button button = Ui.Button(name, parent, onClick);
        Ui.Image(name + "Frame", button.transform);
        GameObject slot = Ui.Obj(name + "Slot", button.transform);
        Ui.Image(name + "Image", slot.transform).gameObject.SetActive(false);
        Ui.Text("Label", button.transform, "ready").gameObject.SetActive(false);
        return button;
    }

    /// <summary>
    /// Builds the hidden panel for a chosen skill with cancel and play buttons, and returns its
    /// image and name text through out parameters so the caller can fill them.
    /// </summary>
    public static GameObject UseSkillPanel(Transform parent, Action cancel, Action play, out Image image, out Text nameText)
    {
        GameObject panel = Ui.Obj("UseSkillPanel", parent);
        Ui.Button("CancelSelectedSkillButton", panel.transform, cancel);
        Ui.Button("PlaySelectedSkillButton", panel.transform, play);
        image = Ui.Image("SelectedSkillImage", panel.transform);
        nameText = Ui.Text("SelectedSkillNameText", panel.transform);
        panel.SetActive(false);
        return panel;
    }
}
