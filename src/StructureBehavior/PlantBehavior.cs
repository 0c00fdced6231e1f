/*
 * Runs a crop plot through its cycle. An empty plot accepts a crop, the crop climbs from level 0
 * to 3 as minute ticks add up past 720, and a level 3 crop can be harvested back to empty.
 * CreateBehavior adds a child sprite renderer and subscribes to the game's minute tick.
 * SetPlantTypeAndGrowthLevel picks a sprite crop or a tiled crop, OnMinuteTick advances growth,
 * and RefreshCrop draws the current level. OnDestroy undoes the subscription and the tile.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior
{
    public class PlantBehavior : MonoBehaviour, IStructureBehavior
    {
        private Structure parent;

        private List<NPCActivityName> activities;

        private SpriteRenderer cropSpriteRenderer;

        private bool tiled;
        private int minutesGrowing = 0;
        /// <summary>
        /// A value of -1 means no crop is planted. Values 0 to 3 are growth levels, and only 3 can
        /// be harvested.
        /// </summary>
        private int growthLvl = -1;

        private CropAsset cropType;
        private CropTile cropTile;

        private Vector3Int pos;

        public List<NPCActivityName> GetStructureActivities()
        {
            return activities;
        }

        public void CreateActivityList()
        {
            activities = new List<NPCActivityName>();
            activities.Add(NPCActivityName.HarvestCrop);
            activities.Add(NPCActivityName.PlantCrop);
        }

        public static List<NPCProfessionName> GetRequiredProfessions()
        {
            List<NPCProfessionName> professions = new List<NPCProfessionName>();

            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.PlantCrop));
            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.HarvestCrop));

            return professions;
        }

        public static PlantBehavior CreateBehavior(Structure parent)
        {
            PlantBehavior behavior = parent.gameObject.AddComponent<PlantBehavior>();
            behavior.parent = parent;
            // The cell is computed once, from the structure's world position, and every crops
            // tilemap write and the terraform in OnDestroy use it.
            behavior.pos = WorldManager.instance.worldGrid.WorldToCell(parent.transform.position);

            var cropGO = new GameObject("Crop");
            behavior.cropSpriteRenderer = cropGO.AddComponent<SpriteRenderer>();
            behavior.cropSpriteRenderer.sortingLayerName = "Content";
            behavior.cropSpriteRenderer.sortingOrder = 3;

            GameManager.instance.onMinuteTick.AddListener(behavior.OnMinuteTick);

            cropGO.transform.parent = parent.transform;
            cropGO.transform.position = parent.transform.position;

            behavior.CreateActivityList();
            return behavior;
        }

        /// <summary>
        /// The sprite library is searched first, so a name found in both libraries is treated as a
        /// sprite crop. On a match, the level is set and the growth timer restarts. If neither
        /// library has the name, an error is logged and the level is left unchanged.
        /// </summary>
        public void SetPlantTypeAndGrowthLevel(CropName cropName, int growthLvl = 0)
        {
            BuildManager.instance.cropsLibrary.TryGetValue(cropName, out cropType);
            if (cropType != null)
            {
                tiled = false;
                this.growthLvl = growthLvl;
                minutesGrowing = 0;
                RefreshCrop();
                return;
            }

            BuildManager.instance.cropsTiledLibrary.TryGetValue(cropName, out cropTile);
            if (cropTile != null)
            {
                tiled = true;
                this.growthLvl = growthLvl;
                minutesGrowing = 0;
                RefreshCrop();
                return;
            }

            Debug.LogError("Could not find asset for " + cropName);
        }

        public void RefreshCrop()
        {
            // An empty plot draws nothing here, because Harvest clears the visuals itself.
            if (growthLvl == -1) return;

            if (tiled)
            {
                if (growthLvl == 3)
                {
                    cropSpriteRenderer.sprite = null;
                    BuildManager.instance.cropsTilemap.SetTile(pos, cropTile);
                }
                else
                {
                    BuildManager.instance.cropsTilemap.SetTile(pos, null);
                    // Levels 0, 1 and 2 use sprites 47, 48 and 49 of the tile's array. At level 3
                    // the sprite is cleared and the tile itself is placed instead.
                    cropSpriteRenderer.sprite = cropTile.sprites[47 + growthLvl];
                }
            }
            else
            {
                // Sprite crops index their array directly by level, from 0 to 3.
                cropSpriteRenderer.sprite = cropType.sprites[growthLvl];
            }
        }

        public void OnMinuteTick(int minutes, int minutesPassed)
        {
            int TIME_TO_GROW = 720;
            if (growthLvl >= 0 && growthLvl < 3)
            {
                minutesGrowing += minutesPassed;
                // Needs strictly more than 720. With 700 stored, a 30-minute tick gives 730, which
                // raises the level and keeps the 10-minute remainder. At most one level is gained
                // per tick, even if the total passes 1440.
                if (minutesGrowing > TIME_TO_GROW)
                {
                    growthLvl++;
                    RefreshCrop();
                    minutesGrowing %= TIME_TO_GROW;
                }
            }
        }

        public bool CanBeHarvested()
        {
            return growthLvl == 3;
        }

        public bool CanBePlanted()
        {
            return growthLvl == -1;
        }

        public void Harvest()
        {
            if (!CanBeHarvested()) return;
            growthLvl = -1;
            // A tiled crop at level 3 already has no sprite, so only the tile needs removing.
            if (tiled)
            {
                cropTile = null;
                BuildManager.instance.cropsTilemap.SetTile(pos, null);
                return;
            }
            cropType = null;
            cropSpriteRenderer.sprite = null;
        }

        public void Update()
        {
        }

        /// <summary>
        /// Clears the crop tile, turns the plot's cell back to sand and stops the growth ticks.
        /// </summary>
        public void OnDestroy()
        {
            // The event holds a reference to this method, so without this removal it would keep
            // calling OnMinuteTick after the component is destroyed.
            GameManager.instance.onMinuteTick.RemoveListener(OnMinuteTick);
            BuildManager.instance.cropsTilemap.SetTile(pos, null);
            WorldGenerator.Terraform(TerrainTypeName.Sand, pos);
        }
    }
}
