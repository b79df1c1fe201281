using UnityEngine;

/// <summary>
/// Full-screen dimmer. Initialization(0, alpha) fades in from alpha to MaxAlpha, Initialization(1,
/// alpha) fades out from alpha to 0 and hides; ProcessingCompletion turns true at the end.
/// </summary>
public class ResultFade : MonoBehaviour {
	public tk2dSprite FadeSprite;
	public float MaxAlpha = 0.7f;								//フェードイン後の濃さ
	public float TransmissionRate = 0.05f;						//1フレームの変化量
	public bool ProcessingCompletion;
	private int Mode;
	private float Ach;

	void Update () {
		if (ProcessingCompletion) {
			return;
		}
		if (Mode == 0) {
			Ach = Mathf.Min(Ach + TransmissionRate, MaxAlpha);
		} else {
			Ach = Mathf.Max(Ach - TransmissionRate, 0);
		}
		FadeSprite.color = new Color(0, 0, 0, Ach);
		if ((Mode == 0 && Ach >= MaxAlpha) || (Mode == 1 && Ach <= 0)) {
			ProcessingCompletion = true;
			if (Mode == 1) {
				gameObject.SetActive(false);
			}
		}
	}

	public void Initialization (int mode, float alpha) {
		gameObject.SetActive(true);
		Mode = mode;
		Ach = alpha;
		FadeSprite.color = new Color(0, 0, 0, Ach);
		ProcessingCompletion = false;
	}
}
