using UnityEngine;

/// <summary>
/// One challenge area of nine stages. Six clears open the next area: isUnlock says this area has
/// reached them while the next is still closed, so the opening is announced once.
/// </summary>
public class ChallengeLevel : MonoBehaviour {
	private const int UNLOCK_CLEAR = 6;							//次のエリアを開けるクリア数
	private const int AREA_STAGE = 9;

	public int AreaNo;											//0から数えるエリア番号
	public ChallengeSelectManager ChallengeSelectManager;
	public GameObject LockImage;								//ロック中の鍵
	public tk2dButton[] StageButton;

	void Update () {
		ShowLock(!SaveLoad.data.stageData.areaReleaseFlag[AreaNo]);
	}

	public int clearCnt {
		get {
			int count = 0;
			for (int i = AreaNo * AREA_STAGE; i < (AreaNo + 1) * AREA_STAGE; i++) {
				if (SaveLoad.data.stageData.stageClearFlag[ChallengeSelectManager.stageNoList[i]]) {
					count++;
				}
			}
			return count;
		}
	}

	public bool isUnlock {
		get {
			return AreaNo + 1 < ChallengeSelectManager.challengeList.Length
				&& clearCnt >= UNLOCK_CLEAR
				&& !SaveLoad.data.stageData.areaReleaseFlag[AreaNo + 1];
		}
	}

	public void LockImageMove () {
		Vector3 pos = LockImage.transform.position;
		LockImage.transform.position = pos + new Vector3(0, 0, 20);
		iTween.MoveTo(LockImage, iTween.Hash("z", pos.z, "time", 0.3f, "easetype", iTween.EaseType.easeOutBounce));
	}

	public void UnlockArea () {
		AreaRelease();
		SaveLoad.Save();
	}

	public void AreaRelease () {
		SaveLoad.data.stageData.areaReleaseFlag[AreaNo] = true;
	}

	// A locked area shows its lock and its stage buttons do not answer.
	private void ShowLock (bool locked) {
		LockImage.SetActive(locked);
		foreach (tk2dButton button in StageButton) {
			button.enabled = !locked;
		}
	}
}
