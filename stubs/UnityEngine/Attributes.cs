// Stand-in for the engine's script attributes (UnityEngine): SerializeField, Header, Tooltip, Range, RequireComponent and others.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    public abstract class PropertyAttribute : Attribute { public int order { get; set; } }
    public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute(float height = 8f) { this.height = height; } }
    public class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public readonly string menuItem; public ContextMenu(string itemName) { menuItem = itemName; } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public Type m_Type0, m_Type1; public RequireComponent(Type t) { m_Type0 = t; } public RequireComponent(Type t0, Type t1) { m_Type0 = t0; m_Type1 = t1; } }
}
