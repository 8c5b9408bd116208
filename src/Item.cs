/*
 * A pooled item type with no behaviour beyond GamePool2's spawn and recycle.
 */
using UnityEngine;

public class Item : GamePool2<Item>
{
    
}
