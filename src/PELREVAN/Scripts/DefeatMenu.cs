/*
 * Shows the end-of-run summary after a defeat: hero race, class, path and level, the area where
 * the hero died, and this run's damage and gold next to the best values kept by the progress menu.
 * GoToMainMenu goes back to the main menu. If more than one area was visited, it first shows a
 * notice about the special-edition cards earned and makes the same move once that notice is
 * dismissed.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefeatMenu : BasicMenu
{
    public Text summaryText;
    public Text statsText;
    public GameObject leaderBoardsButton;
    public override void ShowMenu()
    {
        base.ShowMenu();

        // Builds a line of the form "race class path Lv. N" from the hero menu's current choices.
        summaryText.text = MenuControl.Instance.heroMenu.heroRace.GetName() + " " + MenuControl.Instance.heroMenu.heroClass.GetName() + " " + MenuControl.Instance.heroMenu.heroPath.GetName() + " Lv. " + MenuControl.Instance.heroMenu.currentLevel;

        summaryText.text = summaryText.text + "\n" + MenuControl.Instance.GetLocalizedString("Died a hero in the") + " " + MenuControl.Instance.areaMenu.currentArea.GetName();

        MenuControl.Instance.PlaySound("Defeat");

        string displayString = MenuControl.Instance.GetLocalizedString("Damage Dealt (this run)") + ": " + MenuControl.Instance.heroMenu.damageDealt;
        displayString = displayString + "\n" + MenuControl.Instance.GetLocalizedString("Gold Kept (this run)") + ": " + MenuControl.Instance.heroMenu.gold;
        // The blank line from the double newline sets the best-ever values apart from this run's
        // values.
        displayString = displayString + "\n\n" + MenuControl.Instance.GetLocalizedString("Best Damage Dealt") + ": " + MenuControl.Instance.progressMenu.highestDamageDealt;
        displayString = displayString + "\n" + MenuControl.Instance.GetLocalizedString("Best Gold Kept") + ": " + MenuControl.Instance.progressMenu.highestGoldRemaining;

        statsText.text = displayString;
    }

    public void GoToMainMenu()
    {
        // One card is counted per area after the first: 3 areas visited gives 2 cards in the
        // message, and 1 area skips the message entirely.
        if(MenuControl.Instance.areaMenu.areasVisited > 1)
        {
            // GoMainMenu is passed as the notification's callback, so the menu switch waits until
            // the notice is dealt with.
            MenuControl.Instance.notificationMenu.ShowNotification(string.Format(MenuControl.Instance.GetLocalizedString("BlackBorderCardsEarnedDefeatedNotification", "You have earned {0} special edition card(s) for defeating bosses.\n\nYou can view them in the Progress menu."), MenuControl.Instance.areaMenu.areasVisited -1), () => GoMainMenu());
        }
        else
        {
            GoMainMenu();
        }
    }

    void GoMainMenu()
    {
        HideMenu();
        MenuControl.Instance.ShowMainMenu();
        MenuControl.Instance.PlaySound("ButtonClick");
    
    }
}
