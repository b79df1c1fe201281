/*
 * Moves this object onto a ball, turns it level and casts rays to find a shot at Target or to
 * judge pockets. StraightScan tests the direct line plus one wall bounce in a single call.
 * RootScan sweeps yaw one step per call, allows two bounces, and needs ScanReset before each new
 * sweep. SetHolecheck and ThisBallPocketInBool switch HoleColliderMaster on only while they cast.
 * Results come back through public fields such as ShotVec, Obstacle, RouteSearchHit and
 * SearchComplete, or as return values.
 */
using UnityEngine;
using System.Collections.Generic;

public class RayScan : MonoBehaviour {

	/// <summary>
	/// A ray counts as reaching Target only when the hit GameObject is this exact object.
	/// </summary>
	public GameObject Target;
	/// <summary>
	/// One slot per gunObj index: false when that gun's ray, direct or after bounces, hits Target,
	/// and true otherwise. A gun whose first cast hits nothing keeps its earlier value.
	/// </summary>
	public bool[] TargetNonHit = new bool[3];//ターゲットの方向に撃ってその安全性を確認。（当たったけど壁だった->Falseでこれを採用する可能性がある）
	/// <summary>
	/// Written only by RootScan. It is true when the ray bounces off two walls, its third segment
	/// also hits a Wall, and the first wall contact is at least 150 units away.
	/// </summary>
	public bool[] WallHitSearch = new bool[3];//もしターゲットに当たらなくても壁だったら、「ルートサーチ」（それ以外では行わない）
	public Vector3 ShotVec = Vector3.zero;//射撃方向
	public bool Obstacle = true;//あたり判定true:壁があるとか検知
	/// <summary>
	/// Yaw reached by the RootScan sweep, kept between 0 and 360; ScanReset returns it to 0.
	/// </summary>
	private float AngleTotal;
	/// <summary>
	/// Degrees added per RootScan call; at 1 a full sweep takes 360 calls.
	/// </summary>
	public float AdditionalAngle = 1f;
	public Transform[] gunObj = new Transform[3];
	public LayerMask mask;
	/// <summary>
	/// Yaws from the current sweep where two guns reached Target and the third ended on far walls.
	/// </summary>
	public List<Vector3> ForwardVec = new List<Vector3>();
	public bool RouteSearchHit;
	public bool SearchComplete;
	public GameMaster GameMaster;

	public LayerMask SetHolecheckMask_HoleMask;
	public LayerMask SetHolecheckMask_BallMask;
	public Transform[] SetHolecheckGun = new Transform[2];//ゴール側で使用。掴んでいる間「全方位」検知
	public GameObject HoleColliderMaster;
	/// <summary>
	/// True when SetHolecheck found a qualifying pocket, false when it fell back; ScanReset clears
	/// it.
	/// </summary>
	public bool HoleSearchClose_MinimumRange_Cancel;
	public GameObject RayScanWall;
	/// <summary>
	/// True once RootScan has picked a random ShotVec, so the pick happens once and the next
	/// sweep's first call clears the old list.
	/// </summary>
	private bool Set;
	private float RoteTimer;

	/// <summary>
	/// Restarts the RootScan sweep from yaw 0; Set and ForwardVec are left for RootScan to clear.
	/// </summary>
	public void ScanReset(){
		AngleTotal = 0;
		RouteSearchHit = false; 
		SearchComplete = false;
		HoleSearchClose_MinimumRange_Cancel = false;
	}



