// Stand-in for Unity's UI, events, scene loading, video and Android permission namespaces: only
// the members that the game's scripts and the example use.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class InputField : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Toggle : Behaviour
    {
        public bool isOn { get; set; }
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class RawImage : Behaviour
    {
        public Texture texture { get; set; }
        public Material material { get; } = new Material();
    }
}

namespace UnityEngine.EventSystems
{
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

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads at once, building the scene and running Awake and Start inside this call. Unity
        /// finishes the load in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour { }
}

namespace UnityEngine.Android
{
    // Grants whatever is asked, and says so, when the user answers the dialog a second later.
    public static class Permission
    {
        internal static readonly HashSet<string> granted = new HashSet<string>();
        internal static readonly List<(long frame, string permission)> dialogs = new List<(long, string)>();
        public static bool HasUserAuthorizedPermission(string permission) => granted.Contains(permission);

        public static void RequestUserPermission(string permission, PermissionCallbacks callbacks = null)
        {
            // The callbacks are ignored, whereas Unity calls them with the user's answer.
            dialogs.Add((Engine.frame + (long)Math.Round(1 / Engine.FrameTime), permission));
        }

        internal static void Answer()
        {
            foreach (var dialog in dialogs.Where(d => d.frame <= Engine.frame).ToList())
            {
                dialogs.Remove(dialog);
                granted.Add(dialog.permission);
                Debug.Log("Permission granted: " + dialog.permission);
            }
        }
    }

    // The user always allows, so no denial is ever called.
    public class PermissionCallbacks
    {
        public Action<string> PermissionDenied, PermissionDeniedAndDontAskAgain;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text { get; set; } = "";
    }
}
