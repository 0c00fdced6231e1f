// A stand-in for the Unity engine: scene loading by name and the EventSystem.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Done once the scene has loaded at the end of the frame.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the registered scene at the end of this frame: every object not kept
        /// with DontDestroyOnLoad is destroyed, then the scene's root objects are made.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName, null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestScene(sceneName, op);
            return op;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    /// <summary>Told when the pointer selects its object (the host's type command does).</summary>
    public interface ISelectHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    /// <summary>The host clicks UI widgets directly, so the pointer is never over one.</summary>
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; internal set; }

        void Awake()
        {
            current = this;
        }

        public bool IsPointerOverGameObject()
        {
            return false;
        }
    }
}
