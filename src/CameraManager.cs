/*
 * Pans and zooms the main camera over a map sized by WorldManager. Scrolling switches a
 * pixel-per-unit scale between 1 and 2, unless the pointer is over UI or LeftControl is held, and
 * the orthographic size eases toward the matching target. Axis input moves the camera at a
 * constant speed, clamped to the map edges with a margin that lets the view go past them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;
using UnityEngine.EventSystems;

public class CameraManager : MonoBehaviour
{
    public float speed = 50f;

    private float halfCamHeight;
    private float halfCamWidth;

    Vector3 mapOrigin = new Vector3(0f, 0f, 0f);
    private float mapWidth;
    private float mapHeight;

    private float deadZone = 25f;

    private Camera myCam;

    /// <summary>
    /// Held between 1 and 2; 2 doubles the orthographic size and so shows twice as much world.
    /// </summary>
    private int PPUScale = 1;
    private float targetOrtoGraphicSize;
    private float smoothVelocity = 0.0f;
    private float smoothTime = 0.2f;

    public bool allowMovement = true;

    void Start()
    {
        // The division is an integer one, so 101 columns centres the camera at x = 50.
        this.transform.position = new Vector3(WorldManager.instance.columns / 2, WorldManager.instance.rows / 2, -100);

        mapHeight = WorldManager.instance.rows;
        mapWidth = WorldManager.instance.columns;

        myCam = Camera.main;

        // Half the screen height in world units at 32 pixels per unit, scaled: a 1080-pixel screen
        // gives 16.875 at scale 1 and 33.75 at scale 2.
        myCam.orthographicSize = Screen.height / (1f / PPUScale * 32f) * 0.5f;
        targetOrtoGraphicSize = myCam.orthographicSize;

    }

    void Update()
    {
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            if (!Input.GetKey(KeyCode.LeftControl))
            {
                // The int cast truncates, so scrolling forward lowers the scale and zooms in, and
                // a scaled scroll below 1 changes nothing.
                float scroll = Input.GetAxisRaw("Mouse ScrollWheel") * 10;

                PPUScale -= (int)scroll;
                PPUScale = (int)Mathf.Clamp(PPUScale, 1f, 2f);

                targetOrtoGraphicSize = Screen.height / (1f / PPUScale * 32f) * 0.5f;
            }
        }

        if (myCam.orthographicSize != targetOrtoGraphicSize)
            myCam.orthographicSize = Mathf.SmoothDamp(myCam.orthographicSize, targetOrtoGraphicSize, ref smoothVelocity, smoothTime);


        if (allowMovement)
        {
            var horizontal = Input.GetAxisRaw("Horizontal");
            var vertical = Input.GetAxisRaw("Vertical");

            // Recomputed every frame because the zoom changes the visible extent.
            halfCamHeight = myCam.orthographicSize;
            halfCamWidth = myCam.aspect * halfCamHeight;

            var pos = transform.position;

            // Normalizing keeps diagonal movement as fast as straight movement.
            pos.x += new Vector3(horizontal, vertical, 0).normalized.x * Time.deltaTime * speed;
            pos.y += new Vector3(horizontal, vertical, 0).normalized.y * Time.deltaTime * speed;

            // With a 100-wide map, halfCamWidth 30 and deadZone 25, x stays between 6 and 94, so
            // the view can go up to 24 units past each edge.
            float clampX = Mathf.Clamp(pos.x, (mapOrigin.x) + halfCamWidth + 1f - deadZone, mapOrigin.x + (mapWidth) - halfCamWidth - 1f + deadZone);
            float clampY = Mathf.Clamp(pos.y, (mapOrigin.y) + halfCamHeight + 1f - deadZone, mapOrigin.y + (mapHeight) - halfCamHeight - 1f + deadZone);

            this.transform.position = new Vector3(clampX, clampY, transform.position.z);
        }
    }
}
