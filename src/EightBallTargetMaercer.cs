/*
 * Each frame, once RealtimeNotLifeObjSearch reports SetEnd, the current player's group type is
 * copied into TargetDisplayState, and marker renderers are placed over the balls that player still
 * has to pocket. Type 0 checks and tracks BallObj entries 1 to 7, and type 1 the last seven
 * entries. When all seven are pocketed and the player's GroupAllPocketInTurnCnt is at least 1,
 * marker 0 alone is moved onto BallObj[8]. The two public check methods run the same pocket scans
 * for callers and can latch the matching flag to true.
 */
using UnityEngine;

public class EightBallTargetMaercer : MonoBehaviour {

	public GameMaster GameMaster;

	/// <summary>
	/// Seven marker renderers; in the low path marker i tracks BallObj[i + 1], and marker 0 is
	/// reused for BallObj[8] once the group is cleared.
	/// </summary>
	public MeshRenderer[] BallTarget_Rend = new MeshRenderer[7];
	/// <summary>
	/// 0 selects the low path and 1 the high path; any other value leaves the markers unchanged.
	/// </summary>
	public int TargetDisplayState;

	public RealtimeNotLifeObjSearch RealtimeNotLifeObjSearch;//ゲーム開始後、右上球を固定するとき用

	public bool AllPocketIn_Hight;
	public bool AllPocketIn_Low;
	/// <summary>
	/// Mirrors whichever of the two group flags the latest scan in TargetDisplay wrote.
	/// </summary>
	public bool AllPocketIn;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		// A CurrentPlayer other than 1 or 2 keeps the previous TargetDisplayState.
		if (RealtimeNotLifeObjSearch.SetEnd) {
			switch (GameMaster.CurrentPlayer) {
			case 1:
				TargetDisplayState = RealtimeNotLifeObjSearch.TargetBallType [0];
				break;
			case 2:
				TargetDisplayState = RealtimeNotLifeObjSearch.TargetBallType [1];
				break;
			}

			TargetDisplay ();
		}
		
	}

	void TargetDisplay(){
		switch(TargetDisplayState){
		case 0:
			if (GameMaster.ShotFlg) {
				AllPocketIn_Low = false;
				// Walks BallObj[7] down to BallObj[1]; setting i to 0 ends the loop at the first
				// live ball, so the flag ends true only when all seven are pocketed.
				for (int i = 6; i >= 0; i--) {
					if (GameMaster.BallObj [i + 1].GetComponent<BallManager> ().LifeFlg) {
						AllPocketIn_Low = false;
						AllPocketIn = AllPocketIn_Low;
						i = 0;
					} else {
						AllPocketIn_Low = true;
						AllPocketIn = AllPocketIn_Low;
					}
				}


				if (!AllPocketIn_Low) {
					// Marker 0 tracks BallObj[1] and marker 6 tracks BallObj[7].
					for (int i = BallTarget_Rend.Length - 1; i >= 0; i--) {
						if (!BallTarget_Rend [i].enabled) {
							BallTarget_Rend [i].enabled = true;
						}
						BallTarget_Rend [i].gameObject.transform.position = GameMaster.BallObj [i + 1].transform.position;
					}
				} else {if (GameMaster.EightBallRules.GroupAllPocketInTurnCnt[GameMaster.CurrentPlayer-1]>= 1) {

						// Markers 1 to 6 are hidden so that marker 0 can stand for the eight ball
						// alone.
						for (int i = 1; i <= BallTarget_Rend.Length - 1; i++) {
							BallTarget_Rend [i].enabled = false;
						}

						if (GameMaster.ShotFlg) {
							BallTarget_Rend [0].enabled = true;
							BallTarget_Rend [0].gameObject.transform.position = GameMaster.BallObj [8].transform.position;	



						} else {
							BallTarget_Rend [0].enabled = false;
							BallTarget_Rend [0].gameObject.transform.position = GameMaster.BallObj [8].transform.position;
						}
					}
				}


			} else {
				// While ShotFlg is false, every marker is hidden.
				for (int i = BallTarget_Rend.Length - 1; i >= 0; i--) {
					if (BallTarget_Rend [i].enabled) {
						BallTarget_Rend [i].enabled = false;
					}
				}
			}

			break;
		case 1:



			AllPocketIn_Hight = false;
			// The index moves down only past pocketed balls; with 16 entries it checks 15 down to
			// 9. Unlike case 0, this scan runs whether or not ShotFlg is set.
			int HightBallCnt = GameMaster.BallObj.Length - 1;
			for (int i = 6; i >= 0; i--) {
				if (GameMaster.BallObj [HightBallCnt].GetComponent<BallManager> ().LifeFlg) {
					AllPocketIn_Hight = false;
					AllPocketIn = AllPocketIn_Hight;
					i = 0;
				} else {
					AllPocketIn_Hight = true;
					AllPocketIn = AllPocketIn_Hight;
					HightBallCnt--;
				}
			}

			//---------------------------
			//ここから表示切り替え部分
			if (!AllPocketIn_Hight) {
				if (GameMaster.ShotFlg) {

					// Reset so that marker 6 lands on the last entry and marker 0 on Length - 7.
					HightBallCnt = GameMaster.BallObj.Length - 1;
					for (int i = BallTarget_Rend.Length - 1; i >= 0; i--) {
						if (!BallTarget_Rend [i].enabled) {
							BallTarget_Rend [i].enabled = true;
						}
						BallTarget_Rend [i].gameObject.transform.position = GameMaster.BallObj [HightBallCnt].transform.position;
						HightBallCnt--;
					}
			
				} else {
					for (int i = BallTarget_Rend.Length - 1; i >= 0; i--) {
						if (BallTarget_Rend [i].enabled) {
							BallTarget_Rend [i].enabled = false;
						}
					}
				}

			} else {if (GameMaster.EightBallRules.GroupAllPocketInTurnCnt[GameMaster.CurrentPlayer-1]>= 1) {

					// Same eight-ball handling as the low path.
					for (int i = 1; i <= BallTarget_Rend.Length - 1; i++) {
						BallTarget_Rend [i].enabled = false;
					}

					if (GameMaster.ShotFlg) {
						BallTarget_Rend [0].enabled = true;
						BallTarget_Rend [0].gameObject.transform.position = GameMaster.BallObj [8].transform.position;	



					} else {
						BallTarget_Rend [0].enabled = false;
						BallTarget_Rend [0].gameObject.transform.position = GameMaster.BallObj [8].transform.position;
					}
				}
			}
			//--------------------------------------
			break;
		}
	}


	/// <summary>
	/// Returns whether BallObj[1] to BallObj[7] are all pocketed. It can set AllPocketIn_Low to
	/// true but never clears it, so the field may stay true after this returns false.
	/// </summary>
	public bool AllPocketIn_LowCheck(){
		bool AllPocketInCheck = false;

		for (int i = 6; i >= 0; i--) {
			if (GameMaster.BallObj[i + 1].GetComponent<BallManager> ().LifeFlg) {
				AllPocketInCheck = false;
				i = 0;
			} else {
				AllPocketInCheck = true;
			}
		}

		if(AllPocketIn_Low == false && AllPocketInCheck == true){
			AllPocketIn_Low = AllPocketInCheck;
		}

		return AllPocketInCheck;
	}

	/// <summary>
	/// Same scan over the last seven BallObj entries, latching AllPocketIn_Hight in the same
	/// one-way manner.
	/// </summary>
	public bool AllPocketIn_HightCheck(){
		bool AllPocketInCheck = false;

		int HightBallCnt = GameMaster.BallObj.Length - 1;
		for (int i = 6; i >= 0; i--) {
			if (GameMaster.BallObj [HightBallCnt].GetComponent<BallManager> ().LifeFlg) {
				AllPocketInCheck = false;
				i = 0;
			} else {
				AllPocketInCheck = true;
				HightBallCnt--;
			}
		}

		if(AllPocketIn_Hight == false && AllPocketInCheck == true){
			AllPocketIn_Hight = AllPocketInCheck;
		}

		return AllPocketInCheck;
	}


}
