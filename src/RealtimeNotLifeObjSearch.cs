using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Eight-ball groups. While balls move it logs, in order, the object balls that go down this shot.
/// TargetBallType[player-1] is 0 for the low group (1-7), 1 for the high group (9-15), -1 while the
/// table is open.
/// </summary>
public class RealtimeNotLifeObjSearch : MonoBehaviour {
	public GameMaster GameMaster;
	public int[] TargetBallType = new int[] { -1, -1 };
	public bool SetEnd;
	public bool RangePocketIn;									//自分のグループを落とした
	public bool OutRangePocketIn;								//相手のグループを落とした
	private List<GameObject> PocketInLog = new List<GameObject>();	//このショットで落ちた順
	private List<GameObject> DeadLog = new List<GameObject>();		//落ちたのを確認済み
	private bool Started;										//最初から使わないボールは記録しない

	void Update () {
		for (int i = 1; i < GameMaster.BallObj.Length; i++) {
			GameObject ball = GameMaster.BallObj[i];
			if (GameMaster.BallManager[i].LifeFlg) {
				DeadLog.Remove(ball);
			} else if (i != 8 && !DeadLog.Contains(ball)) {
				DeadLog.Add(ball);
				if (Started) {
					PocketInLog.Add(ball);
					Classify(i);
				}
			}
		}
		Started = true;
	}

	private void Classify (int number) {
		if (!SetEnd) {
			return;
		}
		if ((number < 8 ? 0 : 1) == TargetBallType[GameMaster.CurrentPlayer - 1]) {
			RangePocketIn = true;
		} else {
			OutRangePocketIn = true;
		}
	}

	/// <summary>
	/// The shooter takes the group of the first ball down this shot, the other player the other.
	/// </summary>
	public void TargetBallSet () {
		if (PocketInLog.Count == 0) {
			return;
		}
		int group = System.Array.IndexOf(GameMaster.BallObj, PocketInLog[0]) < 8 ? 0 : 1;
		TargetBallType[GameMaster.CurrentPlayer - 1] = group;
		TargetBallType[GameMaster.CurrentPlayer == 1 ? 1 : 0] = 1 - group;
		SetEnd = true;
		RangePocketIn = false;
		OutRangePocketIn = false;
		foreach (GameObject ball in PocketInLog) {
			Classify(System.Array.IndexOf(GameMaster.BallObj, ball));
		}
	}

	public void LogReset () {
		PocketInLog.Clear();
		RangePocketIn = false;
		OutRangePocketIn = false;
	}
}
