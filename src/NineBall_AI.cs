using UnityEngine;

/// <summary>
/// CPU player (player 2). On its turn, once the balls rest and the rules wait for a shot, it picks
/// the ball to hit first, finds a line with RayScan, turns the cue and shoots through the same calls
/// a touch shot makes, so the rules judge it like any other shot.
/// </summary>
public class NineBall_AI : MonoBehaviour {
	private const float BallRadius = 25f;						//的球と手球の半径

	public GameMaster GameMaster;
	public RayScan RayScan;
	public CuesManagerScript CuesManagerScript;
	public AudioClip ShotSE;
	public float PowerRate = 0.1f;								//距離あたりの強さ
	public float MinPower = 40f;
	public float MaxPower = 120f;
	public float AimTimeLimit = 2f;								//キューが向ききらない時の待ち時間

	private int AIState;										//0:探索 1:ルート探索 2:構え 3:ショット後
	private Vector3 ShotDirection;
	private float ShotPower;
	private float AimTimer;

	/// <summary>
	/// The ball the cue ball must hit first: the lowest live ball in nine-ball; in eight-ball a ball
	/// of the CPU's group (any but the eight while the table is open), then the eight.
	/// </summary>
	public GameObject Target {
		get {
			if (GameMaster.LifeObj.Count < 2) {
				return null;
			}
			if (GameMaster.GameTypeNumber != 1) {
				return GameMaster.LifeObj[1];
			}
			int group = GameMaster.EightBallRules.RealtimeNotLifeObjSearch.TargetBallType[1];
			for (int i = 1; i < GameMaster.LifeObj.Count; i++) {
				int number = System.Array.IndexOf(GameMaster.BallObj, GameMaster.LifeObj[i]);
				if (number != 8 && (group < 0 || (number < 8 ? 0 : 1) == group)) {
					return GameMaster.LifeObj[i];
				}
			}
			return GameMaster.BallObj[8];
		}
	}

	void OnEnable () {
		ResetTurn();
	}

	void Update () {
		if (!GameMaster.ShotFlg) {
			if (AIState == 3) {
				ResetTurn();
			}
			return;
		}
		GameObject target = Target;
		if (target == null) {
			return;
		}
		// Set before the wait: the CPU's ball-in-hand placement (GameMaster.WhiteBallRelocation_AI) scans toward it too.
		RayScan.Target = target;
		if (AIState == 3 || !WaitingForShot()) {
			return;
		}
		GameObject cueBall = GameMaster.BallObj[0];
		switch (AIState) {
		case 0:
			RayScan.StraightScan(cueBall);
			if (!RayScan.Obstacle) {
				ShotDirection = AimAtPocket(target, RayScan.ShotVec);
				StartAim(cueBall, target);
			} else {
				RayScan.ScanReset();
				AIState = 1;
			}
			break;
		case 1:
			RayScan.RootScan(cueBall);
			if (RayScan.SearchComplete) {
				ShotDirection = RayScan.RouteSearchHit ? RayScan.ShotVec : target.transform.position - cueBall.transform.position;
				StartAim(cueBall, target);
			}
			break;
		case 2:
			AimTimer += Time.deltaTime;
			CuesManagerScript.AICues(new Vector2(ShotDirection.x, ShotDirection.z), ShotPower);
			if ((CuesManagerScript.AIRoteSet && CuesManagerScript.AIDistanceSet) || AimTimer >= AimTimeLimit) {
				Shot();
			}
			break;
		}
	}

	private bool WaitingForShot () {
		bool rulesWait = GameMaster.GameTypeNumber == 1
			? GameMaster.EightBallRules.GameState == 1 && !GameMaster.EightBallRules.ProductionFlg
			: GameMaster.NineBallRules.GameState == 1 && !GameMaster.NineBallRules.ProductionFlg;
		return rulesWait && !GameMaster.WhiteBallDummy.activeSelf && !GameMaster.BallTouchManager.RealLaunchTiming;
	}

	/// <summary>
	/// Aims at the ghost-ball point that sends the target to the pocket RayScan finds open; with no
	/// open pocket the straight line stays.
	/// </summary>
	private Vector3 AimAtPocket (GameObject target, Vector3 straight) {
		GameMaster.HoleSort(target);
		GameObject pocket = RayScan.SetHolecheck();
		if (!RayScan.HoleSearchClose_MinimumRange_Cancel) {
			return straight;
		}
		Vector3 toPocket = pocket.transform.position - target.transform.position;
		toPocket.y = 0;
		Vector3 ghost = target.transform.position - toPocket.normalized * (BallRadius * 2);
		return ghost - GameMaster.BallObj[0].transform.position;
	}

	private void StartAim (GameObject cueBall, GameObject target) {
		ShotDirection.y = 0;
		ShotDirection = ShotDirection.normalized;
		ShotPower = Mathf.Clamp(Vector3.Distance(cueBall.transform.position, target.transform.position) * PowerRate, MinPower, MaxPower);
		GameMaster.BallTouchManager.Rad = Mathf.Atan2(-ShotDirection.x, -ShotDirection.z) * Mathf.Rad2Deg;
		GameMaster.BallTouchManager.Distance = ShotPower;
		AimTimer = 0;
		AIState = 2;
	}

	private void Shot () {
		BallTouchManager touch = GameMaster.BallTouchManager;
		Vector2 vec = new Vector2(ShotDirection.x, ShotDirection.z);
		touch.RealLaunchTiming = true;
		touch.Shot.ShotInitialVelocity(vec, ShotPower);
		touch.Shot.AxisRotation(ShotPower);
		touch.ShotNumber++;
		touch.ArrowIcon.renderer.enabled = false;
		touch.LineManager.SetActive(false);
		audio.PlayOneShot(ShotSE);
		Debug.Log("CPUショット 方向:" + ShotDirection + " 強さ:" + ShotPower);
		AIState = 3;
	}

	private void ResetTurn () {
		AIState = 0;
		RayScan.ScanReset();
		CuesManagerScript.AIRoteSet = false;
		CuesManagerScript.AIDistanceSet = false;
		CuesManagerScript.AICuesDistance = 0;
		CuesManagerScript.CuesRoteLogSave = false;
	}
}
