/*
 * Boot-scene loader that records the language choice, activates Google Play Games sign-in, then
 * loads the main scene asynchronously while driving a progress bar.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LoadingMenu : MonoBehaviour
{
    public Slider loadingProgbar;

    private AsyncOperation sceneAO;

    public bool chineseOnly;

    private const float LOAD_READY_PERCENTAGE = 0.9f;

    private void Start()
    {
        if (chineseOnly)
        {
            // MainMenu.ShowMenu reads this flag back to swap in the Chinese title art.
            PlayerPrefs.SetInt("ChineseOnly", 1);
            I2.Loc.LocalizationManager.CurrentLanguage = SupportedLanguages.Chinese.ToString();
        } else
            PlayerPrefs.SetInt("ChineseOnly", 0);


        loadingProgbar.value = 0;

        GooglePlayGames.PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((bool success) =>
        {

        });

        ChangeScene("Main Game Scene");
    }

    public void ChangeScene(string sceneName)
    {
        StartCoroutine(LoadingSceneRealProgress(sceneName));
    }

    private IEnumerator LoadingSceneRealProgress(string sceneName)
    {
        yield return new WaitForSeconds(1f);

        sceneAO = SceneManager.LoadSceneAsync(sceneName);
        // With activation held back, Unity stops progress at 0.9, so that value is treated as
        // fully loaded. Enabling activation then lets isDone turn true, which ends the loop.
        sceneAO.allowSceneActivation = false;

        while (!sceneAO.isDone)
        {
            loadingProgbar.value = sceneAO.progress;
            if (sceneAO.progress >= LOAD_READY_PERCENTAGE)
            {
                loadingProgbar.value = 1f;
                sceneAO.allowSceneActivation = true;
            }
            yield return null;
        }

        yield break;
    }
}
