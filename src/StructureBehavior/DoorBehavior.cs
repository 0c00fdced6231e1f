/*
 * Makes a door or fence gate occupy its cell in the walls tilemap and keeps its rotation and
 * sprite set in step with its surroundings. CreateBehavior records the tilemap and cell, flags
 * fence gates, sets the first rotation and places a placeholder wall tile. Update re-derives the
 * rotation every frame, Open counts users passing through, and OnDestroy removes the placeholder.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

namespace StructureBehavior
{
    public class DoorBehavior : MonoBehaviour, IStructureBehavior
    {
        public Structure parent;
        private Tilemap wallsTilemap;
        private Vector3Int positionInGrid;

        private List<NPCActivityName> activities;

        private bool isFenceDoor = false;

        private int openCounter = 0;

        public List<NPCActivityName> GetStructureActivities()
        {
            return activities;
        }

        public void CreateActivityList()
        {
            activities = new List<NPCActivityName>();
        }

        public static List<NPCProfessionName> GetRequiredProfessions()
        {
            return null;
        }

        public static DoorBehavior CreateBehavior(Structure parent)
        {
            DoorBehavior behavior = parent.gameObject.AddComponent<DoorBehavior>();
            behavior.parent = parent;

            behavior.wallsTilemap = BuildManager.instance.wallsTilemap;

            if (parent.structureAsset.structureName == StructureName.IronFenceGate || parent.structureAsset.structureName == StructureName.WoodenFenceGate) behavior.isFenceDoor = true;

            behavior.positionInGrid = parent.positionInGrid;
            // Must come after wallsTilemap and positionInGrid are assigned, because
            // RefreshRotation reads both for fence gates.
            behavior.RefreshRotation();

            // The placeholder makes the door's own cell answer HasTile on the walls tilemap, just
            // as a wall cell would.
            WallTile dummyTile = (WallTile)ScriptableObject.CreateInstance(typeof(WallTile));
            dummyTile.sprites = new Sprite[1];
            dummyTile.behavior = WallTileBehavior.Single;
            BuildManager.instance.wallsTilemap.SetTile(behavior.positionInGrid, dummyTile);

            behavior.CreateActivityList();
            return behavior;
        }

        public void RefreshRotation()
        {
            if (isFenceDoor) {
                // A wall to the left or right gives rotation 0. Only when neither side has a wall
                // does a wall above or below give 180, and a gate with no neighbouring wall falls
                // back to 0.
                if (wallsTilemap.HasTile(new Vector3Int(positionInGrid.x - 1, positionInGrid.y, positionInGrid.z)) || wallsTilemap.HasTile(new Vector3Int(positionInGrid.x + 1, positionInGrid.y, positionInGrid.z))) {
                    parent.rotation = 0;
                }
                else if (wallsTilemap.HasTile(new Vector3Int(positionInGrid.x, positionInGrid.y - 1, positionInGrid.z)) || wallsTilemap.HasTile(new Vector3Int(positionInGrid.x, positionInGrid.y + 1, positionInGrid.z))) {
                    parent.rotation = 180;
                }
                else {
                    parent.rotation = 0;
                }
            }
            else {
                parent.rotation = 0;
            }
            parent.RefreshSprite();

        }

        public void Update()
        {
            RefreshRotation();
        }

        /// <summary>
        /// Counts opens against closes. Two Open(true) calls and one Open(false) leave the counter
        /// at 1, so set 1 stays until the second close, and set 0 returns only when the counter is
        /// exactly zero.
        /// </summary>
        public void Open(bool val)
        {
            if (val)
                openCounter++;
            else
                openCounter--;
            if (openCounter == 0)
                parent.SetSetID(0);
            else
                parent.SetSetID(1);
        }

        public void OnDestroy()
        {
            // Unity's null comparison is also true once the tilemap has been destroyed, so the
            // clear only happens while the tilemap still exists.
            if (BuildManager.instance.wallsTilemap != null)
                BuildManager.instance.wallsTilemap.SetTile(positionInGrid, null);
        }
    }
}
