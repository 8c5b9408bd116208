// Stand-in for the engine's pointer event interfaces (UnityEngine.EventSystems).
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    /// <summary>
    /// Empty here, while the engine's PointerEventData carries the pointer position, pressed button
    /// and hit objects.
    /// </summary>
    public class PointerEventData { }
}
