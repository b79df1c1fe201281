/*
 * Setting AnimState to 1 raises the sprite's alpha by AchPoint each frame; at alpha 1 it enables
 * the button and stops in state 2.
 */
using UnityEngine;

public class ButtonAchAnim : MonoBehaviour {
	public tk2dButton tk2dButton;
	public tk2dSprite tk2dSprite;
	public int AnimState;
	private float Ach;
	public float AchPoint = 0.15f;
	private bool AnimEnd;
	
	// Update is called once per frame
	void Update () {
		switch (AnimState) {
		case 1:
			Ach += AchPoint;
			tk2dSprite.color = new Color (256, 256, 256, Ach);
			if (Ach >= 1) {
				tk2dButton.enabled = true;
				AnimState = 2;
			}
			break;
		
		}
	}
}
