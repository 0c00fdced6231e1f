/*
 * Bootstraps the game by instantiating each manager prefab whose singleton is still null, so a
 * scene can hold a loader without creating duplicates.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class Loader : MonoBehaviour
{
	/// <summary>
	/// Prefabs for each manager, set in the Inspector.
	/// </summary>
	public GameObject gameManager;
    public GameObject soundManager;
    public GameObject playerManager;
    public GameObject buildManager;
    public GameObject worldManager;
    public GameObject economyManager;
    public GameObject localizationManager;
    public GameObject eventManager;
    public GameObject npcManager;

	// Use this for initialization
	void Start ()
    {
    }

	void Awake ()
    {
        // Instantiate runs an active prefab's Awake at once, so each singleton is set before the
        // next check and managers created later can use those made earlier in their Awake;
        // EventManager comes first.
        if(EventManager.instance == null)
            Instantiate (eventManager);

        if(GameManager.instance == null)
			Instantiate (gameManager);

        if(SoundManager.instance == null)
            Instantiate(soundManager);

        if (PlayerManager.instance == null)
            Instantiate(playerManager);

        if (BuildManager.instance == null)
            Instantiate(buildManager);

        if (WorldManager.instance == null)
            Instantiate(worldManager);

        if (EconomyManager.instance == null)
            Instantiate(economyManager);

        if (LocalizationManager.instance == null)
            Instantiate(localizationManager);

        if (NPCManager.instance == null)
            Instantiate(npcManager);
    }

    // Update is called once per frame
    void Update ()
    {
	}
}
