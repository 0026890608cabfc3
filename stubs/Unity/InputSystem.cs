// Stand-in for Unity's Input System (UnityEngine.InputSystem, UnityEngine.InputSystem.UI): the mouse
// and the callback context that an action hands to its receivers. The player feeds them.
namespace UnityEngine.InputSystem
{
    public enum InputActionPhase { Started, Performed, Canceled }

    public class Vector2Control
    {
        public Vector2 value;
        public Vector2 ReadValue() => value;
    }

    public class Mouse
    {
        public static Mouse current { get; set; }
        public Vector2Control position { get; } = new Vector2Control();
    }

    public class InputAction
    {
        public struct CallbackContext
        {
            readonly InputActionPhase phase;
            readonly object value;

            public CallbackContext(InputActionPhase phase, object value)
            {
                this.phase = phase;
                this.value = value;
            }

            public bool started => phase == InputActionPhase.Started;
            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;
            public T ReadValue<T>() where T : struct => value is T v ? v : default;
        }
    }
}

namespace UnityEngine.InputSystem.UI
{
    /// <summary>The UI input module on the scene's EventSystem object; the player drives it.</summary>
    public class InputSystemUIInputModule : MonoBehaviour { }
}
