// A stand-in for Unity's UI text: it keeps the string that the scripts set; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
