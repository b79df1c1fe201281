/*
 * Glides this object toward target each frame, covering EASING × deltaTime of the remaining
 * offset. It can grow its tk2dSprite scale, and it sets ArrivalFlg when it is within
 * ArrivalThreshold of the target in both X and Y.
 */
using UnityEngine;

public class Splitemove : MonoBehaviour {

	public GameObject target;  //対象となるオブジェクトを入れれるように変数を作る
	public float EASING = 2.0f;	//減速率
	public Vector3 SpriteSize = new Vector3(0.01f , 0.01f , 0.00f);//サイズ変更分
	public float ArrivalThreshold = 0.5f;//到着の猶予
	private GameObject targetLog;

	public bool ArrivalFlg;//到着のフラグ
	public bool SizeChange;
	public float Movetime = 270;//移動時間


	void Start () {
		ArrivalFlg = false;
	}

	/// <summary>
	/// Stops the growth and marks arrival, but the next Update recomputes ArrivalFlg from the
	/// position.
	/// </summary>
	void animationEnd(){
				SizeChange = false;
				ArrivalFlg = true;
	}

	void Update () {
			
		Vector3 SubVec = target.transform.position - transform.position;		//対象から自分への差分ベクトル
		// Example: 10 units away with EASING 2 and deltaTime 0.016, the object moves 0.32. Steps
		// shrink as it closes in, and while EASING × deltaTime stays below 1 it never passes the
		// target.
		Vector3 distance = SubVec * EASING;									//差分に減速率を掛けた距離
		transform.position += distance * Time.deltaTime;						//現在位置に距離を足すことで移動する

		//スケールを変化させる
		if (SizeChange) {
			// Growth adds SpriteSize every frame while SizeChange is on. Without a tk2dSprite, the
			// exception turns SizeChange off.
			try {
			
					GetComponent<tk2dSprite> ().scale += SpriteSize;
			
			} catch {
				SizeChange = false ;
			}
		}

		// Arrival needs both X and Y within the threshold and ignores Z. Reaching it also stops
		// growth and records the target in targetLog.
		if ((transform.position.x <= target.transform.position.x + ArrivalThreshold) && (transform.position.x >= target.transform.position.x - ArrivalThreshold)) {
			if ((transform.position.y <= target.transform.position.y + ArrivalThreshold) && (transform.position.y >= target.transform.position.y - ArrivalThreshold)) {
				targetLog = target;
				SizeChange = false;
				ArrivalFlg = true;
			} else
				ArrivalFlg = false;
		} else
			ArrivalFlg = false;
	}
}
