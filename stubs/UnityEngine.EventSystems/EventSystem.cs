// Stand-in for UnityEngine.EventSystems (EventSystem, pointer events, EventTrigger); no real input reaches it.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        /// <summary>
        /// Never assigned here, so it stays null, unlike Unity's EventSystem, which tracks the
        /// selected object.
        /// </summary>
        public GameObject currentSelectedGameObject { get; private set; }
        private void OnEnable() { if (current == null) current = this; }
        private void OnDisable() { if (current == this) current = null; }
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class EventTrigger : MonoBehaviour { }
}
