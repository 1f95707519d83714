/*
 * Registers the two scenes by name and supplies the methods that build their object trees in code.
 * The main scene builds menus, then prefabs, then content into a MenuControl object that stays
 * inactive until all three are done. An environment switch can swap in the test setup before
 * activation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public const string Loading = "Loading";
    public const string MainGame = "Main Game Scene";

    public static void Register()
    {
        SceneManager.RegisterScene(Loading, BuildLoading);
        SceneManager.RegisterScene(MainGame, BuildMainGame);
    }

    public static void BuildLoading()
    {
        GameObject canvas = new GameObject("Canvas");
        // The canvas is inactive while its components are added, so the loading menu only starts
        // once loadingProgbar is assigned.
        canvas.SetActive(false);
        canvas.AddComponent<RectTransform>();
        LoadingMenu loadingMenu = canvas.AddComponent<LoadingMenu>();
        loadingMenu.loadingProgbar = Ui.Slider("LoadingProgbar", canvas.transform);
        canvas.SetActive(true);
    }

    public static void BuildMainGame()
    {
        GameObject cameraObject = new GameObject("GameCamera");
        Camera camera = cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<CameraShake>();

        GameObject menuControlObject = new GameObject("MenuControl");
        menuControlObject.SetActive(false);
        menuControlObject.AddComponent<RectTransform>();
        MenuControl menuControl = menuControlObject.AddComponent<MenuControl>();

        GameObject prefabs = new GameObject("Prefabs");
        // Prefabs and Content are never activated here; they only hold templates and data for the
        // menus.
        prefabs.SetActive(false);
        GameObject content = new GameObject("Content");
        content.SetActive(false);

        MenuBuilder.Build(menuControl, camera);
        PrefabBuilder.Build(prefabs.transform, menuControl);
        ContentBuilder.Build(content.transform, menuControl);
        // Only the exact value 1 enables test mode; any other value, or an unset variable, leaves
        // the normal setup.
        if (System.Environment.GetEnvironmentVariable("ADVENTURIST_TEST_MODE") == "1")
        {
            UseTestMode(menuControl);
        }

        menuControlObject.SetActive(true);
    }

    // Test mode (ADVENTURIST_TEST_MODE=1): the battle runs fast and the player's turns end at once;
    // the test-all encounter replaces the level 1 encounters, so the first area's map opens with it.
    static void UseTestMode(MenuControl mc)
    {
        mc.battleMenu.testMode = true;
        foreach (Area area in mc.areaMenu.areas)
        {
            area.enemies.RemoveAll(e => e.level == 1);
            area.enemies.Insert(0, ContentBuilder.TestAllEncounter);
        }
    }
}
