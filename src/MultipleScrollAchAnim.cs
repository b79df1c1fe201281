/*
 * Gives every sprite in AnimSprite and every TextMesh in AnimText one shared alpha, taken from
 * this object's own distance to OriginPosObj on x, on z or on the x–z plane, as XY_Change picks.
 */
using UnityEngine;

public class MultipleScrollAchAnim : MonoBehaviour {

	public tk2dSprite[] AnimSprite;
	public TextMesh[] AnimText;
	public GameObject OriginPosObj;
	private float Ach;
	public float Percentage = 150;
	/* XY_Change == 0:のとき transform.position.xを参照  通常使用時はこれ。
	 * XY_Change == 1:のとき transform.position.zを参照  
	 * XY_Change == 2:のとき transform.position.xとzを参照  */ 
	public int XY_Change;
	private float Distanse;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		switch (XY_Change) {
		case 0:
			Distanse = Vector2.Distance (new Vector2 (transform.position.x, 0), new Vector2 (OriginPosObj.transform.transform.position.x, 0));
			break;
		case 1:
			Distanse = Vector2.Distance (new Vector2 (0, transform.position.z), new Vector2 (0, OriginPosObj.transform.transform.position.z));
			break;
		case 2:
			Distanse = Vector2.Distance (new Vector2 (transform.position.x, transform.position.z), new Vector2 (OriginPosObj.transform.position.x, OriginPosObj.transform.position.z));
			break;
		}
		if (AnimSprite.Length != 0) {
			// Walks from the last element down to index 0, so i - 1 stays in range.
			for (int i = AnimSprite.Length; i > 0; i--) {
				AnimSprite [i - 1].color = new Color (255, 255, 255, Ach);
			}
		}

		if (AnimText.Length != 0) {
			for (int i = AnimText.Length; i > 0; i--) {
				AnimText [i - 1].color = new Color (255, 255, 255, Ach);
			}
		}

		// Computed after the colours are set, so each frame shows the previous frame's alpha,
		// which starts at 0. Distance 30 with Percentage 150 gives 0.8.
		Ach = 1f - Distanse / Percentage;
	}
 }
