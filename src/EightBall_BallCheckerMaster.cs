/*
 * Each frame, while EightBallRules.OpenTarget is false, the on-screen ball checker matching the
 * current player's group type is shown. Once that player's GroupAllPocketInTurnCnt reaches 1, both
 * group checkers are replaced by the eight-ball sprite. The sprites of pocketed balls are then
 * dimmed to quarter alpha.
 */
using UnityEngine;

public class EightBall_BallCheckerMaster : MonoBehaviour {

	public GameMaster GameMaster;

	public GameObject EightBall_LowBallChecker;
	/// <summary>
	/// Paired by index with LowBall_Sprite, and likewise for the high arrays, for dimming.
	/// </summary>
	public BallManager[] LowBall_BallManager = new BallManager[7]; 
	public tk2dSprite[] LowBall_Sprite = new tk2dSprite[7]; 
	public GameObject EightBall_HightBallChecker;
	public BallManager[] HightBall_BallManager = new BallManager[7]; 
	public tk2dSprite[] HightBall_Sprite = new tk2dSprite[7]; 
	public tk2dSprite EightBall_Sprite;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// While OpenTarget is true, the checkers keep whatever state they last had.
		if (GameMaster.EightBallRules.OpenTarget == false) {
			switch (GameMaster.CurrentPlayer) {
			case 1:
				// Group type 0 shows the low checker, and any other value shows the high checker.
				if (GameMaster.EightBallRules.RealtimeNotLifeObjSearch.TargetBallType [0] == 0) {
					if (GameMaster.EightBallRules.GroupAllPocketInTurnCnt [GameMaster.CurrentPlayer - 1] >= 1) {
						EightBall_LowBallChecker.SetActive (false);
						EightBall_HightBallChecker.SetActive (false);
						EightBall_Sprite.gameObject.SetActive (true);
					} else {
						EightBall_LowBallChecker.SetActive (true);
						EightBall_HightBallChecker.SetActive (false);
						EightBall_Sprite.gameObject.SetActive (false);
					}
				} else {
					if (GameMaster.EightBallRules.GroupAllPocketInTurnCnt [GameMaster.CurrentPlayer - 1] >= 1) {
						EightBall_LowBallChecker.SetActive (false);
						EightBall_HightBallChecker.SetActive (false);
						EightBall_Sprite.gameObject.SetActive (true);
					} else {
						EightBall_LowBallChecker.SetActive (false);
						EightBall_HightBallChecker.SetActive (true);
						EightBall_Sprite.gameObject.SetActive (false);
					}
				}
				break;
			case 2:
				if (GameMaster.EightBallRules.RealtimeNotLifeObjSearch.TargetBallType [1] == 0) {
					if (GameMaster.EightBallRules.GroupAllPocketInTurnCnt [GameMaster.CurrentPlayer - 1] >= 1) {
						EightBall_LowBallChecker.SetActive (false);
						EightBall_HightBallChecker.SetActive (false);
						EightBall_Sprite.gameObject.SetActive (true);
					} else {
						EightBall_LowBallChecker.SetActive (true);
						EightBall_HightBallChecker.SetActive (false);
						EightBall_Sprite.gameObject.SetActive (false);
					}
				} else {
					if (GameMaster.EightBallRules.GroupAllPocketInTurnCnt [GameMaster.CurrentPlayer - 1] >= 1) {
						EightBall_LowBallChecker.SetActive (false);
						EightBall_HightBallChecker.SetActive (false);
						EightBall_Sprite.gameObject.SetActive (true);
					} else {
						EightBall_LowBallChecker.SetActive (false);
						EightBall_HightBallChecker.SetActive (true);
						EightBall_Sprite.gameObject.SetActive (false);
					}
				}
				break;
			}



			//------------------
			//透明設定
			if (GameMaster.EightBallRules.GroupAllPocketInTurnCnt [GameMaster.CurrentPlayer - 1] >= 1) {
				if (!GameMaster.BallManager [8].LifeFlg) {
					// Vector4 converts to Color here; alpha 0.25 marks a pocketed ball, and
					// nothing in this file restores it.
					EightBall_Sprite.color = new Vector4 (255, 255, 255, 0.25f);
				}
			} else {
				// Both groups are dimmed regardless of which group the current player owns.
				for (int i = 6; i >= 0; i--) {
					if (!LowBall_BallManager [i].LifeFlg) {
						LowBall_Sprite [i].color = new Vector4 (255, 255, 255, 0.25f);
					}
				}
				for (int i = 6; i >= 0; i--) {
					if (!HightBall_BallManager [i].LifeFlg) {
						HightBall_Sprite [i].color = new Vector4 (255, 255, 255, 0.25f);
					}
				}
			}

		}

	}
}
