// Stand-in for UnityEngine.UI.Text: holds the string it shows.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        private string shownText = string.Empty;

        public virtual string text
        {
            get { return shownText; }
            set { shownText = value ?? string.Empty; }
        }
    }
}
