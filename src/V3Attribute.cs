/*
 * Empty PropertyAttribute used only as a marker on fields; it holds no data.
 */
using UnityEngine;

public class V3Attribute : PropertyAttribute
{
}
