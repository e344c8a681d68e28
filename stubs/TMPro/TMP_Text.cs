// Stand-in for TextMeshPro (TMPro.TMP_Text, TextMeshProUGUI). Nothing is drawn: a text that changes to
// a new non-empty value while it is shown is written to the console, prefixed with its object's name,
// unless the game has just written that same line through Debug.Log.
using UnityEngine;

namespace TMPro
{
    public enum TextOverflowModes
    {
        Overflow,
        Ellipsis,
        Truncate,
    }

    public class TMP_Text : Behaviour
    {
        [SerializeField] string m_text = "";
        [SerializeField] Color m_fontColor = new Color(1, 1, 1);
        [SerializeField] TextOverflowModes m_overflowMode;
        [SerializeField] int m_maxVisibleCharacters = 99999;

        public string text
        {
            get => m_text;
            set
            {
                if (value == m_text)
                {
                    return;
                }
                m_text = value;
                if (!string.IsNullOrEmpty(value) && isActiveAndEnabled && value != Engine.lastLog)
                {
                    System.Console.WriteLine($"{name}: {value}");
                }
            }
        }

        public void SetText(string sourceText) => text = sourceText;

        public Color color
        {
            get => m_fontColor;
            set => m_fontColor = value;
        }

        public TextOverflowModes overflowMode
        {
            get => m_overflowMode;
            set => m_overflowMode = value;
        }

        public int maxVisibleCharacters
        {
            get => m_maxVisibleCharacters;
            set => m_maxVisibleCharacters = value;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
