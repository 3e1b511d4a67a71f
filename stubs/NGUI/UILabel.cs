// Stand-in for NGUI's UILabel: a text widget.
public class UILabel : UIWidget
{
    private string mText = "";
    public int fontSize = 16;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}
