using UnityEngine;

/// <summary>
/// A GUI text; its colour tints its renderer's own copy of the font material.
/// </summary>
public class GUI3DText : GUI3DObject
{
	private string text = string.Empty;
	private int number;

	public Color Color = Color.white;

	public string Text
	{
		get { return text; }
		set
		{
			text = value;
			RefreshText();
		}
	}

	public int Number
	{
		get { return number; }
		set
		{
			number = value;
			Text = value.ToString();
		}
	}

	public void RefreshText()
	{
		var font = GetComponent<Renderer>().material;
		if (font != null)
			font.color = Color;
	}
}
