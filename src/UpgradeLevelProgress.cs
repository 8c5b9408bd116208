using System.Collections.Generic;
using UnityEngine;

public class UpgradeLevelProgress : MonoBehaviour
{
    // The lit image of each level mark, level 1 first.
    public List<GameObject> Marks = new List<GameObject>();

    public void UpdateLevel(int level)
    {
        for (int i = 0; i < Marks.Count; i++)
        {
            Marks[i].SetActive(i < level);
        }
    }
}
