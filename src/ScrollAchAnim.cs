/*
 * Fades TargetSprite by its distance from OriginPosObj, measured along x, along z or in the x-z
 * plane depending on XY_Change. Alpha is 1 - distance / Percentage with no clamp: with 150, a
 * distance of 75 gives 0.5, and anything past 150 gives a negative alpha.
 */
using UnityEngine;

public class ScrollAchAnim : MonoBehaviour {

	public tk2dSprite TargetSprite;							// 対象スプライト
	public GameObject OriginPosObj;							// 距離を測る対象
	public int XY_Change;									// X軸、Z軸どちらの差で判断するか（0 : X軸、 1: Z軸 2: それぞれ）
	private float Ach;										// 計算後の変数
	private float Distanse;									// 距離
	public  float Percentage = 150f;						// 判断基準距離

	void Start () {
	}

	void Update () {

		// Any XY_Change other than 0, 1 or 2 leaves Distanse at its last value.
		switch (XY_Change) {
			case 0:
				Distanse = Vector2.Distance(new Vector2(this.transform.position.x, 0), new Vector2(OriginPosObj.transform.transform.position.x, 0));
			break;
			case 1:
				Distanse = Vector2.Distance(new Vector2(0, this.transform.position.z), new Vector2(0, OriginPosObj.transform.transform.position.z));
			break;
			case 2:
				Distanse = Vector2.Distance(new Vector2(this.transform.position.x, this.transform.position.z), new Vector2(OriginPosObj.transform.transform.position.x, OriginPosObj.transform.transform.position.z));
			break;
		}
		// 計算式　1 - 対象物の位置距離 / 判断基準距離
		Ach = 1.0f - Distanse / Percentage;
		// α値だけ操作できればいいので、各数値はそのままで、α値だけ変更する
		TargetSprite.color = new Color (TargetSprite.color.r, TargetSprite.color.g, TargetSprite.color.b, Ach);
	}
}
