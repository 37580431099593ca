using UnityEngine;

/// <summary>
/// Hands out tree prefab instances for the rows of trees beside the column.
/// </summary>
public static class TreePool
{
    public static GameObject GetTree()
    {
        return Object.Instantiate(Resources.Load<GameObject>("Prefab/Tree"));
    }
}
