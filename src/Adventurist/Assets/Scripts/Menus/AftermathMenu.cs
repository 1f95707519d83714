/*
 * Shows the end-of-run summary for a completed adventure and offers a way back to the main menu.
 * Each time it opens, it reads the hero's race, class, path, level and run statistics straight
 * from HeroMenu.
 */
using UnityEngine.UI;

public class AftermathMenu : BasicMenu
{
    public Text summaryText;
    public Text statsText;

    public override void ShowMenu()
    {
        base.ShowMenu();

        HeroMenu heroMenu = MenuControl.Instance.heroMenu;
        summaryText.text = heroMenu.heroRace.GetName() + " " + heroMenu.heroClass.GetName() + " " + heroMenu.heroPath.GetName() + " Lv. " + heroMenu.currentLevel;
        summaryText.text += "\n" + MenuControl.Instance.GetLocalizedString("AdventureCompleted", "Completed the adventure!");

        // These two labels pass no fallback, so a missing translation shows the key text itself.
        string displayString = MenuControl.Instance.GetLocalizedString("Damage Dealt (this run)") + ": " + heroMenu.damageDealt;
        displayString += "\n" + MenuControl.Instance.GetLocalizedString("Gold Kept (this run)") + ": " + heroMenu.gold;
        displayString += "\n" + MenuControl.Instance.GetLocalizedString("Turns Used", "Turns Used") + ": " + heroMenu.turnsUsed;
        statsText.text = displayString;
    }

    public void GoToMainMenu()
    {
        HideMenu();
        MenuControl.Instance.ShowMainMenu();
        MenuControl.Instance.PlaySound("ButtonClick");
    }
}
