using UnityEngine;

public class BuildingFactory : MonoBehaviour
{
    private int buildingIdCounter = 0;

    public bool Build(BuildingTiles buildingTiles)
    {
        GameObject buildingObject = Instantiate(BuildManager.instance.buildingPrefab);
        Building building = buildingObject.GetComponent<Building>();
        building.buildingTiles = buildingTiles;
        building.id = buildingIdCounter;
        // This uses integer division, so 12 border and 4 inner tiles give 3, and 10 and 4 give 2.
        // A building of border tiles alone has no inner tiles and a ratio of 0.
        building.sizeRatio = buildingTiles.innerTiles.Count == 0 ? 0 : buildingTiles.borderTiles.Count / buildingTiles.innerTiles.Count;
        building.complete = true;

        // Every outline and inner tile points at the same object, so each coordinate must lie
        // inside mapData.
        foreach (var tile in building.buildingTiles.borderTiles)
        {
            WorldManager.instance.mapData[tile.x, tile.y].buildingObject = buildingObject;
        }

        foreach (var tile in building.buildingTiles.innerTiles)
        {
            WorldManager.instance.mapData[tile.x, tile.y].buildingObject = buildingObject;
        }

        buildingObject.transform.SetParent(BuildManager.instance.buildingsTransform);
        // Add throws if the id is already a key.
        BuildManager.instance.buildingsList.Add(building.id, buildingObject);

        // The counter advances only after a successful Add, so ids run 0, 1, 2 within this
        // factory.
        buildingIdCounter++;

        return true;
    }
}
