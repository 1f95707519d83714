/*
 * Lets the player pick the next area of a run. ShowAreaSelection swaps the adventure map for this
 * menu and binds one button per area, hiding buttons past the end of the area list and those for
 * visited areas. SelectArea records the pick, has AdventureMenu generate that area's items, then
 * returns to the map.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AreaMenu : BasicMenu
{
    public List<Area> areas = new List<Area>();
    public List<Area> visitedAreas = new List<Area>();
    public List<Button> areaButtons = new List<Button>();
    public int areasVisited;
    public Area currentArea;
    public bool currentAreaComplete;

    public void ShowAreaSelection()
    {
        MenuControl.Instance.adventureMenu.HideMenu();
        ShowMenu();

        for (int i = 0; i < areaButtons.Count; i++)
        {
            Button button = areaButtons[i];
            // Button i stands for areas[i], so the two lists must stay in the same order; a
            // visited area keeps its slot, but its button is hidden.
            button.gameObject.SetActive(i < areas.Count && !visitedAreas.Contains(areas[i]));
            if (button.gameObject.activeSelf)
            {
                button.GetComponentInChildren<Text>().text = areas[i].GetName();
                // Copying into a local gives each pair of handlers its own area rather than the
                // shared loop variable.
                Area area = areas[i];
                button.GetComponent<ActionButton>().actionOnDown = () =>
                {
                    MenuControl.Instance.infoMenu.ShowInfo("<b>" + area.GetName() + "</b>\n" + area.GetDescription());
                };
                button.GetComponent<ActionButton>().actionOnUp = () =>
                {
                    MenuControl.Instance.infoMenu.HideMenu();
                };
            }
        }
    }

    public void SelectArea(int index)
    {
        currentArea = areas[index];
        visitedAreas.Add(currentArea);
        // areasVisited also feeds HeroMenu.SetSeed, so each area in a run draws from a different
        // random state.
        areasVisited++;
        currentAreaComplete = false;

        MenuControl.Instance.adventureMenu.GenerateItemsForArea();

        HideMenu();
        MenuControl.Instance.adventureMenu.ShowMenu();
        MenuControl.Instance.PlaySound("ButtonClick");
    }
}
