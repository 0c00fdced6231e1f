/*
 * Stores the map type chosen in the menu in the shared GameConfig, swaps the menu for a splash
 * screen, waits three seconds, then loads Main_Game asynchronously, yielding every frame until
 * loading finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SwapSceneLoader : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject loadingSplashScreen;
    public Text loadingText;

    public GameConfig config;

    public void StartLoading(int mapType)
    {
        config.mapType = (MapTypeName)mapType;
        
        mainMenu.SetActive(false);
        loadingSplashScreen.SetActive(true);

        StartCoroutine(LoadNewScene());
    }


    IEnumerator LoadNewScene()
    {
        yield return new WaitForSeconds(3);

        AsyncOperation async = SceneManager.LoadSceneAsync("Main_Game");

        while (!async.isDone)
        {
            yield return null;
        }
    }

}
