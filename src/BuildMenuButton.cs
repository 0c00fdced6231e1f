/*
 * Binds a UI button to one build asset: Setup copies the asset's sprite, tint and name onto the
 * button, and a click hands the asset's build state and the asset itself to the player manager.
 */
using UnityEngine;
using UnityEngine.UI;


public class BuildMenuButton : MonoBehaviour
{

    public GameObject text;
    public IBuildMenuAsset menuAsset;

    public void Setup(IBuildMenuAsset menuAsset, int ID)
    {
        var image = GetComponentInChildren<Image>();
        image.sprite = menuAsset.GetMenuGraphics();
        image.color = menuAsset.GetTileSpriteColor();

        text.GetComponent<Text>().text = menuAsset.GetName();

        this.menuAsset = menuAsset;

        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        PlayerManager.instance.stateMachine.UpdateState(menuAsset.GetBuildState());
        PlayerManager.instance.buildSelection = menuAsset;
    }

}
