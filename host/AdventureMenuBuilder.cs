/*
 * Builds the adventure screen's UI under root and wires every AdventureMenu field and callback it
 * needs. This covers a gold panel, a row of item buttons each with its own confirm and skip
 * buttons, the area display, two stats panels, two skill buttons with a shared use-skill panel,
 * and buttons to the deck list and main menu. All objects are created through the Ui and
 * MenuBuilder helpers and parented to the menu's transform or to a panel beneath it.
 */
using UnityEngine;
using UnityEngine.UI;

public static class AdventureMenuBuilder
{
    /// <summary>
    /// Sets how many item buttons are built. menu.buttons receives them in index order, and each
    /// one selects the item at its own index.
    /// </summary>
    public const int ItemButtons = 3;

    public static AdventureMenu Build(MenuControl mc, Transform root)
    {
        AdventureMenu menu = Ui.Menu<AdventureMenu>(root);
        Transform t = menu.transform;

        GameObject goldPanel = Ui.Obj("GoldPanel", t);
        menu.goldText = Ui.Text("GoldText", goldPanel.transform);
        Ui.Hold(goldPanel, menu.ShowGoldInfo, menu.HideInfo);

        for (int i = 0; i < ItemButtons; i++)
        {
            // Copies i into a local so each lambda captures its own value. Capturing i directly
            // would leave every button seeing the final value, 3.
            int index = i;
            Button button = Ui.Button("Item" + i, t, () => menu.SelectItem(index));
            button.gameObject.AddComponent<ActionButton>();
            button.gameObject.AddComponent<CanvasGroup>().alpha = 1f;
            Ui.Text("Item" + i + "Name", button.transform);
            // Every item button gets its own confirm and skip buttons as children, both hidden at
            // first.
            Ui.Button("ConfirmItemButton", button.transform, menu.ConfirmItem).gameObject.SetActive(false);
            Ui.Button("PlayerSkippedItemButton", button.transform, menu.PlayerSkippedItem).gameObject.SetActive(false);
            Ui.Image("Item" + i + "Image", button.transform);
            Ui.Text("Item" + i + "Description", button.transform);
            menu.buttons.Add(button);
        }

        menu.areaImage = Ui.Image("AreaImage", t);
        menu.areaImage.gameObject.AddComponent<ActionButton>();
        menu.areaNameText = Ui.Text("AreaNameText", t);
        menu.itemsRemainingText = Ui.Text("ItemsRemainingText", t);

        GameObject midStats = Ui.Obj("BottomMidStats", t);
        Ui.Hold(midStats, menu.ShowBottomMidStats, menu.HideInfo);
        menu.levelText = Ui.Text("LevelText", midStats.transform);
        menu.hPText = Ui.Text("HPText", midStats.transform);
        menu.hPSlider = Ui.Slider("HPSlider", midStats.transform);
        menu.xPText = Ui.Text("XPText", midStats.transform);
        menu.xPSlider = Ui.Slider("XPSlider", midStats.transform);

        GameObject rightStats = Ui.Obj("BottomRightStats", t);
        Ui.Hold(rightStats, menu.ShowBottomRightStats, menu.HideInfo);
        menu.manaText = Ui.Text("ManaText", rightStats.transform);
        menu.actionsText = Ui.Text("ActionsText", rightStats.transform);
        menu.drawsText = Ui.Text("DrawsText", rightStats.transform);

        // Skill buttons pass fixed indices 0 and 1 to the same handler.
        menu.skill1Button = MenuBuilder.SkillButton("Skill1Button", t, () => menu.PlayerPressedSkill(0));
        menu.skill2Button = MenuBuilder.SkillButton("Skill2Button", t, () => menu.PlayerPressedSkill(1));
        Image skillImage;
        Text skillName;
        // The helper returns the panel and passes its image and name text back through out
        // parameters, which are then stored on the menu.
        menu.useSkillPanel = MenuBuilder.UseSkillPanel(t, menu.CancelSelectedSkill, menu.PlaySelectedSkill, out skillImage, out skillName);
        menu.selectedSkillImage = skillImage;
        menu.selectedSkillNameText = skillName;

        // The lambdas read mc's menus when clicked, not when built, so those menus only need to
        // exist by the time the button is pressed.
        Ui.Button("ShowDeckListMenuButton", t, () => mc.deckListMenu.ShowMenu());
        Ui.Button("ShowMainMenuButton", t, () => mc.ShowMainMenu());
        return menu;
    }
}
