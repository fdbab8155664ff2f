// Stand-in for NGUI 3's UILabel: keeps its text and effect colour; the printed size is measured in fixed-size glyphs.
using UnityEngine;

public class UILabel : UIWidget
{
	// No font is loaded: every glyph counts as a square of this many units.
	const int glyphSize = 16;

	[SerializeField] protected string mText = "";
	[SerializeField] protected Color mEffectColor = Color.black;

	public string text { get { return mText; } set { mText = value; } }

	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }

	/// <summary>
	/// Width of the longest line and height of all lines.
	/// </summary>
	public Vector2 printedSize
	{
		get
		{
			if (string.IsNullOrEmpty(mText)) return Vector2.zero;
			string[] lines = mText.Split('\n');
			int longest = 0;
			for (int i = 0; i < lines.Length; ++i)
				if (lines[i].Length > longest) longest = lines[i].Length;
			return new Vector2(longest * glyphSize, lines.Length * glyphSize);
		}
	}
}
