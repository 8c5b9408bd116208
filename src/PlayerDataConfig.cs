/*
 * Provides a ScriptableObject asset, created through the GameData/PlayerData menu, that holds a
 * list of players. Each player has a list of levels, and each level stores its Hp, Armor and Soul
 * values.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "PlayerData", menuName = "GameData/PlayerData", order = 1)]
public class PlayerData : ScriptableObject
{
    public List<PlayerDataInfor> Players = new List<PlayerDataInfor>();
}

[System.Serializable]
public class PlayerDataInfor
{
    public List<PlayerInforLevel> Levels = new List<PlayerInforLevel>();
}

[System.Serializable]
public class PlayerInforLevel
{
    public float Hp;
    public float Armor;
    public float Soul;
}
