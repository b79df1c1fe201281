/*
 * Acts as the respot probe for NineBallRules. While it overlaps a ball it steps forward in z, and
 * once it has not moved across a 0.8-second window it sets BallGroundOKFlg.
 */
using UnityEngine;

public class NineBallSet : MonoBehaviour {
	public NineBallRules NineBallRules;
	public bool ScanStart;
	public float ElapsedFrame;
	public Vector3 Distance;
	Vector3 oldpos;
	void  OnTriggerStay (Collider HitObj){
		// Pushes the probe 3 units along z on every physics step in which it touches a Ball-tagged
		// collider.
		if (HitObj.gameObject.tag == "Ball"){
			transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z+3);

		}
		Debug.Log("NineBallRules.BallGroundOKFlg:" + NineBallRules.BallGroundOKFlg);
	}

void Update () {

    // Distance is the movement since the last check, 0.8 s ago; movement happens in OnTriggerStay.
    ElapsedFrame += Time.deltaTime;
 
    if (ElapsedFrame >= 0.8) {
        Distance = transform.position - oldpos;
        oldpos = transform.position;
 
        ElapsedFrame = 0;
 		
        if(Distance == new Vector3(0,0,0)){
        	NineBallRules.BallGroundOKFlg = true;
        }
    }	
}
}
