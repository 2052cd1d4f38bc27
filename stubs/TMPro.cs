// Stand-in for TextMesh Pro (namespace TMPro): not the package. A text component only keeps its text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
    }
}
