// Stand-in for TextMeshPro's text components: not TextMeshPro.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }
}
