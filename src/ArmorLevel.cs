/*
 * Holds an armor's integer Name and its list of per-level ArmorData.
 */
using System.Collections.Generic;

[System.Serializable]
public class ArmorLevel
{
    public int Name;
    public List<ArmorData> Levels = new List<ArmorData>();
}
