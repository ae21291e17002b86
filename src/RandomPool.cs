/*
 * Draws items without repeats. RandomGet removes a random entry from the working pool and refills
 * it from Colors once it is empty. With three entries, three draws return each entry once, and the
 * fourth draw refills the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomPool<T> : MonoBehaviour
{
    public List<T> Colors;

    protected List<T> _currentPool = new List<T>();
    public virtual void Init()
    {
        _currentPool.Clear();
        _currentPool.AddRange(Colors);
    }

    public virtual T RandomGet()
    {
        if (_currentPool.Count == 0)
        {
            Init();
        }
        var index = Random.Range(0, _currentPool.Count);
        var item = _currentPool[index];
        _currentPool.RemoveAt(index);
        return item;
    }
}
