using UnityEngine;

public class BallWakeUp : MonoBehaviour {
	ChallengeProduction ChallngeSc;
	// Use this for initialization
	void Start () {
		// If GameMaster or its ChallengeProduction is missing, the component removes itself
		// instead of failing every frame.
		try{
			ChallngeSc = GameObject.Find ("GameMaster").GetComponent<ChallengeProduction>();
		}catch
		{
			Debug.Log ("GameMasterオブジェクトありませんでした");
			Destroy(this);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// At GameState 4 the body is woken once, then the component removes itself, so this check
		// runs no further.
		if(ChallngeSc.GameState == 4)
		{
			rigidbody.WakeUp ();
			Destroy (this);
		}
	}
}
