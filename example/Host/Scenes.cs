using UnityEngine;

/// <summary>
/// The two scenes as their scene files would hold them: root objects, each an instance of a prefab
/// from Resources.
/// </summary>
public static class Scenes
{
    public static void MainMenu()
    {
        Instantiate("Prefabs/EventSystem");
        Instantiate("Prefabs/UI/Main Menu");
    }

    public static void MainGame()
    {
        Instantiate("Prefabs/Loader");
        Instantiate("Prefabs/Main Camera");
        Instantiate("Prefabs/EventSystem");
        Instantiate("Prefabs/UI/UI Canvas");
    }

    private static GameObject Instantiate(string prefab)
    {
        GameObject go = Object.Instantiate(Resources.Load<GameObject>(prefab));
        go.name = prefab.Substring(prefab.LastIndexOf('/') + 1);
        return go;
    }
}
