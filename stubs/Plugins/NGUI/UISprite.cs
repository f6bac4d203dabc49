// Stands in for NGUI's UISprite: a widget showing one sprite of an atlas, by name.
public class UISprite : UIBasicSprite
{
    string m_sSpriteName = "";

    // NGUI keeps an empty name for null.
    public string spriteName
    {
        get { return m_sSpriteName; }
        set { m_sSpriteName = value ?? ""; }
    }
}
