// Stand-in for TextMesh Pro: the text components the scripts use, as plain fields.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour { public string text = ""; }

    public class TMP_InputField : MonoBehaviour
    {
        public string text = "";
        public bool readOnly;
    }

    public class TMP_Dropdown : MonoBehaviour { public int value; }
}
