// Stand-in for TextMeshPro (TMPro): texts, input fields and dropdowns that hold their values. Not its code.
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : MonoBehaviour
    {
        string value = "";
        public UnityEvent onValueChanged = new UnityEvent();

        // A changed text calls the change listeners.
        public string text
        {
            get => value;
            set
            {
                if (this.value == value) return;
                this.value = value;
                onValueChanged.Invoke();
            }
        }
    }

    public class TMP_Dropdown : MonoBehaviour
    {
        public int value;
    }
}
