/*
 * Inspector data giving an object's item type and hit points.
 */
using UnityEngine;

public class ObjectItem : MonoBehaviour
{
    [Header("Object type")]
    public ObjtectItemType ObjType;

    [Header("Infors")]
    [Space] public int Hp;
}
