using UnityEngine;

/// <summary>
/// Blinks its sprite while enabled, to draw the eye to the OK button.
/// </summary>
public class PlayerIconAch : MonoBehaviour {
	public tk2dSprite MySprite;
	public float TransmissionRate = 0.05f;
	public float MinAch = 0.3f;
	private float Ach = 1;
	private float direction = -1;

	void Update () {
		Ach += TransmissionRate * direction;
		if (Ach <= MinAch || Ach >= 1) {
			Ach = Mathf.Clamp(Ach, MinAch, 1);
			direction = -direction;
		}
		MySprite.color = new Color(255, 255, 255, Ach);
	}
}
