/*
 * Plays a one-shot star entrance driven by AnimState, one step per frame. The star appears
 * transparent at MaxSize, shrinks by ResizePoint each frame while fading in, then snaps to MinSize
 * at full opacity. It then grows by half of ResizePoint each frame up to scale 1 and sets AnimEnd.
 * State 3 has no case, so nothing more happens.
 */
using UnityEngine;

public class SterReSizeAnim : MonoBehaviour 
{
	int AnimState = 0;
	public tk2dSprite SterObj;										// 星オブジェクト
	public float ResizePoint = 1.5f;								// 1段階目のサイズ
	public float MaxSize = 5;										// 最大サイズ
	public float MinSize = 0.7f;									// 最小サイズ
	public bool AnimEnd = false;

	void Start () 
	{
	}

	void Update () 
	{
		switch ( AnimState ) 
		{
			case 0:
				SterObj.gameObject.transform.localScale = new Vector3(MaxSize, MaxSize, MaxSize);
				SterObj.color = new Color (256, 256, 256, 0);
				SterObj.gameObject.SetActive(true);
				AnimState = 1;
			break;
			case 1:
				// 計算後サイズ
				float SterMaxSize = SterObj.gameObject.transform.localScale.x - ResizePoint;
				// アルファ値計算
				float SterColor = (SterMaxSize / MaxSize * 100) / 100;
				// Alpha is 1 - size / MaxSize. With defaults the scale goes 5, 3.5 (alpha 0.3),
				// 2.0 (0.6), then 0.5, which is below MinSize 0.7 and is clamped.
				SterObj.color = new Color (256, 256, 256, 1 - SterColor);
				// サイズ代入
				SterObj.gameObject.transform.localScale =  new Vector3(SterMaxSize, SterMaxSize, SterMaxSize);
				if (SterObj.gameObject.transform.localScale.x <= MinSize) {
					SterObj.color = new Color (256, 256, 256, 1);
					SterObj.gameObject.transform.localScale = new Vector3(MinSize, MinSize, MinSize);
					AnimState = 2;
				}
			break;
			
			// 少し遅く
			case 2:
				// Steps are per frame, not per second: from 0.7, one step of 0.75 reaches 1.45, so
				// with defaults this state ends on its first frame at scale 1.
				float SterNormalSize = SterObj.gameObject.transform.localScale.x + (ResizePoint / 2);
				SterObj.gameObject.transform.localScale = new Vector3(SterNormalSize, SterNormalSize, SterNormalSize);
				if (SterObj.gameObject.transform.localScale.x >= 1) {
					SterObj.color = new Color (256, 256, 256, 1);
					SterObj.gameObject.transform.localScale = new Vector3(1, 1, 1);
					AnimState = 3;
					AnimEnd = true;
				}
				break;
		}
	}
}
