/*
 * Keeps one list per kind index. GetAvailableItem returns the first item, in push order, that the
 * checker accepts, or null when none does or the list is empty.
 */
using System.Collections.Generic;

public class ItemPool<T> where T : class
{
    public interface IsItemAvailable
    {
        bool IsItemAvailable(T item);
    }

    private List<T>[] items;
    private IsItemAvailable checker;

    public List<T>[] Items { get { return items; } }

    public ItemPool(int kinds, int capacity, IsItemAvailable checker)
    {
        items = new List<T>[kinds];
        for (int i = 0; i < kinds; i++)
        {
            items[i] = new List<T>(capacity);
        }
        this.checker = checker;
    }

    public T GetAvailableItem(int kind)
    {
        // A kind outside 0 to kinds - 1 throws.
        return items[kind].Find(x => checker.IsItemAvailable(x));
    }

    public void PushNewItemInstance(int kind, T item)
    {
        items[kind].Add(item);
    }
}
