/*
 * Places a context menu at a world position and rescales it every frame, so its size stays fixed
 * relative to the orthographic camera's view rather than to screen pixels.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIContextMenu : MonoBehaviour {
    public RectTransform contextMenuRectTransform; 
    public GameObject zoneDetailContextMenu;

    public void Initialize(Vector3 worldPosition) {
        contextMenuRectTransform.position = worldPosition;
        // Update the scale based on the screen resolution
        UpdateScale();
    }
    private void Update() {
        UpdateScale();
    }
    /// <summary>
    /// sizeDelta.y cancels out, leaving newScale = 2 * orthographicSize / Screen.height; with a
    /// 1080-pixel screen and a size of 5, scaleFactor is 108 and newScale is about 0.0093.
    /// </summary>
    private void UpdateScale() {
        float screenHeight = Screen.height;
        float cameraSize = Camera.main.orthographicSize;
        float unityScreenHeight = cameraSize * 2f;
        float scaleFactor = screenHeight / unityScreenHeight;
        float contextMenuScaledHeight = contextMenuRectTransform.sizeDelta.y / scaleFactor;
        float newScale = contextMenuScaledHeight / contextMenuRectTransform.sizeDelta.y;
        contextMenuRectTransform.localScale = new Vector3(newScale, newScale, newScale);
    }
}
