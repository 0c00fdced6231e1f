using UnityEngine;

public class Wall : MonoBehaviour
{
    //info from WallAsset
    public WallAsset wallType;
    public Vector3Int posInGrid;
    public int setID = 0; //setID can be used to visually change object (but shouldn't change anything else)
    // Start is called before the first frame update
    public void Start()
    {
        // The cell is computed once at Start from the spawn position, so later transform moves do
        // not update it.
        posInGrid = WorldManager.instance.worldGrid.WorldToCell(transform.position);        
    }
}
