// Stand-in for NGUI's UIFont: no glyphs here, so wrapping passes the text through.
public class UIFont
{
	public enum SymbolStyle { None, Uncolored, Colored }

	public bool WrapText(string text, out string finalText, float width, float height, int lines, bool encoding, SymbolStyle symbolStyle)
	{
		finalText = text;
		return true;
	}
}
