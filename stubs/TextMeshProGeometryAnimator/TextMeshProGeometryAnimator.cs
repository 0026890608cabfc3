// Stand-in for the TextMeshPro geometry animator asset: Play would start its text animation. Plain:
// nothing is drawn here, so nothing moves.
namespace TMPro
{
    public class TextMeshProGeometryAnimator : UnityEngine.MonoBehaviour
    {
        public void Play() { }
    }
}
