// Stand-in for Unity's UnityEngine.EventSystems: only the pointer-over-UI question, answered by a flag the host sets.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        private static EventSystem s_Current;

        /// <summary>
        /// Set by the host while the pointer is over UI.
        /// </summary>
        public bool pointerOverGameObject;

        /// <summary>
        /// Made on first use on its own "EventSystem" object, and made again once a scene reset has
        /// destroyed it, so the flag starts false in each scene.
        /// </summary>
        public static EventSystem current
        {
            get
            {
                if (s_Current == null)
                {
                    s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                }
                return s_Current;
            }
        }

        public bool IsPointerOverGameObject()
        {
            return pointerOverGameObject;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return pointerOverGameObject;
        }
    }
}
