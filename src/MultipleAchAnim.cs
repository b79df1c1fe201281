using UnityEngine;

/// <summary>
/// AchSpriteAnim over several sprites and texts: AchSpriteAnim fades its sprite in, holds while
/// playing SE once and fades out; the other sprites and texts follow its alpha. ProcessingCompletion
/// is AchSpriteAnim's, so it stays true until the next Initialization.
/// </summary>
public class MultipleAchAnim : MonoBehaviour {
	public AchSpriteAnim AchSpriteAnim;
	public tk2dSprite[] AnimSprite;
	public TextMesh[] AnimText;

	public bool ProcessingCompletion {
		get { return AchSpriteAnim.ProcessingCompletion; }
		set { AchSpriteAnim.ProcessingCompletion = value; }
	}

	void Update () {
		float Ach = AchSpriteAnim.MySprite.color.a;
		for (int i = AnimSprite.Length; i > 0; i--) {
			AnimSprite[i - 1].color = new Color(255, 255, 255, Ach);
		}
		for (int i = AnimText.Length; i > 0; i--) {
			AnimText[i - 1].color = new Color(255, 255, 255, Ach);
		}
	}

	public void Initialization () {
		gameObject.SetActive(true);
		AchSpriteAnim.Initialization();
	}
}