	/// <summary>
	/// Picks a pocket for Target by trying SortGoal in index order from Target's position. A pocket
	/// qualifies when both hole rays reach its HoleCheckColider. One at index 0 or 1 is returned at
	/// once. Otherwise the first qualifying pocket with no Ball on either ray beats the first one
	/// with a ball in the way, and SortGoal[0] is the fallback.
	/// </summary>
	public GameObject SetHolecheck(){
		HoleColliderMaster.SetActive (true);
		// Six slots filled by index from GameMaster.SortHoleAnchor, each with the anchor's child
		// named after it plus "_SetHolecheck".
		GameObject[] SortGoal = new GameObject[6];
		for (int i = GameMaster.SortHoleAnchor.Length-1; i >= 0; i--) {
			SortGoal [i] = GameMaster.SortHoleAnchor [i].transform.FindChild (GameMaster.SortHoleAnchor [i].name + "_SetHolecheck").gameObject;
		}

		GameObject BlackBall = null;
		GameObject PositiveBall = null;
		transform.position = Target.transform.position;
		for (int i = 0; i <= SortGoal.Length-1; i++) {
			Debug.Log ("for文内には入ってはいる　回数:"+i);
			// Reset for each pocket: Hit turns false when a Ball lies on that ray, and TestHit
			// turns true when the ray reaches the hole collider.
			bool[] Hit = new bool[]{true,true};
			bool PositiveBallBool = false;
			bool[] TestHit = new bool[2];

			transform.LookAt (SortGoal [i].transform);
			// Keeps only the yaw, so the rays stay level whatever the pocket's height.
			transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
			RaycastHit[] RH = new RaycastHit[4];
			//方向示唆器で正面を向きながら、Rayの反対が本来方向示唆器がある方向だとしたら、かぶってしまうので、その時はすぐに False
			if(Physics.Raycast (gunObj[1].position, gunObj[1].forward * -1, out RH[0], 83f)){
				continue;
			}
			if(Physics.Raycast (gunObj[2].position, gunObj[2].forward * -1, out RH[1], 83f)){
				continue;
			}
			if (Physics.Raycast (SetHolecheckGun[0].position, SetHolecheckGun[0].forward, out RH[0], Mathf.Infinity,SetHolecheckMask_HoleMask)) {
				if (RH [0].transform.gameObject.tag == "HoleCheckColider") {
					Debug.Log ("SetHolecheckGun [0]でHoleCheckColiderにヒット");
					TestHit [0] = true; 
				} 			
			}
			if (Physics.Raycast (SetHolecheckGun[1].position, SetHolecheckGun[1].forward, out RH[1], Mathf.Infinity,SetHolecheckMask_HoleMask)) {
				if (RH [1].transform.gameObject.tag == "HoleCheckColider") {
					Debug.Log ("SetHolecheckGun [1]でHoleCheckColiderにヒット");
					TestHit [1] = true; 
				} 
			}

			// The ball test reuses the same two rays with the ball mask, separate from the hole
			// test.
			if (Physics.Raycast (SetHolecheckGun[0].position, SetHolecheckGun[0].forward, out RH[2], Mathf.Infinity,SetHolecheckMask_BallMask)) {
				if (RH [2].transform.gameObject.tag == "Ball") {
					Debug.Log ("道中にボール有り");
					Hit [0] = false; 
				} 			
			}
			if (Physics.Raycast (SetHolecheckGun[1].position, SetHolecheckGun[1].forward, out RH[3], Mathf.Infinity,SetHolecheckMask_BallMask)) {
				if (RH [3].transform.gameObject.tag == "Ball") {
					Debug.Log ("道中にボール有り");
					Hit [1] = false; 
				} 
			}

			if (TestHit [0] && TestHit [1]) {

				if (Hit [0] && Hit [1]) {
					PositiveBallBool = true;
				}
				if (PositiveBallBool) {
					// Indices 0 and 1 win outright, whether clear or blocked.
					if(i == 0 || i == 1){
						PositiveBall = SortGoal [i];
						Debug.Log("一番良いルートが検索できたので呼び出し先にreturnで返検索す");
						HoleColliderMaster.SetActive (false);
						HoleSearchClose_MinimumRange_Cancel = true;
						return PositiveBall;
					}
					if (PositiveBall == null) {
						PositiveBall = SortGoal [i];
					}
				} else {
					if(i == 0 || i == 1){
						BlackBall = SortGoal [i];
						Debug.Log("一番良いルートが検索できたので呼び出し先にreturnで返検索す");
						HoleColliderMaster.SetActive (false);
						HoleSearchClose_MinimumRange_Cancel = true;
						return BlackBall;
					}
					if (BlackBall == null) {
						BlackBall = SortGoal [i];
					} 
				}
			} 
		}
		// A clear pocket is preferred to a blocked one; both set the flag true.
		if (PositiveBall != null) {
			Debug.Log("一番良いルートが検索できたので呼び出し先にreturnで返検索す");
			HoleColliderMaster.SetActive (false);
			HoleSearchClose_MinimumRange_Cancel = true;
			return PositiveBall;

		} else if (BlackBall != null) {
			Debug.Log (("NomalSetHoleを呼び出し側に返す:" + BlackBall.name));
			HoleColliderMaster.SetActive (false);
			HoleSearchClose_MinimumRange_Cancel = true;
			return BlackBall;
		}
		// No pocket qualified: SortGoal[0] is returned with the flag false, which is what sets
		// this result apart from a real match.
		Debug.Log ("HOLEを近い順に検知してみましたが該当するオブジェクトはありませんでした");
		HoleColliderMaster.SetActive (false);
		HoleSearchClose_MinimumRange_Cancel = false;
		return SortGoal[0];
	}

