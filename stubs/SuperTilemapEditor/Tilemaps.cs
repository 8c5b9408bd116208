// Stand-in for the SuperTilemapEditor add-on (CreativeSpore.SuperTilemapEditor): a tilemap group and its tilemaps' sizes.
using System.Collections.Generic;
using UnityEngine;

namespace CreativeSpore.SuperTilemapEditor
{
    public class TilemapGroup : MonoBehaviour
    {
        public List<STETilemap> Tilemaps { get { return new List<STETilemap>(GetComponentsInChildren<STETilemap>(true)); } }
    }

    public class STETilemap : MonoBehaviour
    {
        public int GridWidth;
        public Vector2 CellSize = Vector2.one;
    }
}
