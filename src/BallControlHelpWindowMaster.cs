/*
 * Drives the help screen's ball-position selector. GyroSetting and GyroReset show the one aim
 * sprite matching the chosen type and turn the jump visuals off. JumpSetting turns type 9 on or
 * off and, when 9 is chosen, switches the jump sprite, mask and ball point on. GyroSetting also
 * cross-fades help pages through cuesAnimtion, so callers must first copy the outgoing type into
 * MasterGyroTypeLog. In this class only GyroReset writes the type to
 * SaveLoad.data.tempData.shotType.
 */
using UnityEngine;
using System.Collections;

public class BallControlHelpWindowMaster : MonoBehaviour {

	public int MasterGyroType;											// 現在のジャイロの中央位置
	public int MasterGyroTypeLog;										// 直前のジャイロの中央位置
	public GameObject maskSprites;										// マスクのオンオフ
	
	private const string jumpOffSprite = "button_jumpBallOFF";			// ボール
	private const string jumpOnSprite = "button_jumpButtonON";			// パワーサークル
	
	public GameObject[] TheAimSpriteObj = new GameObject[9];			// ９個のボールの位置
	public GameObject JumpBallPoint;									// ボールの位置
	/// <summary>
	/// Set to true only in GyroSetting and never cleared here, so once a non-zero type is chosen
	/// the hand animation stays hidden.
	/// </summary>
	private bool HandTouch = false;										// 指アニメーション非表示フラグ
	public GameObject HandAnimObj;										// 手
	public GameObject[] HelpPage = new GameObject[9];					// ヘルプページ

	void Start () {
		MasterGyroType = 0;
	}

	void Update () {
		// ヘルプ画面の色張り呼び出し( Aキー ) 
		if (Input.GetKeyUp(KeyCode.A)) {
			// Same cross-fade as GyroSetting, using whatever the two type fields hold at that
			// moment.
			StartCoroutine("cuesAnimtion");
		}

		// ボールポをタップしたら
		if (HandTouch == true) {
			HandAnimObj.SetActive(false);
		} else {
			HandAnimObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// ヘルプ画面の色張り
	/// </summary>
	/// <returns></returns>
	IEnumerator cuesAnimtion() {
		iTween.ColorTo(HelpPage[MasterGyroTypeLog], iTween.Hash("a", 0f, "time", 1.5f, "easetype", iTween.EaseType.easeOutBack, "isLocal", true));
		// Yielding a plain number waits one frame, so the fade-in starts on the next frame.
		yield return 8f;
		iTween.ColorTo(HelpPage[MasterGyroType], iTween.Hash("a", 1.0f, "time", 1.5f, "easetype", iTween.EaseType.easeOutBack, "isLocal", true));
		yield return 0;
	}



	/// <summary>
	/// ジャイロ設定
	/// </summary>
	/// <param name="GyroType">Gyro type.</param>
	public void GyroSetting(int GyroType){

		// ヘルプ画面の色張らせる
		StartCoroutine("cuesAnimtion");

		Debug.Log ("ジャイロ設定がいじられた!!");
		// StartCoroutine already ran cuesAnimtion up to its first yield, so the fade-out used the
		// old type; the fade-in reads this new value a frame later.
		MasterGyroType = GyroType;


		if (MasterGyroType != 0) {
			HandTouch = true;		// 指アニメーションが切られる
		}

		for (int i = 0; i <= 8; i++) {
			if (GyroType == i) {
				TheAimSpriteObj[GyroType].SetActive (true);
			}else {
				TheAimSpriteObj[i].SetActive (false);
			}

			// These steps sit inside the loop and repeat on all nine passes with the same result:
			// the jump button gets its off sprite and the jump visuals are hidden, whatever
			// GyroType is.
			tk2dSprite renderSprite = TheAimSpriteObj[9].GetComponent<tk2dSprite>();
			renderSprite.SetSprite(jumpOffSprite);
			maskSprites.SetActive(false);
			JumpBallPoint.SetActive(false);
		}
	}

	/// <summary>
	/// リセットボール
	/// </summary>
	/// <param name="GyroType">Gyro type.</param>
	public void GyroReset(int GyroType){
		Debug.Log ("ジャイロ設定がリセットされた!!");
		MasterGyroType = GyroType;
		SaveLoad.data.tempData.shotType = MasterGyroType;

		for (int i = 0; i <= 8; i++) {
			if (GyroType == i) {
				TheAimSpriteObj[GyroType].SetActive (true);
			}else {
				TheAimSpriteObj[i].SetActive (false);
			}

			tk2dSprite renderSprite = TheAimSpriteObj[9].GetComponent<tk2dSprite>();
			renderSprite.SetSprite(jumpOffSprite);
			maskSprites.SetActive(false);
			JumpBallPoint.SetActive(false);
		}
	}

	
	/// <summary>
	/// ジャンプボールの設定
	/// </summary>
	/// <param name="GyroType">Gyro type.</param>
	public void JumpSetting(int GyroType, bool StartReset = false){

		// Pressing jump while type 9 is active turns it off by returning to type 0, whatever
		// GyroType was passed.
		if (MasterGyroType == 9) {
			if (StartReset == false) {
				// 通常状態
				GyroSetting (0);
			}
			else {
				GyroReset(0);
			}
			return;
		}


		if (StartReset == false) {
			// 通常状態
			GyroSetting (GyroType);
		} 
		else {
			GyroReset(GyroType);
		}

		// Example: from type 0, JumpSetting(9) runs GyroSetting(9), which hides every aim sprite 0
		// to 8 because none matches; this block then shows the jump sprite, mask and ball point.
		if (GyroType == 9) {

			tk2dSprite renderSprite = TheAimSpriteObj[GyroType].GetComponent<tk2dSprite>();
			renderSprite.SetSprite (jumpOnSprite);
			maskSprites.SetActive(true);
			JumpBallPoint.SetActive(true);
		}
	}

}
