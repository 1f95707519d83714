/*
 * Lets the player pick one hero path from a grid of image buttons and then save that choice.
 * ShowMenu builds one button per entry in the hero menu's path list, in list order. Each button's
 * first child marks the current selection, and pressing down on a button shows the path's info
 * popup, which Update closes on mouse release. SelectPath relies on button i matching path i when
 * it updates the markers, and ConfirmPath saves the data and closes the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangePathMenu : BasicMenu
{
    public Transform pathGrid;

    private void Update()
    {
        //  if menu is showing
        if (gameObject.activeInHierarchy)
        {
            if (Input.GetMouseButtonUp(0) && MenuControl.Instance.infoMenu.gameObject.activeInHierarchy)
            {
                MenuControl.Instance.infoMenu.HideMenu();
                MenuControl.Instance.PlaySound("DropCard");
            }
        }
    }
    public override void ShowMenu()
    {
        base.ShowMenu();
        
        foreach (Transform child in pathGrid)
        {
            Destroy(child.gameObject);
        }

        foreach(HeroPath path in MenuControl.Instance.heroMenu.heroPaths)
        {
            // Buttons are created in the same order as heroPaths, which is what lets SelectPath
            // map child index to path.
            GameObject buttonObject = Instantiate(MenuControl.Instance.heroMenu.buttonPrefab, pathGrid);

            Image image = buttonObject.GetComponent<Image>();
            image.sprite = path.sprite;

            buttonObject.GetComponent<Button>().onClick.AddListener(() => SelectPath(path));

            // The first child is the selection marker; only the button for the current heroPath
            // shows it.
            buttonObject.transform.GetChild(0).gameObject.SetActive(path == MenuControl.Instance.heroMenu.heroPath);

            //  add action button
            buttonObject.AddComponent<ActionButton>();
            // The info popup opens on press rather than click, and Update hides it again on the
            // next mouse release.
            buttonObject.GetComponent<ActionButton>().actionOnDown = delegate
            {
                string info = "<b>" + path.GetName() + "</b>\n";
                info +=  path.GetDescription();

                MenuControl.Instance.infoMenu.ShowInfo(info);
                MenuControl.Instance.PlaySound("LiftCard");
            };

            buttonObject.GetComponentInChildren<Text>().text = ""; 
        }
    }

    public void SelectPath(HeroPath heroPath)
    {
        MenuControl.Instance.heroMenu.heroPath = heroPath;

        for (int child = 0; child < pathGrid.childCount; child++)
        {
            // Child index i is compared with heroPaths[i], so the order built in ShowMenu must be
            // kept.
            pathGrid.GetChild(child).GetChild(0).gameObject.SetActive(MenuControl.Instance.heroMenu.heroPaths[child] == MenuControl.Instance.heroMenu.heroPath);
        }
    }

    public void ConfirmPath()
    {
        // The path was already set by SelectPath; this step only saves it to storage.
        MenuControl.Instance.dataControl.SaveData();
        CloseMenu();
        MenuControl.Instance.PlaySound("ButtonClick");
    }
}
