/*
 * Scales this object uniformly by its x-y distance from OriginPosObj, using 1 - distance /
 * Percentage clamped to 0.25 through 1. With Percentage 150, a distance of 75 gives 0.5, and any
 * distance beyond 112.5 stays at 0.25.
 */
using UnityEngine;

public class ScrollSizeAnim : MonoBehaviour {

	public GameObject OriginPosObj;							// 距離を測る対象
	private float Size;										// 計算後の変数
	private float Distanse;									// 距離
	public  float Percentage = 150f;						// 判断基準距離

	void Update () {
		Distanse = Vector2.Distance(new Vector2(this.transform.position.x, this.transform.position.y), new Vector2(OriginPosObj.transform.transform.position.x, OriginPosObj.transform.transform.position.y));
		Size = 1.0f - Distanse / Percentage;

		// 最大値
		if (Size > 1) {
			Size = 1;
		} else if (Size < 0.25f) {
			Size = 0.25f;		// 最小値
		}
		// スケールに渡す
		this.transform.localScale = new Vector3(Size,Size,Size);
	}
}
