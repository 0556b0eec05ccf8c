// Stand-in for the Unity engine's UI (the engine can't be had here): a Text writes its new text to
// standard output, an Image keeps the colour that a fade changes.
using System;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string _text = "";

        public string text
        {
            get { return _text; }
            set
            {
                _text = value;
                Console.WriteLine(gameObject.name + ": " + string.Join(" / ", value.Split('\n').Where(l => l != "")));
            }
        }
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
