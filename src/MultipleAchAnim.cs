using UnityEngine;

/// <summary>
/// AchSpriteAnim over several sprites and texts: fades them in, holds while playing SE once, fades
/// out, then disables itself. ProcessingCompletion stays true until the next Initialization.
/// </summary>
public class MultipleAchAnim : MonoBehaviour {
	public tk2dSprite[] AnimSprite;
	public TextMesh[] AnimText;
	public bool ProcessingCompletion;
	private float Ach;
	private float timer;
	public float TimeLimit = 0.8f;
	public float TransmissionRate = 0.15f;
	public AudioClip SE;
	public bool SeShot;

	public int State = 3;//Initializationで0になり実行される。

	void Update () {
		switch (State) {
		case 0:
			SetAlpha(Ach);
			Ach += TransmissionRate;
			if (Ach >= 1.5f) {
				State = 1;
			}
			break;
		case 1:
			timer = timer + Time.deltaTime;
			if (!SeShot) {
				audio.PlayOneShot(SE);
				SeShot = true;
			}
			if (timer >= TimeLimit) {
				State = 2;
			}
			break;
		case 2:
			SetAlpha(Ach);
			Ach -= TransmissionRate;
			if (Ach <= -1f) {
				ProcessingCompletion = true;
				State = 3;
			}
			break;
		case 3:
			gameObject.SetActive(false);
			break;
		}
	}

	private void SetAlpha (float alpha) {
		for (int i = AnimSprite.Length; i > 0; i--) {
			AnimSprite[i - 1].color = new Color(255, 255, 255, alpha);
		}
		for (int i = AnimText.Length; i > 0; i--) {
			AnimText[i - 1].color = new Color(255, 255, 255, alpha);
		}
	}

	public void Initialization () {
		SeShot = false;
		gameObject.SetActive(true);
		Ach = 0;
		timer = 0;
		ProcessingCompletion = false;
		State = 0;
	}
}
