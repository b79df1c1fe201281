/*
 * Sets ChallengeMaster.BlackBallHit when this object collides with an object named like
 * BallObj[0].
 */
using UnityEngine;

public class BlackBallHit : MonoBehaviour {
	public ChallengeMaster ChallengeMaster;

	void OnCollisionEnter(Collision HitObj)
	{
		if(HitObj.transform.gameObject.name == ChallengeMaster.BallObj [0].gameObject.name){
			
			ChallengeMaster.BlackBallHit = true;
		}
	}
}
