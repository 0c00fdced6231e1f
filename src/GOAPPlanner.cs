/*
 * Plans a sequence of NPC activities with an A* search that runs backwards from a goal. Each node
 * maps state names to a current value and a preferred value. Expanding a node picks activities
 * whose effects supply a mismatched preferred value, and their prerequisites become new entries
 * whose current values are read from the NPC's states or the shared world states. Awake creates
 * the effect index and UpdateDcitionaries fills it, both before ConstructPlan can find edges; the
 * search stops on a node with no mismatch and walks parent links back to list the activities.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GOAPPlanner : MonoBehaviour
{
    /// <summary>
    /// Index from an (effect name, value) pair to the activities that produce it, rebuilt by
    /// UpdateDcitionaries.
    /// </summary>
    Dictionary<Tuple<string, bool>, List<NPCActivity>> activitiesWithEffectDictionary;
    NPC NPCScript;
    /// <summary>
    /// Expansion cap: the search gives up once more than this many nodes have been closed.
    /// </summary>
    int searchLimit = 10000;

    /// <summary>
    /// Checked on every pass of ConstructPlan's loop; ConstructPlan clears it on entry and on exit.
    /// </summary>
    public bool interruptSearch = false;

    internal class GOAPNode : IComparer<GOAPNode>
    {
        public Dictionary<string, Tuple<bool, bool>> stateDefinition;     // first = current state, second = preferred state value
        public GOAPNode parent = null;
        public int F;
        public GOAPNodeStates state = GOAPNodeStates.fresh;
        public NPCActivity activity = null;
        /// <summary>
        /// Sum of the weights of the activities on the path from the start node.
        /// </summary>
        public int G = 0;
        public int H = 0;   // heuristics (number of states whose current value differs from the preferred one)

        public GOAPNode(Dictionary<string, Tuple<bool, bool>> states)
        {
            this.stateDefinition = new Dictionary<string, Tuple<bool, bool>>();
            foreach (KeyValuePair<string, Tuple<bool, bool>> pair in states)
            {
                // Fresh pair objects are made for each entry because ConstructNewNodeFromEdge
                // changes the child's pairs in place, and the parent's pairs must stay as they
                // were.
                this.stateDefinition.Add(pair.Key, new Tuple<bool, bool>(pair.Value.first, pair.Value.second));
            }
            this.parent = null;
            this.activity = null;
        }

        public static bool operator == (GOAPNode a, GOAPNode b)
        {
            // Null operands are tested by reference first, so comparing a node with null never
            // calls Equals on a null reference.
            if (GOAPNode.IsNull(a))
                return IsNull(b);

            return a.Equals(b);
        }

        public static bool operator != (GOAPNode a, GOAPNode b)
        {
            if (GOAPNode.IsNull(a))
                return !IsNull(b);

            return !a.Equals(b);
        }

        public int Compare(GOAPNode a, GOAPNode b)
        {
            if (a.F > b.F)
                return 1;
            else if (a.F < b.F)
                return -1;
            return 0;
        }

        public override bool Equals(object obj)
        {
            GOAPNode goapNode = obj as GOAPNode;
            if (ReferenceEquals(goapNode, null))
                return false;
            return object.Equals(this.stateDefinition, goapNode.stateDefinition);
        }

        private static bool IsNull(object obj)
        {
            return ReferenceEquals(obj, null);
        }

        public override int GetHashCode()
        {
            // The planner's graph is keyed by this value alone, so it decides which nodes count as
            // the same state.
            int hash = 17;

            List<int> subHashes = new List<int>();
            foreach (KeyValuePair<string, Tuple<bool, bool>> pair in this.stateDefinition)
            {
                subHashes.Add(pair.Key.GetHashCode() * 25 + pair.Value.GetHashCode());
            }
            // Sorting makes the hash independent of the dictionary's enumeration order.
            subHashes.Sort();

            foreach (int subHash in subHashes)
            {
                hash = hash * 23 + subHash;
            }

            return hash;
        }
    }

    public enum GOAPNodeStates
    {
        fresh,
        open,
        closed
    }

    public void UpdateDcitionaries()
    {
        this.interruptSearch = true;
        this.activitiesWithEffectDictionary.Clear();
        List<NPCActivity> activities;
        
        foreach (NPCActivity activity in this.NPCScript.availableActivities)
        {
            foreach (KeyValuePair<string, bool> pair in activity.effects)
            {
                Tuple<string, bool> key = new Tuple<string, bool>(pair.Key, pair.Value);
                if (this.activitiesWithEffectDictionary.TryGetValue(key, out activities))
                {
                    this.activitiesWithEffectDictionary[key].Add(activity);
                }
                else
                {
                    activities = new List<NPCActivity>();
                    activities.Add(activity);
                    this.activitiesWithEffectDictionary.Add(key, activities);
                }
            }
        }
    }

    private List<NPCActivity> GetActivitiesWithEffect(string stateName, bool effect)
    {
        List<NPCActivity> activities;
        List<NPCActivity> result = new List<NPCActivity>();
        // Returns a copy of the stored list, or null when the key is absent or its list is empty,
        // so callers test for null rather than for Count.
        if (this.activitiesWithEffectDictionary.TryGetValue(new Tuple<string, bool>(stateName, effect), out activities))
        {
            foreach (NPCActivity activity in activities)
            {
                result.Add(activity);
            }
            if (result.Count == 0)
                return null;
            else
                return result;
        }
        else
            return null;
    }

    private bool GetCurrentStateValueByName(string name)
    {
        bool value;
        // The NPC's own state takes precedence over a shared world state of the same name, and a
        // name found in neither reads as false.
        if (this.NPCScript.NPCStates.TryGetValue(name, out value))
            return value;
        else if (WorldManager.instance.sharedWorldStates.TryGetValue(name, out value))
            return value;
        else
        {
            return false;
        }
    }

    private int CalculateH(GOAPNode node)
    {
        int h = 0;

        foreach (KeyValuePair<string, Tuple<bool, bool>> pair in node.stateDefinition)
        {
            if (pair.Value.first != pair.Value.second)
            {
                h++;
            }
        }

        return h;
    }

    /// <summary>
    /// A node is a solution when none of its entries is mismatched; a node with no entries also
    /// passes.
    /// </summary>
    private bool TestFinalNode(GOAPNode node)
    {
        foreach (KeyValuePair<string, Tuple<bool, bool>> pair in node.stateDefinition)
        {
            if (pair.Value.first != pair.Value.second)
            {
                return false;
            }
        }
        return true;
    }

    private GOAPNode ConstructNewNodeFromEdge(NPCActivity edge, GOAPNode parent)
    {
        GOAPNode newNode = new GOAPNode(parent.stateDefinition);

        // Effects change only keys the parent already tracks, setting their current value to what
        // the activity would produce.
        foreach (KeyValuePair<string, bool> pair in edge.effects)
        {
            if (newNode.stateDefinition.ContainsKey(pair.Key))
                newNode.stateDefinition[pair.Key].first = pair.Value;
        }

        // Prerequisites then become preferred values, with current values re-read from the NPC or
        // the world, overriding any effect on the same key.
        foreach (KeyValuePair<string, bool> pair in edge.prerequisities)
        {
            if (!newNode.stateDefinition.ContainsKey(pair.Key))
                newNode.stateDefinition.Add(pair.Key, new Tuple<bool, bool>(GetCurrentStateValueByName(pair.Key), pair.Value));
            else
            {
                newNode.stateDefinition[pair.Key].first = GetCurrentStateValueByName(pair.Key);
                newNode.stateDefinition[pair.Key].second = pair.Value;
            }
        }

        return newNode;
    }

    public List<NPCActivity> ConstructPlan(Dictionary<string, bool> goalStates)
    {
        this.interruptSearch = false;

        PriorityQueue<GOAPNode> queue = new PriorityQueue<GOAPNode>();
        // Maps a state hash to the best node found so far for that state; every node pushed onto
        // the queue must be present here.
        Dictionary<int, GOAPNode> graph = new Dictionary<int, GOAPNode>();
        bool foundSolution = false;
        int searchCounter = 0;

        GOAPNode current;
        Dictionary<string, Tuple<bool, bool>> startingState = new Dictionary<string, Tuple<bool, bool>>();
        
        foreach (KeyValuePair<string, bool> pair in goalStates)
        {
            startingState.Add(pair.Key, new Tuple<bool, bool>(GetCurrentStateValueByName(pair.Key), pair.Value));
        }

        // Example: goal isBored false while the NPC's isBored is true gives a start entry (true,
        // false), with H 1 and F 1. If ACWalkToRandomPosition is available, its effect first sets
        // the current value to false, and its isBored true prerequisite then resets the entry to
        // (true, true). The child therefore has H 0, G 4 and F 4, and is returned as a one-step
        // plan.
        current = new GOAPNode(startingState);
        current.state = GOAPNodeStates.open;
        current.H = CalculateH(current);
        current.G = 0;
        current.F = current.G + current.H;
        queue.Push(current);
        graph.Add(current.GetHashCode(), current);

        while (queue.Count > 0 && !this.interruptSearch)
        {
            current = queue.Pop();

            // A popped node whose state has already been expanded is skipped.
            if (graph.ContainsKey(current.GetHashCode()))
            {
                if (graph[current.GetHashCode()].state == GOAPNodeStates.closed)
                {
                    continue;
                }
            }
            else
                throw new Exception("Node in queue but not in graph dictionary in GOAP Planner");

            if (TestFinalNode(current))
            {
                foundSolution = true;
                break;
            }

            // The limit is checked after the goal test, so a final node popped at the limit is
            // still accepted.
            if (searchCounter > this.searchLimit)
                break;

            foreach (KeyValuePair<string, Tuple<bool, bool>> pair in current.stateDefinition)
            {
                // Only mismatched entries create edges, each through the activities whose effect
                // equals the preferred value.
                if (pair.Value.first != pair.Value.second)
                {
                    List<NPCActivity> desiredActivities = GetActivitiesWithEffect(pair.Key, pair.Value.second);
                    if (desiredActivities != null)
                    {
                        foreach (NPCActivity desiredActivity in desiredActivities)
                        {
                            GOAPNode newNode = ConstructNewNodeFromEdge(desiredActivity, current);
                            newNode.G = current.G + desiredActivity.weight;
                            int newNodeHash = newNode.GetHashCode();

                            // A reached state is replaced only if it is still open and the new
                            // path is cheaper; closed states are never reopened.
                            if (graph.ContainsKey(newNodeHash))
                            {
                                if (graph[newNodeHash].state != GOAPNodeStates.closed)
                                {
                                    if (newNode.G < graph[newNodeHash].G)
                                    {
                                        newNode.H = CalculateH(newNode);
                                        newNode.F = newNode.G + newNode.H;
                                        newNode.parent = current;
                                        newNode.activity = desiredActivity;
                                        newNode.state = GOAPNodeStates.open;
                                        graph[newNodeHash] = newNode;
                                        queue.Push(newNode);
                                    }
                                }
                            }
                            else
                            {
                                newNode.H = CalculateH(newNode);
                                newNode.F = newNode.G + newNode.H;
                                newNode.parent = current;
                                newNode.activity = desiredActivity;
                                newNode.state = GOAPNodeStates.open;
                                graph.Add(newNodeHash, newNode);
                                queue.Push(newNode);
                            }
                        }
                    }
                }
            }

            current.state = GOAPNodeStates.closed;
            searchCounter++;
        }

        this.interruptSearch = false;
        if (foundSolution)
        {
            List<NPCActivity> reversedPath = new List<NPCActivity>();
            // The start node has no parent, so it is never listed; the list runs from the deepest
            // node's activity to the activity chosen at the start node.
            while (current.parent != null)
            {
                if (current.activity != null)
                    reversedPath.Add(current.activity); 
                else
                    throw new Exception("Node which is part of the path must have activity set");

                current = current.parent;
            }
            // A goal already met when planning starts yields an empty path and so null, the same
            // result as a failed or interrupted search.
            if (reversedPath.Count != 0)
                return reversedPath;
            else
                return null;
        }
        else
            return null;
    }

    private void Awake()
    {
        this.NPCScript = this.GetComponent<NPC>();
        if (this.NPCScript == null)
        {
            throw new Exception("GOAPPlanner must be attached to a game object with NPC script");
        }
        this.activitiesWithEffectDictionary = new Dictionary<Tuple<string, bool>, List<NPCActivity>>();
    }

    void Start()
    {
        // Unity runs Start after Awake, so the dictionary already exists when this first build
        // runs.
        this.UpdateDcitionaries();
    }

    void Update()
    {

    }
}
