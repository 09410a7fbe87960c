// Plain stand-in for Unity's UI slider and TextMesh Pro: each keeps what it was told.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;

        public void SetValueWithoutNotify(float input) => value = input;
    }
}

namespace TMPro
{
    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }

    public class TMP_Text : MonoBehaviour
    {
        public string text;
    }
}