	/// <summary>
	/// Tells whether Pocket lies on TargetBall's line: from TargetBall, aimed level at the pocket's
	/// check object. It returns false if anything is within 83 units behind gunObj[1] or gunObj[2];
	/// otherwise true only when both SetHolecheckGun rays hit a HoleCheckColider. Balls on the way
	/// are not tested here.
	/// </summary>
	public bool ThisBallPocketInBool(GameObject Pocket,GameObject WhiteHitBall,GameObject TargetBall){
		bool bo = false;
		GameObject HoleCheck = Pocket.transform.FindChild (Pocket.name + "_SetHolecheck").gameObject;
		HoleColliderMaster.SetActive (true);
		transform.position = WhiteHitBall.transform.position;
		bool[] TestHit = new bool[2];
		transform.LookAt (HoleCheck.transform);
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
		transform.position = TargetBall.transform.position;
		transform.LookAt (HoleCheck.transform);
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
		RaycastHit[] RH = new RaycastHit[4];
		//方向示唆器で正面を向きながら、Rayの反対が本来方向示唆器がある方向だとしたら、かぶってしまうので、その時はすぐに False
		if(Physics.Raycast (gunObj[1].position, gunObj[1].forward * -1, out RH[0], 83f)){
			HoleColliderMaster.SetActive (false);
			bo = false;
			return bo;
		}
		if(Physics.Raycast (gunObj[2].position, gunObj[2].forward * -1, out RH[1], 83f)){
			HoleColliderMaster.SetActive (false);
			bo = false;
			return bo;
		}
		transform.position = TargetBall.transform.position;
		transform.LookAt (HoleCheck.transform);
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
		if (Physics.Raycast (SetHolecheckGun[0].position, SetHolecheckGun[0].forward, out RH[0], Mathf.Infinity,SetHolecheckMask_HoleMask)) {
			if (RH [0].transform.gameObject.tag == "HoleCheckColider") {
				Debug.Log ("SetHolecheckGun [0]でHoleCheckColiderにヒット");
				TestHit [0] = true; 
			} 			
		}
		if (Physics.Raycast (SetHolecheckGun[1].position, SetHolecheckGun[1].forward, out RH[1], Mathf.Infinity,SetHolecheckMask_HoleMask)) {
			if (RH [1].transform.gameObject.tag == "HoleCheckColider") {
				Debug.Log ("SetHolecheckGun [1]でHoleCheckColiderにヒット");
				TestHit [1] = true; 
			} 
		}
		// One ray reaching the hole alone still returns false.
		if (TestHit [0] && TestHit [1]) {
			bo = true;
		}else{
			bo = false;
		}
		HoleColliderMaster.SetActive (false);
		return bo;
	}


	/// <summary>
	/// Tests a direct shot from Ball, with this object turned level toward Target. A gun reaches
	/// Target if its first hit is Target, or if that hit is a Wall and the single reflected ray
	/// hits Target. Only when all three guns reach it is Obstacle cleared and ShotVec set.
	/// </summary>
	public void StraightScan(GameObject Ball){
		transform.position = Ball.transform.position;

		transform.LookAt (Target.transform);
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);

