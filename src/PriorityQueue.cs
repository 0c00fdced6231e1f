using System.Collections.Generic;

/// <summary>
/// Binary heap whose top, index 0, is the element that compares lowest. Elements are compared with
/// their IComparable&lt;T&gt; when they have one (NPCGoal: highest priority first), otherwise with
/// the IComparer&lt;T&gt; they implement themselves (GOAPPlanner nodes: lowest F first). Equal
/// elements leave in no fixed order.
/// </summary>
public class PriorityQueue<T>
{
    private List<T> heap = new List<T>();

    public int Count
    {
        get { return heap.Count; }
    }

    /// <summary>
    /// Heap order: only index 0, the top, is in a defined place.
    /// </summary>
    public T this[int index]
    {
        get { return heap[index]; }
    }

    public void Push(T item)
    {
        heap.Add(item);
        int child = heap.Count - 1;
        while (child > 0)
        {
            int parent = (child - 1) / 2;
            if (CompareItems(heap[child], heap[parent]) >= 0)
                break;
            Swap(child, parent);
            child = parent;
        }
    }

    /// <summary>
    /// Removes and returns the top element.
    /// </summary>
    public T Pop()
    {
        T top = heap[0];
        int last = heap.Count - 1;
        heap[0] = heap[last];
        heap.RemoveAt(last);

        int parent = 0;
        while (true)
        {
            int left = parent * 2 + 1;
            if (left >= heap.Count)
                break;
            int right = left + 1;
            int smallest = left;
            if (right < heap.Count && CompareItems(heap[right], heap[left]) < 0)
                smallest = right;
            if (CompareItems(heap[smallest], heap[parent]) >= 0)
                break;
            Swap(parent, smallest);
            parent = smallest;
        }
        return top;
    }

    public void Clear()
    {
        heap.Clear();
    }

    private int CompareItems(T a, T b)
    {
        System.IComparable<T> comparable = a as System.IComparable<T>;
        if (comparable != null)
            return comparable.CompareTo(b);
        return ((IComparer<T>)a).Compare(a, b);
    }

    private void Swap(int i, int j)
    {
        T temp = heap[i];
        heap[i] = heap[j];
        heap[j] = temp;
    }
}
