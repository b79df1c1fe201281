/*
 * Fades TargetSprite by how far MasterObject is from OriginPosObj, measured on x, on z or on the
 * x–z plane, as XY_Change picks.
 */
using UnityEngine;

public class MasterScrollAchAnim : MonoBehaviour {
	public tk2dSprite TargetSprite;
	public GameObject OriginPosObj;
	public GameObject MasterObject;
	private float Ach;
	public float Percentage = 150;

	/* XY_Change == 0:のとき transform.position.xを参照  通常使用時はこれ。
	 * XY_Change == 1:のとき transform.position.zを参照  
	 * XY_Change == 2:のとき transform.position.xとzを参照  */ 
	public int XY_Change;
	private float Distanse;

	// Update is called once per frame
	void Update () {
		switch (XY_Change) {
		case 0:
			Distanse = Vector2.Distance (new Vector2 (MasterObject.transform.position.x, 0), new Vector2 (OriginPosObj.transform.transform.position.x, 0));
			break;
		case 1:
			Distanse = Vector2.Distance (new Vector2 (0, MasterObject.transform.position.z), new Vector2 (0, OriginPosObj.transform.transform.position.z));
			break;
		case 2:
			Distanse = Vector2.Distance (new Vector2 (MasterObject.transform.position.x, MasterObject.transform.position.z), new Vector2 (OriginPosObj.transform.position.x, OriginPosObj.transform.position.z));
			break;
		}
		TargetSprite.color = new Color (255, 255, 255, Ach);
		// Alpha falls linearly: distance 75 with Percentage 150 gives 0.5, and past 150 it goes
		// negative. The new value is only applied on the next frame, because the colour is set
		// first.
		Ach = 1f - Distanse / Percentage;
	}
}
