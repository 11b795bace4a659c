// Stand-in for TextMeshPro, written from this project's calls: texts and dropdowns that keep
// their values for the host to show. Not TextMeshPro's code.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : Behaviour
    {
        public int value;
    }
}
