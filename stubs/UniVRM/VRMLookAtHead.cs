// Stand-in for UniVRM's VRMLookAtHead (VRM): the transform the model's head and eyes look at. Plain:
// it holds the target, nothing turns.
namespace VRM
{
    public class VRMLookAtHead : UnityEngine.MonoBehaviour
    {
        public UnityEngine.Transform Target;
    }
}
