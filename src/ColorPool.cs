/*
 * Picks a random colour from Colors that is not in a given list, and keeps the colours left over
 * in _currentPool.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorPool : RandomPool<Color>
{
    public ColorPool()
    {
    }

    public Color RandomNext(List<Color> current)
    {
        var pool = new List<Color>();
        pool.AddRange(this.Colors);
        foreach (var item in current)
        {
            pool.Remove(item);
        }

        // The upper bound of an int Range is excluded, so index stays below pool.Count.
        var index = UnityEngine.Random.Range(0, pool.Count);
        var next = pool[index];
        _currentPool = pool;
        _currentPool.RemoveAt(index);
        return next;
    }

    public void SetCurrent(List<Color> current)
    {
        _currentPool.AddRange(this.Colors);
        _currentPool.Remove(current[0]);
    }
}
