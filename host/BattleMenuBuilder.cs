/*
 * Builds the battle screen's UI under root and wires each BattleMenu field: enemy stats and panels
 * at the top, player stats and effects below, a fixed-size hand area, the end-turn, settings and
 * skill buttons, two indicators that start hidden, and the Player, enemy Player and AIControl
 * objects. Positions are set in the menu's own coordinates, with the enemy above zero and the
 * player's effects and hand below. The skill buttons and use-skill panel are wired the same way as
 * on the adventure screen.
 */
using UnityEngine;
using UnityEngine.UI;

public static class BattleMenuBuilder
{
    /// <summary>
    /// The hand area is 1200 wide and 300 tall, with its centre placed 400 below the menu's origin.
    /// </summary>
    public const float HandWidth = 1200f;
    public const float HandY = -400f;

    public static BattleMenu Build(MenuControl mc, Transform root, Camera camera)
    {
        BattleMenu menu = Ui.Menu<BattleMenu>(root);
        Transform t = menu.transform;
        menu.gameCamera = camera;

        GameObject enemyStats = Ui.Obj("EnemyStats", t);
        Transform e = enemyStats.transform;
        Ui.Hold(enemyStats, menu.ShowEnemyStats, menu.HideInfo);
        // Vertical layout from top to bottom: enemy hand at 450, enemy stats at 300, enemy effects
        // at 200, player effects at -200 and hand area at HandY.
        Ui.SetPosition(enemyStats.transform, 0, 300);
        menu.enemyImage = Ui.Image("EnemyImage", e);
        menu.enemyNameText = Ui.Text("EnemyNameText", e);
        menu.enemyLevelText = Ui.Text("EnemyLevelText", e);
        menu.enemyHPText = Ui.Text("EnemyHPText", e);
        menu.enemyHPSlider = Ui.Slider("EnemyHPSlider", e);
        menu.enemyManaText = Ui.Text("EnemyManaText", e);
        menu.enemyManaSlider = Ui.Slider("EnemyManaSlider", e);
        menu.enemyActionsText = Ui.Text("EnemyActionsText", e);
        menu.enemyLibraryCardsText = Ui.Text("EnemyLibraryCardsText", e);
        menu.enemyEffectsPanel = Ui.Panel("EnemyEffectsPanel", t);
        Ui.SetPosition(menu.enemyEffectsPanel, 0, 200);
        menu.enemyHandPanel = Ui.Panel("EnemyHandPanel", t);
        Ui.SetPosition(menu.enemyHandPanel, 0, 450);

        menu.areaImage = Ui.Image("AreaImage", t);
        menu.cardHistoryPanel = Ui.Panel("CardHistoryPanel", t);

        GameObject playerStats = Ui.Obj("PlayerStats", t);
        Transform p = playerStats.transform;
        Ui.Hold(playerStats, menu.ShowPlayerStats, menu.HideInfo);
        menu.playerHPText = Ui.Text("PlayerHPText", p);
        menu.playerHPSlider = Ui.Slider("PlayerHPSlider", p);
        menu.playerManaText = Ui.Text("PlayerManaText", p);
        menu.playerManaSlider = Ui.Slider("PlayerManaSlider", p);
        menu.playerActionsText = Ui.Text("PlayerActionsText", p);
        menu.playerCardsDrawnText = Ui.Text("PlayerCardsDrawnText", p);
        menu.cardsInLibraryText = Ui.Text("CardsInLibraryText", p);
        menu.playerEffectsPanel = Ui.Panel("PlayerEffectsPanel", t);
        // A CanvasGroup at full alpha lets the whole player effects panel be faded or blocked as
        // one group.
        menu.playerEffectsPanel.gameObject.AddComponent<CanvasGroup>().alpha = 1f;
        Ui.SetPosition(menu.playerEffectsPanel, 0, -200);

        RectTransform handArea = Ui.Panel("HandArea", t, HandWidth, 300);
        Ui.SetPosition(handArea, 0, HandY);
        // The hand panel is a child of the hand area, so it moves with it. Commands.Drag measures
        // its drop height from this panel's position.
        menu.handPanel = Ui.Panel("HandPanel", handArea);

        menu.endTurnButton = Ui.Button("EndTurnButton", t, menu.PlayerPressedEndTurn);
        // Reads mc.settingsMenu when clicked, so the settings menu only has to exist by the time
        // the button is pressed.
        Ui.Button("ShowSettingsMenuButton", t, () => mc.settingsMenu.ShowMenu());
        menu.skill1Button = MenuBuilder.SkillButton("Skill1Button", t, () => menu.PlayerPressedSkill(0));
        menu.skill2Button = MenuBuilder.SkillButton("Skill2Button", t, () => menu.PlayerPressedSkill(1));
        Image skillImage;
        Text skillName;
        menu.useSkillPanel = MenuBuilder.UseSkillPanel(t, menu.CancelSelectedSkill, menu.PlaySelectedSkill, out skillImage, out skillName);
        menu.selectedSkillImage = skillImage;
        menu.selectedSkillNameText = skillName;

        // Both indicators start at alpha 0, so they are invisible until the battle menu raises
        // their alpha.
        menu.yourTurnIndicator = Ui.Add<CanvasGroup>("YourTurnIndicator", t);
        menu.yourTurnIndicator.alpha = 0f;
        Ui.Text("YourTurnText", menu.yourTurnIndicator.transform, "Your turn");

        menu.notEnoughResourcesIndicator = Ui.Add<CanvasGroup>("NotEnoughResourcesIndicator", t);
        menu.notEnoughResourcesIndicator.alpha = 0f;
        Transform n = menu.notEnoughResourcesIndicator.transform;
        Ui.Text("NotEnoughResourcesText", n);
        Ui.Image("ActionsIcon", n);
        Ui.Image("ManaIcon", n);

        // The two players and the AI controller are created as components under the menu, and the
        // menu holds references to all three.
        menu.player = Ui.Add<Player>("Player", t);
        menu.enemyPlayer = Ui.Add<Player>("EnemyPlayer", t);
        menu.aIControl = Ui.Add<AIControl>("AIControl", t);
        return menu;
    }
}
