using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out block prefab instances for the column; a block that has fallen away (inactive) is
/// handed out again, and its OnEnable gives it fresh timers.
/// </summary>
public static class BlockPool
{
    private static List<GameObject> blocks = new List<GameObject>();

    public static GameObject GetBlock()
    {
        blocks.RemoveAll(block => block == null);                  //场景重载后旧方块已销毁
        GameObject freeBlock = blocks.Find(block => !block.activeSelf);
        if (freeBlock == null)
        {
            freeBlock = Object.Instantiate(Resources.Load<GameObject>("Prefab/Block"));
            blocks.Add(freeBlock);
        }
        freeBlock.SetActive(true);
        return freeBlock;
    }
}
