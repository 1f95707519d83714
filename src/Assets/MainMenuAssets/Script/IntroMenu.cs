/*
 * Steps through an intro slideshow. Each RenderNextScene call advances one scene and shows only
 * that scene object with its localized narration. After the last scene it hands over to the hero
 * menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class IntroMenu : BasicMenu
{
    public List<GameObject> scenes = new List<GameObject>();
    public int currentIndex;
    public List<string> narrative = new List<string>();
    public Text narrativeText;
    public bool hasBeenShown;
    public override void ShowMenu()
    {
        base.ShowMenu();

        // Starts at -1 so the first RenderNextScene lands on scene 0 and key
        // "Intro1KeywordDescription".
        currentIndex = -1;

        RenderNextScene();
    }
    public void RenderNextScene()
    {
        MenuControl.Instance.PlaySound("TurnPage");
        currentIndex++;

        if (currentIndex == scenes.Count)
        {
            HideMenu();
            hasBeenShown = true;
            MenuControl.Instance.heroMenu.ShowMenu();
            return;
        }

        for (int i = 0; i < scenes.Count; i ++)
        {
            scenes[i].SetActive(i == currentIndex);
        }

        narrativeText.text = MenuControl.Instance.GetLocalizedString("Intro" + (currentIndex + 1) + "KeywordDescription");
    }

}
