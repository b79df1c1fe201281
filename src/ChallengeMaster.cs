/*
 * Decides when the next shot may be taken and sends the result buttons to scene changes. While
 * ShotFlg is false, each Update runs TimingSearch, which sets ShotFlg once every ball has stayed
 * stopped for longer than stopInterval. The retry, next, mission and title handlers all end in
 * ChallengeLeave, which sets RetryButtonOn, hides the ads and fades to the chosen scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChallengeMaster : MonoBehaviour {
	
	public bool ChallengeMode = false;
	
	public bool ShotFlg = false;
	public bool ShotChanceFlg = true;
	public BallTouchManager BallTouchManager;
	public List<GameObject> BallObj = new List<GameObject>();
	public List<BallManager> BallManager = new List<BallManager>();
	public int ShotNumber;
	public bool BlackBallHit = false;
	
	public GameObject RedBall;
	public GameObject BlackBall;
	public GameObject blueBall;
	public GameObject arrow;
	public GameObject GuidLine;
	
	private float cnt = 0;
	public float stopInterval = 0.0f;
	
	public bool RetryButtonOn = false;
	
	// Use this for initialization
	void Start () {
		foreach(GameObject ballObj in BallObj){
			BallManager.Add (ballObj.GetComponent<BallManager>());
		}
		ShotNumber = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(!ShotFlg)
		{
			TimingSearch();
		}
	}
	
	/// <summary>
	/// cnt only grows across consecutive frames where every ball is stopped. With stopInterval 0.5,
	/// a ball that moves at 0.4 s resets the wait, so half a second of unbroken stillness is
	/// needed.
	/// </summary>
	public void TimingSearch() {
		bool ballStopAll = true;
		
		foreach(BallManager ballManager in BallManager){
			if(!ballManager.GetComponent<BallManager>().StopFlag){
				ballStopAll = false;
				break;
			}
		}
		
		if(ballStopAll) {
			cnt += Time.deltaTime;
			
			if(cnt > stopInterval)
			{
				cnt = 0;
				ShotFlg = true;
				
				foreach(GameObject ballObj in BallObj){
					ballObj.rigidbody.WakeUp();
				}
				
				Debug.Log("AllBallStop");
			}
			
		} else {
			// ShotChanceFlg is cleared the first time any ball is seen moving, and nothing in this
			// class sets it back.
			if(ShotChanceFlg){
				ShotChanceFlg = false;
			}
			
			ShotFlg = false;
			cnt = 0;
		}
	}
	
	public void ChallengeAgain()
	{
		// Reloads the same scene with productionSkip set, whereas ChallengeNext leaves that flag
		// as it is.
		SaveLoad.data.tempData.productionSkip = true;
		ChallengeLeave(Application.loadedLevelName);
	}

	// Next: the stage after the cleared one, with its intro (ChallengeRules sets nextButton on a clear).
	public void ChallengeNext()
	{
		if(RetryButtonOn){ return; }	// a second tap while leaving would skip a stage
		// Both values advance by one, matching the pair StageButtonDown stores: the index into
		// stageNoList and the one-based stage number.
		SaveLoad.data.tempData.selectedArrayNum++;
		SaveLoad.data.tempData.selectedStage++;
		ChallengeLeave(Application.loadedLevelName);
	}

	// Mission: back to the stage select screen.
	public void ChallengeMission()
	{
		ChallengeLeave("Select");
	}

	public void ChallengeTitle()
	{
		ChallengeLeave("title");
	}

	private void ChallengeLeave(string level)
	{
		// Set before anything else so the guard in ChallengeNext ignores further taps during the
		// fade.
		RetryButtonOn = true;
		//-------------------
		try{
			AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
			AdManager.Instance.ShowRectangle(false);
		}catch{
			Debug.Log("アイモバイルマネージャーがありません");
		}
		//-------------------
		
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "se_ok" );
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel(level, 0.5f);
	}
	
	//-----------------------
	//	デバック用ボタン
	//-----------------------
	
	private void DebugButtonDown(){
		StartCoroutine ("AllRedballFall");
	}
	
	/// <summary>
	/// Moves each ball named like RedBall to one fixed position, half a second apart.
	/// </summary>
	private IEnumerator AllRedballFall() {
		foreach(GameObject obj in BallObj){
			if(obj.name == RedBall.name){
				obj.transform.position = new Vector3(342f, 34f, 680f);
				yield return new WaitForSeconds(0.5f);
			}
		}
	}
}
