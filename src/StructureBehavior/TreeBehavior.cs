/*
 * Grows a tree sprite on a structure in levels driven by GameManager's minute tick. CreateBehavior
 * adds a child sprite object; SetTreeTypeAndGrowthLvl then picks the TreeAsset and level, hooks
 * the tick and draws the sprite. Until then growthLvl stays -1, an empty spot that can be planted.
 * The activity checks compare growthLvl with the asset's cut and full-grown levels, and CutWoodRod
 * drops a full-grown tree back to level 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior {
    public class TreeBehavior : MonoBehaviour, IStructureBehavior {
        private Structure parent;
        private SpriteRenderer treeSpriteRenderer;
        private TreeName treeName = 0;
        private TreeAsset treeType;
        /// <summary>
        /// -1 means no tree; otherwise it indexes treeType.sprites.
        /// </summary>
        private int growthLvl = -1;
        /// <summary>
        /// Minutes gathered toward the next level; carries over as a remainder when a level is
        /// gained.
        /// </summary>
        private int minutesGrowing = 0;
        private List<NPCActivityName> activities;

        #region Utilities
        public List<NPCActivityName> GetStructureActivities() {
            return activities;
        }

        public void CreateActivityList() {
            activities = new List<NPCActivityName>();
            activities.Add(NPCActivityName.CutTree);
            activities.Add(NPCActivityName.PlantTree);
            activities.Add(NPCActivityName.CutWoodRods);
        }

        public static List<NPCProfessionName> GetRequiredProfessions() {
            List<NPCProfessionName> requiredProfessions = new List<NPCProfessionName>();
            requiredProfessions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.CutTree));
            requiredProfessions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.PlantTree));
            requiredProfessions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.CutWoodRods));

            return requiredProfessions;
        }
        #endregion

        #region Constructors
        public static TreeBehavior CreateBehavior(Structure parent) {
            TreeBehavior behavior = parent.gameObject.AddComponent<TreeBehavior>();
            behavior.parent = parent;

            // The tree sprite lives on its own child object, drawn on the Content layer at order 3
            // and placed on the parent's position.
            GameObject treeGO = new GameObject("Tree");
            behavior.treeSpriteRenderer = treeGO.AddComponent<SpriteRenderer>();
            behavior.treeSpriteRenderer.sortingLayerName = "Content";
            behavior.treeSpriteRenderer.sortingOrder = 3;
            treeGO.transform.parent = parent.transform;
            treeGO.transform.position = parent.transform.position;

            behavior.CreateActivityList();
            return behavior;
        }

        /// <summary>
        /// Looks up the tree asset and sets the level. An out-of-range level clears treeType and
        /// returns early, leaving treeName changed and the old growthLvl in place; the tree then
        /// no longer grows.
        /// </summary>
        public void SetTreeTypeAndGrowthLvl(TreeName treeName, bool randomizeMinutesGrowing, int growthLvl = 0) {
            this.treeName = treeName;
            // The listener of an earlier call goes first, so a tree keeps at most one and one
            // without a type keeps none.
            GameManager.instance.onMinuteTick.RemoveListener(OnMinuteTick);

            // On a miss TryGetValue sets treeType to null, which leads to the error log below with
            // the listener already removed.
            BuildManager.instance.treesLibrary.TryGetValue(treeName, out treeType);
            if (treeType != null) {
                if (growthLvl < 0 || growthLvl > treeType.fullGrownLvl) {
                    Debug.Log(treeName);
                    treeType = null;
                    return;
                }

                // Only trees that can grow listen to the tick.
                if (treeType.canGrow)
                    GameManager.instance.onMinuteTick.AddListener(OnMinuteTick);
                else
                    GameManager.instance.onMinuteTick.RemoveListener(OnMinuteTick);

                this.growthLvl = growthLvl;
                if (randomizeMinutesGrowing && treeType.canGrow) {
                    // Range with int arguments excludes the maximum, so for growthTimeInMinutes 60
                    // the start falls between 0 and 58.
                    minutesGrowing = UnityEngine.Random.Range(0, treeType.growthTimeInMinutes - 1);
                } else
                    minutesGrowing = 0;
                RefreshTree();
                return;
            }
            Debug.LogError("Could not find asset for " + treeName);
        }

        public void RefreshTree() {
            // At -1 the structure gets set ID 0 and the sprite is left as it was; any other level
            // selects set ID 1 and needs a non-null treeType.
            if (growthLvl == -1)
                parent.SetSetID(0);
            else {
                parent.SetSetID(1);
                treeSpriteRenderer.sprite = treeType.sprites[growthLvl];
            }
        }
        #endregion

        #region Monobehaviour Methods
        public void Update() {
        }

        public void OnDestroy() {
            // Unhooks the tick so the event no longer calls a destroyed component.
            GameManager.instance.onMinuteTick.RemoveListener(OnMinuteTick);
        }
        #endregion

        #region Activities
        public bool CanBeHarvested() {
            if (treeType == null)
                return false;
            return growthLvl == treeType.fullGrownLvl;
        }

        public bool CanCutForWood() {
            if (treeType == null)
                return false;
            // A level at or above cutForWoodLvl is enough here, while rods need exactly
            // fullGrownLvl.
            return treeType.canCutForWood && growthLvl >= treeType.cutForWoodLvl;
        }

        public bool CanCutForWoodRods() {
            if (treeType == null)
                return false;
            return treeType.canCutForWoodRods && CanBeHarvested();
        }

        public void CutWoodRod() {
            if (!CanCutForWoodRods())
                return;

            // minutesGrowing is not reset, so regrowth from 0 starts with the leftover minutes.
            growthLvl = 0;
            RefreshTree();
        }

        public bool CanBePlanted() {
            // True only for an empty spot, whatever treeType holds.
            return growthLvl == -1;
        }

        public void OnMinuteTick(int minutes, int minutesPassed) {
            // Growth stops at the last sprite index, not at fullGrownLvl, and also when no tree is
            // set.
            if (growthLvl < 0 || growthLvl >= treeType.sprites.Length - 1)
                return;

            minutesGrowing += minutesPassed;
            // Strictly greater: with growthTimeInMinutes 60, reaching exactly 60 waits for another
            // tick. At most one level is gained per tick; 58 plus 130 passed gives 188, one level
            // up and 188 % 60 = 8 left over.
            if (minutesGrowing > treeType.growthTimeInMinutes) {
                growthLvl++;
                RefreshTree();
                minutesGrowing = minutesGrowing % treeType.growthTimeInMinutes;
            }
        }
        #endregion
    }
}
