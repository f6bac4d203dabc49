// Stands in for NGUI's UILabel: a text widget.
public class UILabel : UIWidget
{
    public int fontSize = 16;

    string m_sText = "";

    // NGUI keeps an empty text for null.
    public string text
    {
        get { return m_sText; }
        set { m_sText = value ?? ""; }
    }
}
