using UnityEngine;

/// <summary>
/// Sets the challenge scene up for the stage chosen on the select screen (selectedStage): shows
/// that stage's balls, hands them to ChallengeMaster after the white ball and copies the stage's rule into ChallengeRules.
/// </summary>
public class SettingChallengeMode : MonoBehaviour {
	public bool ProcessingCompletion;
	public BallControlUIMaster BallControlUIMaster;
	public ChallengeMaster ChallengeMaster;
	public ChallengeRules ChallengeRules;
	public GameObject[] StageObj;								//ステージ番号順のボール配置とルール

	public void Initialization () {
		int stage = SaveLoad.data.tempData.selectedStage - 1;
		for (int i = 0; i < StageObj.Length; i++) {
			StageObj[i].SetActive(i == stage);
		}
		GameObject stageObj = StageObj[stage];
		GameObject whiteBall = ChallengeMaster.BallObj[0];
		ChallengeMaster.BallObj.Clear();
		ChallengeMaster.BallObj.Add(whiteBall);
		foreach (BallManager ball in stageObj.GetComponentsInChildren<BallManager>(true)) {
			ChallengeMaster.BallObj.Add(ball.gameObject);
		}
		ChallengeRules rule = stageObj.GetComponent<ChallengeRules>();
		ChallengeRules.JudgeType = rule.JudgeType;
		ChallengeRules.MaxShotNumber = rule.MaxShotNumber;
		ChallengeRules.RedBallSpecifiedNumber = rule.RedBallSpecifiedNumber;
		ChallengeRules.SelectPoketNum = rule.SelectPoketNum;
		ChallengeRules.PositionReset = rule.PositionReset;
		ChallengeRules.PocketInSpecifiedNumber = rule.PocketInSpecifiedNumber;
		ChallengeRules.DedBallOrder = rule.DedBallOrder;
		if (rule.JudgeType == 5) {
			ChallengeRules.OrderEffect.SetAnchor(0, rule.DedBallOrder[0]);
			ChallengeRules.OrderEffect.SetAnchor(1, rule.DedBallOrder[1]);
		} else {
			ChallengeRules.OrderEffect.ActiveChenge(false);
		}
		ProcessingCompletion = true;
	}
}
