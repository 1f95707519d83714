/*
 * Sets the shared info panel's text and shows it; other menus use it as the hold-to-read popup for
 * areas and cards.
 */
using UnityEngine.UI;

public class InfoMenu : BasicMenu
{
    public Text infoText;

    public void ShowInfo(string text, int layout = 0)
    {
        infoText.text = text;
        ShowMenu();
    }
}
