using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Wraps its TextMesh's text at spaces so no line is wider than m_maxWidth, counts the lines and
/// shows the text. ReadFromFile sets the width and reads the title's line count.
/// </summary>
public class TextMeshController : MonoBehaviour
{
	// A character is this many times characterSize wide: about 50 characters a line for the body's
	// default size 0.075 in the reader's width.
	private const float charWidth = 1.3f;
	
	public float m_maxWidth;
	public int lineCount;
	
	private string wrappedText = string.Empty;
	
	void Update()
	{
		TextMesh mesh = GetComponent<TextMesh>();
		
		if (mesh.text != wrappedText)
		{
			mesh.text = Wrap(mesh.text, Mathf.FloorToInt(m_maxWidth / (charWidth * mesh.characterSize)));
			wrappedText = mesh.text;
			renderer.enabled = true;
		}
	}
	
	private string Wrap(string text, int maxChars)
	{
		List<string> lines = new List<string>();
		
		// Line breaks already in the text are kept.
		foreach (string paragraph in text.Replace("\r", "").Split('\n'))
		{
			string line = string.Empty;
			
			foreach (string word in paragraph.Split(' '))
			{
				if (line.Length > 0 && line.Length + 1 + word.Length > maxChars)
				{
					lines.Add(line);
					line = word;
				}
				else
				{
					line = line.Length > 0 ? line + " " + word : word;
				}
			}
			lines.Add(line);
		}
		
		lineCount = lines.Count;
		return string.Join("\n", lines.ToArray());
	}
}
