/*
 * Fills the pool entries from a text asset split on commas and line breaks, dropping empty pieces.
 */
using System.Linq;
using UnityEngine;

public class NamePool : RandomPool<string>
{
    public TextAsset NameAsset;
    void Awake()
    {
        Colors = NameAsset.text.Split(new char[] { ',', '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries).ToList<string>();
    }
}
