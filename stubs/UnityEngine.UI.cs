// Stand-in for Unity's UI (UnityEngine.UI): the text and toggle that the scripts read and set.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class Toggle : Behaviour
    {
        public bool isOn = true;
    }
}
