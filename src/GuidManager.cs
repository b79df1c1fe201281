/*
 * Draws the aim guide each frame as a two-point line from the cue ball to where a ray along this
 * object's forward direction first hits; when nothing is hit, the end point keeps its previous
 * value.
 */
using UnityEngine;

public class GuidManager : MonoBehaviour {
	
	public LineRenderer guidLine;				//ボールの軌道.
	public BallTouchManager TouchManager;		//ビヘイビアのタッチマネージャー.
	public GameObject ShotBall;					//手玉オブジェクト.
	public RaycastHit raycastHit;				//レイの判定.
	public Vector3 hitPos;						//レイが当たった座標のVectir3.
	public Vector3 LineVec;
	
	
	void Update () {
		guidLine.SetPosition (0, ShotBall.transform.position);	//レイの親オブジェクトの座標0番目に手玉の座標を.
		if(Physics.Raycast(ShotBall.transform.position, transform.forward, out raycastHit, Mathf.Infinity)){
			hitPos = raycastHit.point;					//レイがどこか当たった所の座標.
			guidLine.SetPosition(1, hitPos);			//レイの親オブジェクトの座標1番目にヒットした座標を代入.
		}
	}
}