		RaycastHit HitArm;
		if (Physics.Raycast (gunObj [0].position, gunObj [0].forward, out HitArm, Mathf.Infinity, mask)) {
			RaycastHit Refrection;

			// d runs from the gun to the hit point; reflecting it about the surface normal gives
			// the bounce direction.
			Vector3 d = HitArm.point - gunObj [0].position;
			Vector3 r = Vector3.Reflect (d, HitArm.normal);
			Debug.DrawLine (gunObj[0].position, HitArm.point, Color.red);
			// If the reflected ray hits nothing, control falls to the last branch, since a Wall is
			// not Target, and the gun counts as blocked.
			if (HitArm.transform.gameObject.tag == "Wall" && (Physics.Raycast (HitArm.point, r, out Refrection, Mathf.Infinity, mask))) {
				if (Refrection.transform.gameObject == Target) {
					TargetNonHit [0] = false;
				} else {
					TargetNonHit [0] = true;
					Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");

				}
				Debug.Log ("HitObjName:" + Refrection.transform.gameObject.name);
				Debug.DrawRay (HitArm.point, r, Color.green);
			} else if (HitArm.transform.gameObject == Target) {
				TargetNonHit [0] = false;
				Debug.Log ("ターゲットにヒット");
			} else {
				TargetNonHit [0] = true;
				Debug.Log ("他のボールに当ってしまっているぞ！！");
			}
		}
		// Guns 1 and 2 repeat this test into their own slots.
		RaycastHit HitArm2;
		if (Physics.Raycast (gunObj [1].position, gunObj [1].forward, out HitArm2, Mathf.Infinity, mask)) {
			RaycastHit Refrection;
			Vector3 d = HitArm2.point - gunObj [1].position;
			Vector3 r = Vector3.Reflect (d, HitArm2.normal);
			Debug.DrawLine (gunObj[1].position, HitArm2.point, Color.red);
			if (HitArm2.transform.gameObject.tag == "Wall" && (Physics.Raycast (HitArm2.point, r, out Refrection, Mathf.Infinity, mask))) {
				if (Refrection.transform.gameObject == Target) {
					TargetNonHit [1] = false;
				} else {
					TargetNonHit [1] = true;
					Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");

				}
				Debug.Log ("HitObjName:" + Refrection.transform.gameObject.name);
				Debug.DrawRay (HitArm2.point, r, Color.green);
			} else if (HitArm2.transform.gameObject == Target) {
				TargetNonHit [1] = false;
				Debug.Log ("ターゲットにヒット");
			} else {
				TargetNonHit [1] = true;
				Debug.Log ("他のボールに当ってしまっているぞ！！");
			}
		}
		RaycastHit HitArm3;
		if (Physics.Raycast (gunObj [2].position, gunObj [2].forward, out HitArm3, Mathf.Infinity, mask)) {
			RaycastHit Refrection;

			Vector3 d = HitArm3.point - gunObj [2].position;
			Vector3 r = Vector3.Reflect (d, HitArm3.normal);
			Debug.DrawLine (gunObj[2].position, HitArm3.point, Color.red);
			if (HitArm3.transform.gameObject.tag == "Wall" && (Physics.Raycast (HitArm3.point, r, out Refrection, Mathf.Infinity, mask))) {
				if (Refrection.transform.gameObject == Target) {
					TargetNonHit [2] = false;
				} else {
					TargetNonHit [2] = true;
					Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");

				}
				Debug.Log ("HitObjName:" + Refrection.transform.gameObject.name);
				Debug.DrawRay (HitArm3.point, r, Color.green);
			} else if (HitArm3.transform.gameObject == Target) {
				TargetNonHit [2] = false;
				Debug.Log ("ターゲットにヒット");
			} else {
				TargetNonHit [2] = true;
				Debug.Log ("他のボールに当ってしまっているぞ！！");
			}
		}
		// Any slot still true, including one left over from an earlier scan, keeps Obstacle true
		// and ShotVec unchanged.
		if (TargetNonHit [0] == false && TargetNonHit [1] == false && TargetNonHit [2] == false) {
			Obstacle = false;
			ShotVec = transform.forward;
		} else {
			Obstacle = true;
		}
	}

	/// <summary>
	/// Searches for a bank shot one yaw step per call, casting the three guns with up to two wall
	/// bounces. Yaws where two guns reach Target and the third ends on far walls are collected. A
	/// yaw where all three reach Target ends the search at once. At 360 degrees a collected yaw is
	/// picked at random; if there is none, RouteSearchHit is false.
	/// </summary>
	public void RootScan(GameObject Ball){
		transform.position = Ball.transform.position;
		if (Target != null) {
			if (AngleTotal < 360 && !SearchComplete) {
				if (Set) {
					ForwardVec.Clear ();
					Set = false;
				}
				if (!RayScanWall.activeInHierarchy) {
					RayScanWall.SetActive (true);
				}
				AngleTotal += AdditionalAngle;
				// The clamp lands the last step on exactly 360: at 0.7 per call, 359.8 + 0.7
				// becomes 360, so the next call leaves the sweep.
				AngleTotal = Mathf.Clamp (AngleTotal, 0, 360);
				transform.eulerAngles = new Vector3 (0, AngleTotal, 0);

			} else if (ForwardVec.Count != 0 && ForwardVec[0] != Vector3.zero) {
				Debug.Log ("おれつえぇえぇぇぇぇぇぇぇぇｘ");
				if (!Set) {
					ShotVec = ForwardVec [Random.Range (0, ForwardVec.Count)];
					Set = true;
				}
				SearchComplete = true;
				RouteSearchHit = true;
			} else {
				RayScanWall.SetActive (false);
				RouteSearchHit = false;
				SearchComplete = true;
			}
			// The casts run on every call that has a Target, even after the sweep ends, at the
			// current yaw.
			RaycastHit HitArm;
			if (Physics.Raycast (gunObj [0].position, gunObj [0].forward, out HitArm, Mathf.Infinity, mask)) {
				RaycastHit Refrection;
				RaycastHit Refrection2;

				Vector3 d = HitArm.point - gunObj [0].position;
				Vector3 r = Vector3.Reflect (d, HitArm.normal);
				Debug.DrawLine (gunObj[0].position, HitArm.point, Color.red);
				if (HitArm.transform.gameObject.tag == "Wall" && (Physics.Raycast (HitArm.point, r, out Refrection, Mathf.Infinity, mask))) {
					Vector3 r2 = Vector3.Reflect (r, Refrection.normal);
					// The second bounce casts on all layers, without mask.
					if (Refrection.transform.gameObject.tag == "Wall" && (Physics.Raycast (Refrection.point, r2, out Refrection2, Mathf.Infinity))) {
						// Set here, then kept only if the third segment also hits a Wall; reaching
						// Target or anything else resets it to false. A first wall 160 units away
						// gives true, 120 gives false.
						if (Vector3.Distance (transform.position, HitArm.point) >= 150) {
							WallHitSearch [0] = true;
						} else {
							WallHitSearch [0] = false;
						}
						if (Refrection2.transform.gameObject.tag == "Wall") {
							if (Vector3.Distance (transform.position, HitArm.point) >= 150) {
								WallHitSearch [0] = true;
							} else {
								WallHitSearch [0] = false;
							}
							TargetNonHit [0] = true;
						} else if (Refrection2.transform.gameObject == Target) {
							WallHitSearch [0] = false;
							TargetNonHit [0] = false;
						} else {
							WallHitSearch [0] = false;
							TargetNonHit [0] = true;
							Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");

						}
						Debug.DrawRay (Refrection.point, r2, Color.cyan);
					} else if (Refrection.transform.gameObject == Target) {
						WallHitSearch [0] = false;
						TargetNonHit [0] = false;
					} else {
						WallHitSearch [0] = false;
						TargetNonHit [0] = true;
						Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");

					}
					Debug.Log ("HitObjName:" + Refrection.transform.gameObject.name);
					Debug.DrawRay (HitArm.point, r, Color.green);
				} else if (HitArm.transform.gameObject == Target) {
					WallHitSearch [0] = false;
					TargetNonHit [0] = false;
					Debug.Log ("ターゲットにヒット");
				} else {
					WallHitSearch [0] = false;
					TargetNonHit [0] = true;
					Debug.Log ("他のボールに当ってしまっているぞ！！");
				}
			}


			// Guns 1 and 2 repeat gun 0's two-bounce test into their own slots.
			RaycastHit HitArm2;
			if (Physics.Raycast (gunObj [1].position, gunObj [1].forward, out HitArm2, Mathf.Infinity, mask)) {
				RaycastHit Refrection;
				RaycastHit Refrection2;


				Vector3 d = HitArm2.point - gunObj [1].position;
				Vector3 r = Vector3.Reflect (d, HitArm2.normal);
				Debug.DrawLine (gunObj[1].position, HitArm2.point, Color.red);
				if (HitArm2.transform.gameObject.tag == "Wall" && (Physics.Raycast (HitArm2.point, r, out Refrection, Mathf.Infinity, mask))) {
					Vector3 r2 = Vector3.Reflect (r, Refrection.normal);
					if (Refrection.transform.gameObject.tag == "Wall" && (Physics.Raycast (Refrection.point, r2, out Refrection2, Mathf.Infinity))) {
						if (Vector3.Distance (transform.position, HitArm2.point) >= 150) {
							WallHitSearch [1] = true;
						} else {
							WallHitSearch [1] = false;
						}
						if (Refrection2.transform.gameObject.tag == "Wall") {
							if (Vector3.Distance (transform.position, HitArm2.point) >= 150) {
								WallHitSearch [1] = true;
							} else {
								WallHitSearch [1] = false;
							}
							TargetNonHit [1] = true;
						} else if (Refrection2.transform.gameObject == Target) {
							WallHitSearch [1] = false;
							TargetNonHit [1] = false;
						} else {
							WallHitSearch [1] = false;
							TargetNonHit [1] = true;
							Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");

						}
						Debug.DrawRay (Refrection.point, r2, Color.cyan);
					} else if (Refrection.transform.gameObject == Target) {
						WallHitSearch [1] = false;
						TargetNonHit [1] = false;
					} else {
						WallHitSearch [1] = false;
						TargetNonHit [1] = true;
						Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");

					}
					Debug.Log ("HitObjName:" + Refrection.transform.gameObject.name);
					Debug.DrawRay (HitArm2.point, r, Color.green);
				} else if (HitArm2.transform.gameObject == Target) {
					WallHitSearch [1] = false;
					TargetNonHit [1] = false;
					Debug.Log ("ターゲットにヒット");
				} else {
					WallHitSearch [1] = false;
					TargetNonHit [1] = true;
					Debug.Log ("他のボールに当ってしまっているぞ！！");
				}
			}


			RaycastHit HitArm3;
			if (Physics.Raycast (gunObj [2].position, gunObj [2].forward, out HitArm3, Mathf.Infinity, mask)) {
				RaycastHit Refrection;
				RaycastHit Refrection2;

				Vector3 d = HitArm3.point - gunObj [2].position;
				Vector3 r = Vector3.Reflect (d, HitArm3.normal);
				Debug.DrawLine (gunObj[2].position, HitArm3.point, Color.red);
				if (HitArm3.transform.gameObject.tag == "Wall" && (Physics.Raycast (HitArm3.point, r, out Refrection, Mathf.Infinity, mask))) {
					Vector3 r2 = Vector3.Reflect (r, Refrection.normal);
					if (Refrection.transform.gameObject.tag == "Wall" && (Physics.Raycast (Refrection.point , r2, out Refrection2, Mathf.Infinity))) {
						if (Vector3.Distance (transform.position, HitArm3.point) >= 150) {
							WallHitSearch [2] = true;
						} else {
							WallHitSearch [2] = false;
						}
						if (Refrection2.transform.gameObject.tag == "Wall") {
							if (Vector3.Distance (transform.position, HitArm3.point) >= 150) {
								WallHitSearch [2] = true;
							} else {
								WallHitSearch [2] = false;
							}
							TargetNonHit [2] = true;
						} else if (Refrection2.transform.gameObject == Target) {
							WallHitSearch [2] = false;
							TargetNonHit [2] = false;
						} else {
							WallHitSearch [2] = false;
							TargetNonHit [2] = true;
							Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");

						}
						Debug.DrawRay (Refrection.point, r2, Color.cyan);
					} else if (Refrection.transform.gameObject == Target) {
						WallHitSearch [2] = false;
						TargetNonHit [2] = false;
					} else {
						WallHitSearch [2] = false;
						TargetNonHit [2] = true;
						Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");

					}
					Debug.Log ("HitObjName:" + Refrection.transform.gameObject.name);
					Debug.DrawRay (HitArm3.point, r, Color.green);
				} else if (HitArm3.transform.gameObject == Target) {
					WallHitSearch [2] = false;
					TargetNonHit [2] = false;
					Debug.Log ("ターゲットにヒット");
				} else {
					WallHitSearch [2] = false;
					TargetNonHit [2] = true;
					Debug.Log ("他のボールに当ってしまっているぞ！！");
				}
			}
			// For example, guns 0 and 1 reaching Target while gun 2 ends on far walls adds the
			// current yaw as a candidate.
			if (TargetNonHit [0] == false && TargetNonHit [1] == false && WallHitSearch [2] == true) {
				ForwardVec.Add (transform.forward);
			} else if (TargetNonHit [0] == false && WallHitSearch [1] == true && TargetNonHit [2] == false) {
				ForwardVec.Add (transform.forward);
			} else if (WallHitSearch [0] == true && TargetNonHit [1] == false && TargetNonHit [2] == false) {
				ForwardVec.Add (transform.forward);
			}


			// All three reaching Target clears the candidates and finishes the search at this yaw.
			// On a later call, SearchComplete is set and the list is empty, so the no-route branch
			// sets RouteSearchHit back to false.
			if (TargetNonHit [0] == false && TargetNonHit [1] == false && TargetNonHit [2] == false) {
				ForwardVec.Clear ();
				ShotVec = transform.forward;
				SearchComplete = true;
				RouteSearchHit = true;
			} 


		}
	}
}
