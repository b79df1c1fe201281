using UnityEngine;

/// <summary>
/// Shows a button's on or off sprite by ButtonOnFlg.
/// </summary>
public class ButtonSpriteChange : MonoBehaviour {
	public bool ButtonOnFlg;
	public tk2dSprite ButtonSprite;
	public string OnSprite;
	public string OffSprite;

	void Update () {
		string spriteName = ButtonOnFlg ? OnSprite : OffSprite;
		if (ButtonSprite.GetTextureName() != spriteName) {
			ButtonSprite.SetSprite(spriteName);
		}
	}
}
