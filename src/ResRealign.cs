/*
 * Measures the screen's width-to-height ratio once on Awake and turns it into layout values shared
 * through static fields: a category width, a reader width and a left border offset. The static
 * AlignBorderObjects then moves whichever registered UI objects are present to one of three fixed
 * positions, chosen by that ratio. It gives meaningful results only after an instance has run
 * Awake, because before that the ratio is zero and nothing moves.
 */
using UnityEngine;
using System;

public class ResRealign : MonoBehaviour {
	public bool isTablet;
	/// <summary>
	/// Width divided by height, so portrait screens give values below 1.
	/// </summary>
	private static float ratio;
	public static GameObject readerBackButton;
	public static GameObject catBackButton;
	public static GameObject catSearch;
	public static GameObject quizBackButton;
	public static GameObject quizBackButtonBox;
	public static GameObject quizHelpButton;
	public static GameObject quizHelpBox;
	public static GameObject quizHelpText;
	public static int catWidth;
	public static float readerWidth;
	public static float leftBorder = 0f;
	
	private void Awake()
	{
		CheckResolution();
		
		
		int baseWidth = Mathf.RoundToInt(47*ratio);
		
		float widthLost = ratio-0.56f;
		
		// For a 1536x2048 screen the ratio is 0.75: baseWidth rounds 35.25 to 35, widthLost is
		// 0.19, and 0.19*12 = 2.28 converts to 2, so catWidth is 33. At a ratio of 0.5625 the
		// deduction rounds to 0 and catWidth is 26.
		catWidth = baseWidth-Convert.ToInt16(widthLost*12);
	}
	
	private void Start()
	{
		// Rounds to one decimal place: at ratio 0.75, 7.875 times 10 is 78.75, which rounds to 79,
		// so readerWidth is 7.9.
		readerWidth = (Mathf.Round((10.5f * ratio) * 10)/10);
	}
	
	private void CheckResolution()
	{
		int width = Screen.width;
		int height = Screen.height;
		
		ratio = (float)width/(float)height;
		// Scales with the ratio, giving -3.4125 at 0.75, so wider screens push the border further
		// left.
		leftBorder = -(ratio*4.55f);
	}
	
	public static void AlignBorderObjects()
	{
		// Unity's bool conversion skips objects that are unassigned or destroyed.
		if(readerBackButton)
		{
			// Ratios of 0.5 or below match no branch and leave the object where it is. Every ratio
			// from 0.7 upward, landscape included, uses the widest position.
			if(ratio > 0.5f && ratio < 0.64f)
			{
				readerBackButton.transform.localPosition =
					new Vector3(-1.91f, 3.57f, -3);
			}
			else if(ratio >= 0.64f && ratio < 0.7f)
			{
				readerBackButton.transform.localPosition =
					new Vector3(-2.28f, 3.57f, -3);
			}
			else if(ratio >= 0.7f)
			{
				readerBackButton.transform.localPosition =
					new Vector3(-2.57f, 3.57f, -3);
			}
		}
		
		if(catBackButton)
		{
			if(ratio > 0.5f && ratio < 0.64f)
			{
				catBackButton.transform.localPosition =
					new Vector3(-2.46f, 4.60f, -1f);
			}
			else if(ratio >= 0.64f && ratio < 0.7f)
			{
				catBackButton.transform.localPosition =
					new Vector3(-2.93f, 4.60f, -1f);
			}
			else if(ratio >= 0.7f)
			{
				catBackButton.transform.localPosition =
					new Vector3(-3.31f, 4.60f, -1f);
			}
		}
		if(catSearch)
		{
			if(ratio > 0.5f && ratio < 0.64f)
			{
				catSearch.transform.localPosition =
					new Vector3(2.46f, 4.60f, -1f);
			}
			else if(ratio >= 0.64f && ratio < 0.7f)
			{
				catSearch.transform.localPosition =
					new Vector3(2.93f, 4.60f, -1f);
			}
			else if(ratio >= 0.7f)
			{
				catSearch.transform.localPosition =
					new Vector3(3.31f, 4.60f, -1f);
			}
		}
		if(quizBackButton)
		{
			if(ratio > 0.5f && ratio < 0.64f)
			{
				quizBackButton.transform.localPosition =
					new Vector3(-2.46f, 4.60f, -1f);
			}
			else if(ratio >= 0.64f && ratio < 0.7f)
			{
				quizBackButton.transform.localPosition =
					new Vector3(-2.93f, 4.60f, -1f);
			}
			else if(ratio >= 0.7f)
			{
				quizBackButton.transform.localPosition =
					new Vector3(-3.31f, 4.60f, -1f);
			}
		}
		
		if(quizBackButtonBox)
		{
			if(ratio > 0.5f && ratio < 0.64f)
			{
				quizBackButtonBox.transform.localPosition =
					new Vector3(-2.46f, 4.60f, -1f);
			}
			else if(ratio >= 0.64f && ratio < 0.7f)
			{
				quizBackButtonBox.transform.localPosition =
					new Vector3(-2.93f, 4.60f, -1f);
			}
			else if(ratio >= 0.7f)
			{
				quizBackButtonBox.transform.localPosition =
					new Vector3(-3.31f, 4.60f, -1f);
			}
		}
		
		if(quizHelpButton)
		{
			if(ratio > 0.5f && ratio < 0.64f)
			{
				quizHelpButton.transform.localPosition =
					new Vector3(2.46f, -4.60f, -1f);
			}
			else if(ratio >= 0.64f && ratio < 0.7f)
			{
				quizHelpButton.transform.localPosition =
					new Vector3(2.93f, -4.60f, -1f);
			}
			else if(ratio >= 0.7f)
			{
				quizHelpButton.transform.localPosition =
					new Vector3(3.31f, -4.60f, -1f);
			}
		}
		
		if(quizHelpBox)
		{
			if(ratio > 0.5f && ratio < 0.64f)
			{
				quizHelpBox.transform.localPosition =
					new Vector3(0.46f, -2.60f, -1f);
			}
			else if(ratio >= 0.64f && ratio < 0.7f)
			{
				quizHelpBox.transform.localPosition =
					new Vector3(0.93f, -2.60f, -1f);
			}
			else if(ratio >= 0.7f)
			{
				quizHelpBox.transform.localPosition =
					new Vector3(1.31f, -2.60f, -1f);
			}
		}
		if(quizHelpText)
		{
			if(ratio > 0.5f && ratio < 0.64f)
			{
				quizHelpText.transform.localPosition =
					new Vector3(0.46f, -0.9f, -1f);
			}
			else if(ratio >= 0.64f && ratio < 0.7f)
			{
				quizHelpText.transform.localPosition =
					new Vector3(0.93f, -0.9f, -1f);
			}
			else if(ratio >= 0.7f)
			{
				quizHelpText.transform.localPosition =
					new Vector3(1.31f, -0.9f, -1f);
			}
		}
	}
}
