/*
 * Builds the selection, shop, choice, quest and summary menus that MenuBuilder.Build stores on
 * MenuControl. Each builder makes the menu with Ui.Menu, adds its texts, panels and buttons, wires
 * the buttons to the menu's own methods, and returns the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class MenuBuilder
{
    static HeroMenu BuildHeroMenu(Transform root)
    {
        HeroMenu menu = Ui.Menu<HeroMenu>(root);
        Transform t = menu.transform;
        menu.raceGrid = Ui.Panel("RaceGrid", t);
        menu.classGrid = Ui.Panel("ClassGrid", t);
        menu.pathGrid = Ui.Panel("PathGrid", t);
        menu.descriptionText = Ui.Text("DescriptionText", t);
        // The game mode list is a TextMeshPro dropdown, unlike the UI Text fields beside it.
        menu.gameModeDropdown = Ui.Add<TMPro.TMP_Dropdown>("GameModeDropdown", t);
        menu.startButton = Ui.Button("StartButton", t, menu.StartAdventure);
        // Reads MenuControl.Instance at click time instead of taking a MenuControl parameter.
        Ui.Button("ShowMainMenuButton", t, () => MenuControl.Instance.ShowMainMenu());
        return menu;
    }

    static AreaMenu BuildAreaMenu(Transform root)
    {
        AreaMenu menu = Ui.Menu<AreaMenu>(root);
        for (int i = 0; i < 3; i++)
        {
            // A copy of i for the lambda: capturing the for variable itself would give every
            // button the final value 3.
            int index = i;
            Button button = LabelButton("Area" + i, menu.transform, () => menu.SelectArea(index));
            button.gameObject.AddComponent<ActionButton>();
            menu.areaButtons.Add(button);
        }
        return menu;
    }

    static VictoryMenu BuildVictoryMenu(Transform root)
    {
        VictoryMenu menu = Ui.Menu<VictoryMenu>(root);
        menu.summaryText = Ui.Text("SummaryText", menu.transform);
        Ui.Button("ContinueAdventureButton", menu.transform, menu.ContinueAdventure);
        return menu;
    }

    static ShopMenu BuildShopMenu(Transform root)
    {
        ShopMenu menu = Ui.Menu<ShopMenu>(root);
        Transform t = menu.transform;
        menu.titleText = Ui.Text("TitleText", t);
        menu.promptText = Ui.Text("PromptText", t);
        menu.goldText = Ui.Text("GoldText", t);
        menu.grid = Ui.Panel("Grid", t);
        menu.confirmButton = Ui.Button("ConfirmButton", t, menu.ConfirmCard);
        Ui.Button("LeaveShopButton", t, menu.LeaveShop);
        return menu;
    }

    static SingleChoiceMenu BuildSingleChoiceMenu(Transform root)
    {
        SingleChoiceMenu menu = Ui.Menu<SingleChoiceMenu>(root);
        Transform t = menu.transform;
        menu.promptText = Ui.Text("PromptText", t);
        menu.cardHolder = Ui.Panel("CardHolder", t);
        menu.option1Button = LabelButton("Option1Button", t, menu.ChooseOption1);
        menu.option2Button = LabelButton("Option2Button", t, menu.ChooseOption2);
        menu.declineButton = Ui.Button("DeclineButton", t, menu.Decline);
        return menu;
    }

    static SingleEffectsMenu BuildSingleEffectsMenu(Transform root)
    {
        SingleEffectsMenu menu = Ui.Menu<SingleEffectsMenu>(root);
        menu.promptText = Ui.Text("PromptText", menu.transform);
        menu.effectHolder = Ui.Panel("EffectHolder", menu.transform);
        Ui.Button("AcceptEffectButton", menu.transform, menu.AcceptEffect);
        return menu;
    }

    static QuestMenu BuildQuestMenu(Transform root)
    {
        QuestMenu menu = Ui.Menu<QuestMenu>(root);
        menu.promptText = Ui.Text("PromptText", menu.transform);
        // Three map icons, each with a name text as its child; only the icons go into mapIcons.
        for (int i = 0; i < 3; i++)
        {
            Image icon = Ui.Image("MapIcon" + i, menu.transform);
            Ui.Text("MapIcon" + i + "Name", icon.transform);
            menu.mapIcons.Add(icon);
        }
        Ui.Button("ContinueQuestButton", menu.transform, menu.ContinueQuest);
        return menu;
    }

    static AftermathMenu BuildAftermathMenu(Transform root)
    {
        AftermathMenu menu = Ui.Menu<AftermathMenu>(root);
        menu.summaryText = Ui.Text("SummaryText", menu.transform);
        menu.statsText = Ui.Text("StatsText", menu.transform);
        Ui.Button("GoToMainMenuButton", menu.transform, menu.GoToMainMenu);
        return menu;
    }

    static ProgressMenu BuildProgressMenu(Transform root)
    {
        ProgressMenu menu = Ui.Menu<ProgressMenu>(root);
        menu.recordsText = Ui.Text("RecordsText", menu.transform);
        menu.completionsText = Ui.Text("CompletionsText", menu.transform);
        Ui.Button("ShowSpecialEditionCardsButton", menu.transform, menu.ShowSpecialEditionCards);
        Ui.Button("ShowAchievementsButton", menu.transform, menu.ShowAchievements);
        CloseButton(menu);
        return menu;
    }

    static AchievementsMenu BuildAchievementsMenu(Transform root)
    {
        AchievementsMenu menu = Ui.Menu<AchievementsMenu>(root);
        menu.achievementsText = Ui.Text("AchievementsText", menu.transform);
        CloseButton(menu);
        return menu;
    }

    public static Button LabelButton(string name, Transform parent, System.Action onClick)
    {
        Button button = Ui.Button(name, parent, onClick);
        // The child Text is named Label and starts without a text argument.
        Ui.Text("Label", button.transform);
        return button;
    }
}
