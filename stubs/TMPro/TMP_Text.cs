// Stand-in for TextMeshPro's TMP_Text (package not available here): holds the text and how much of it shows.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        [field: SerializeField] public string text { get; set; } = "";
        [field: SerializeField] public int maxVisibleCharacters { get; set; } = 99999;

        public void SetText(string value) => text = value;
    }
}
