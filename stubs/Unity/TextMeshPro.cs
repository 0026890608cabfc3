// Stand-in for TextMeshPro (TMPro), part of the Unity engine here: a 3D text with its characters
// revealed up to maxVisibleCharacters. Nothing is drawn.
namespace TMPro
{
    public class TextMeshPro : UnityEngine.Behaviour
    {
        public string text = "";
        public int maxVisibleCharacters = 99999;
    }
}
