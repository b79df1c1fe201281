/*
 * Shows text on a TextMesh, setting its content, line spacing and anchor through SetText, and
 * hides its GameObject on Close.
 */
using UnityEngine;

public class ChallengeSelectDialog : MonoBehaviour {

	public TextMesh dialogText;
	
	
	bool isTween = false;
	void Start () 
	{
	}

	void Open()
	{
	}

	void Close()
	{
		gameObject.SetActive(false);
	}

	void TweenEnd()
	{
	}
	
	/// <summary>
	/// When no anchor is passed, the text is centred both ways.
	/// </summary>
	public void SetText(string str,int lineSpace, TextAnchor textAnchor = TextAnchor.MiddleCenter)
	{
		dialogText.text = str;
		
		dialogText.lineSpacing = lineSpace;
		dialogText.anchor = textAnchor;
	}
}
