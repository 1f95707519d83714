/*
 * Runs the title screen. ShowMenu slides the closed book in and shows the buttons. StartNewGame
 * and ContinueGame hide the buttons, block input and play the book-opening animation; when it
 * ends, they switch to the intro, hero or adventure menu and restore input.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;


public class MainMenu : BasicMenu
{
    public GameObject bookBG;
    public Button continueButton;
    public AudioClip ambientClip;
    public SkeletonGraphic bookSkeletonGraphic;
    public GameObject buttonObjectsPanel;
    public GameObject quitButton;
    public RectTransform bookObject;
    public Sprite chineseTitle;
    public GameObject glowImage;
    public override void ShowMenu()
    {
        base.ShowMenu();

        buttonObjectsPanel.SetActive(true);
        // Continue is offered only while heroMenu reports the hero as alive.
        continueButton.gameObject.SetActive(MenuControl.Instance.heroMenu.isAlive);

        bookBG.SetActive(false);
        bookSkeletonGraphic.transform.parent.GetComponent<Image>().enabled = true;

        bookSkeletonGraphic.transform.localScale = Vector3.one;

        bookSkeletonGraphic.AnimationState.SetAnimation(0, "static-closed", false);
        MenuControl.Instance.PlaySound("BookSlide");

        MenuControl.Instance.SwapAmbience(ambientClip);

        // The book starts off to the upper right, turned 90 degrees. Over one second it slides to
        // (-16, 0) and rotates upright, and the skeleton object is hidden at 0.7 seconds.
        bookObject.anchoredPosition = new Vector2(900f, 1600f);
        bookObject.transform.rotation = Quaternion.Euler(0, 0, 90);

        LeanTween.move(bookObject, new Vector3(-16f, 0, 0), 1f).setEaseOutQuad();
        LeanTween.rotateZ(bookObject.gameObject, 0f, 1f).setEaseOutQuad();

        LeanTween.delayedCall(0.7f, () =>
        {
            bookSkeletonGraphic.gameObject.SetActive(false);
        });

        if (PlayerPrefs.GetInt("ChineseOnly") == 1)
        {
            bookObject.GetComponent<Image>().sprite = chineseTitle;
            glowImage.SetActive(false);
        }
    }

    public override void HideMenu()
    {
        base.HideMenu();

        bookBG.SetActive(true);
    }

    public void StartNewGame()
    {
        buttonObjectsPanel.SetActive(false);
        bookSkeletonGraphic.transform.parent.GetComponent<Image>().enabled = false;
        MenuControl.Instance.BlockInput();

        MenuControl.Instance.PlaySound("OpenBook");

        // Scaling by 1/0.8 = 1.25 starts after 1.1 seconds and lasts 0.7, so it ends at 1.8
        // seconds, the same moment the delayed call below swaps menus.
        LeanTween.scale(bookSkeletonGraphic.gameObject, Vector3.one / 0.8f, 0.7f).setDelay(1.1f).setEaseOutSine();
        bookSkeletonGraphic.gameObject.SetActive(true);

        bookSkeletonGraphic.AnimationState.SetAnimation(0, "animation-open", false);

        LeanTween.delayedCall(1.8f, () =>
        {
            HideMenu();

            // The intro plays only when it has not been shown and the battle tutorial is not
            // finished; otherwise the hero menu opens directly.
            if (MenuControl.Instance.introMenu.hasBeenShown || MenuControl.Instance.battleMenu.battleTutorialFinished)
            {
                MenuControl.Instance.heroMenu.ShowMenu();
            }
            else
                MenuControl.Instance.introMenu.ShowMenu();

            // Input is restored only inside this callback, so clicks stay blocked for the whole
            // 1.8-second transition.
            MenuControl.Instance.AllowInput();
        });
    }

    public void ContinueGame()
    {
        buttonObjectsPanel.SetActive(false);
        bookSkeletonGraphic.transform.parent.GetComponent<Image>().enabled = false;
        MenuControl.Instance.BlockInput();

        MenuControl.Instance.PlaySound("OpenBook");

        LeanTween.scale(bookSkeletonGraphic.gameObject, Vector3.one / 0.8f, 0.7f).setDelay(1.1f).setEaseOutSine();
        bookSkeletonGraphic.gameObject.SetActive(true);

        bookSkeletonGraphic.AnimationState.SetAnimation(0, "animation-open", false);

        LeanTween.delayedCall(1.8f, () =>
        {
            HideMenu();
            MenuControl.Instance.adventureMenu.ShowMenu();
            MenuControl.Instance.AllowInput();
        });
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
