using UnityEngine;

public static class StringExtensions
{
	//Text after the last occurrence of _marker ("" when it is not there)
	public static string After(this string _text, string _marker)
	{
		int pos = _text.LastIndexOf(_marker);
		if(pos == -1) return string.Empty;
		return _text.Substring(pos + _marker.Length);
	}

	//Text from after the first _start to the last _end ("" when either is not there)
	public static string Between(this string _text, string _start, string _end)
	{
		int posStart = _text.IndexOf(_start);
		int posEnd = _text.LastIndexOf(_end);
		if(posStart == -1 || posEnd == -1) return string.Empty;
		posStart += _start.Length;
		if(posStart >= posEnd) return string.Empty;
		return _text.Substring(posStart, posEnd - posStart);
	}
}
