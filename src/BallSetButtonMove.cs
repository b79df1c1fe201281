/*
 * Each frame, places this object at DummySetBall's position with a Correction offset: x moves away
 * from zero, y rises, z moves toward zero. For example, x=5, z=5 and Correction 2 give 7 and 3.
 */
using UnityEngine;

///
/// すごくどうでも良い処理だけど8ボールを置く場所にいつでも立ってくれるスクリプト
/// 

public class BallSetButtonMove : MonoBehaviour {
	
	public GameObject DummySetBall;

	public float Correction;

	public float Speed = 9;

	void Start () {
	}
	
	void Update () {
		
		transform.position = new UnityEngine.Vector3(DummySetBall.transform.position.x + (Correction * (DummySetBall.transform.position.x > 0 ? 1 : -1)),
													 DummySetBall.transform.position.y+Correction,
													 DummySetBall.transform.position.z + (Correction * (DummySetBall.transform.position.z > 0 ? -1 : 1)));
	}
}
