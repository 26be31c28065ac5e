/*
 * Stand-in for the Unity engine: the UI, event system, navigation, video and TextMeshPro types that src/ uses.
 * They hold their values; nothing is drawn, navigated or played.
 */
namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class RawImage : Component
    {
        public Rect uvRect;
        public Material material = new Material();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject; // HOST sets it to the button it clicks
        public bool pointerOverGameObject; // HOST
        public bool IsPointerOverGameObject() => pointerOverGameObject;
    }

    public class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public bool isStopped;
        public Vector3 destination { get; private set; }
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object { }

    public class VideoPlayer : Component
    {
        public VideoClip clip;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
