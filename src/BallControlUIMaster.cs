/*
 * Runs the in-game ball-position selector window and keeps the chosen shot type in MasterGyroType
 * and in SaveLoad.data.tempData.shotType. Types 0 to 8 are aim positions and 9 is the jump ball.
 * MoveChange slides the window between its off-screen and on-screen anchors through Splitemove.
 * Update closes the window four seconds after it opened, or four seconds after the last selection.
 * GyroSetting and GyroReset show the matching full and mini aim sprites and switch the masks and
 * jump ball points on only for type 9. JumpSetting chooses between them and turns jump off when it
 * is already active.
 */
using UnityEngine;

public class BallControlUIMaster : MonoBehaviour {

	public int MasterGyroType;											// 現在のジャイロの中央位置
	/// <summary>
	/// 0 means the window rests off-screen and 1 means it is shown; MoveChange flips between them.
	/// </summary>
	public int WindowPosState = 0;

	public GameObject WindowMovePos_OffScreen;
	public GameObject WindowMovePosStart_OnScreen;
	public Splitemove Splitemove;
	public ButtonSpriteChange ButtonSpriteChange;

	public GameObject jumpLogo;											// ジャンプボールロゴ
	public GameObject[] maskSprites;									// マスクのオンオフ
	public GameObject[] JumpBallPoint;									// ボールの位置

	public GameObject[] TheAimSpriteObj = new GameObject[9];			// ９個のボールの位置
	public GameObject[] TheAimSpriteObj_Mini = new GameObject[9];		// ９個のボールの位置

	private float NormalDisplayTime = 0;								// 通常時窓出し時間
	private float SelectDisplayTime = 0;								// ボールを触った時通常に戻す時間

	private const string jumpOffSprite = "button_jumpBallOFF";			// ボール
	private const string jumpOnSprite = "button_jumpButtonON";			// パワーサークル

	/// <summary>
	/// Chooses which timer Update advances while the window is open; a selection sets it and
	/// closing the window clears it.
	/// </summary>
	private bool SelectFlg = false;										// ジャイロタッチしたかどうか

	void Start () {
		MasterGyroType = SaveLoad.data.tempData.shotType;
		// StartReset true takes the GyroReset path, so the selection timer is not armed. IsGame
		// false keeps a saved 9 as the jump ball instead of turning it off to 0.
		JumpSetting (MasterGyroType, true, false);
	}

	void Update () {		

		if (WindowPosState == 1) {	// 窓が出てる時

			if (SelectFlg == true) {
				// Each selection resets SelectDisplayTime to 0, so touching a ball restarts the
				// four-second countdown; NormalDisplayTime is zeroed only on close.
				SelectDisplayTime += Time.deltaTime;
				if (SelectDisplayTime >= 4.0f) {
					MoveChange();				// 窓戻す
				}
			}else {
				NormalDisplayTime += Time.deltaTime;
				if (NormalDisplayTime >= 4.0f) {
					MoveChange();				// 窓戻す
				}
			}
		}
	}

	public void MoveChange() {

		switch ( WindowPosState ) {

			case 0:		// 規定位置⇒アクティブ

			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_ok");
				this.Splitemove.EASING  = 7.0f;
				this.Splitemove.target = WindowMovePosStart_OnScreen;
				this.ButtonSpriteChange.ButtonOnFlg = true;
				WindowPosState = 1;

			break;
			case 1:		// アクティブ⇒規定位置
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("BackButton_2");
				// Both timers and the flag are cleared so the next opening starts a fresh
				// four-second count.
				NormalDisplayTime = 0;
                SelectDisplayTime = 0;
				SelectFlg = false;
				this.Splitemove.EASING  = 7.0f;
				this.Splitemove.target = WindowMovePos_OffScreen;
				this.ButtonSpriteChange.ButtonOnFlg = false;
				WindowPosState = 0;
			break;
		}

	}



	/// <summary>
	/// ジャイロ設定
	/// </summary>
	/// <param name="GyroType">Gyro type.</param>
	public void GyroSetting(int GyroType){
		Debug.Log ("ジャイロ設定がいじられた!!");


		SelectFlg =  true;							// タッチした時のフラグ
		SelectDisplayTime = 0;
		MasterGyroType = GyroType;
		// Storing the type here lets Start restore it the next time this component starts.
		SaveLoad.data.tempData.shotType = MasterGyroType;

		for (int i = 0; i <= 8; i++) {
			if (GyroType == i) {
				TheAimSpriteObj[GyroType].SetActive (true);
				TheAimSpriteObj_Mini[GyroType].SetActive (true);
			}else {
				TheAimSpriteObj[i].SetActive (false);
				TheAimSpriteObj_Mini[i].SetActive (false);
			}

			// This test sits inside the loop and repeats on each of the nine passes. With type 9
			// no aim sprite matches, so all of 0 to 8 are hidden and the jump visuals are shown.
			if ( MasterGyroType != 9 ){
				tk2dSprite renderSprite = TheAimSpriteObj[9].GetComponent<tk2dSprite>();
				renderSprite.SetSprite(jumpOffSprite);
				jumpLogo.SetActive(false);
				// JumpBallPoint is indexed with the length of maskSprites, so it needs at least as
				// many entries.
				for (int CountI = 0; CountI < maskSprites.Length; CountI++) {
					maskSprites[CountI].SetActive(false);
					JumpBallPoint[CountI].SetActive(false);
				}
				
			}else {
				Debug.Log ("ジャンプボールに設定しました（通常設定）");

				tk2dSprite renderSprite = TheAimSpriteObj[GyroType].GetComponent<tk2dSprite>();
				renderSprite.SetSprite(jumpOnSprite);
				jumpLogo.SetActive(true);
				for (int CountI = 0; CountI < maskSprites.Length; CountI++) {
					maskSprites[CountI].SetActive(true);
					JumpBallPoint[CountI].SetActive(true);
				}
				
			}
		}
	}
	
	/// <summary>
	/// リセットボール
	/// </summary>
	/// <param name="GyroType">Gyro type.</param>
	public void GyroReset(int GyroType){
		Debug.Log ("ジャイロ設定がリセットされた!!");

		// Unlike GyroSetting this leaves SelectFlg alone, so a reset does not switch Update to the
		// selection timer.
		SelectDisplayTime = 0;
		MasterGyroType = GyroType;
		SaveLoad.data.tempData.shotType = MasterGyroType;
		
		for (int i = 0; i <= 8; i++) {
			if (GyroType == i) {
				TheAimSpriteObj[GyroType].SetActive (true);
				TheAimSpriteObj_Mini[GyroType].SetActive (true);
			}else {
				TheAimSpriteObj[i].SetActive (false);
				TheAimSpriteObj_Mini[i].SetActive (false);
			}

			if ( MasterGyroType != 9 ){
				tk2dSprite renderSprite = TheAimSpriteObj[9].GetComponent<tk2dSprite>();
				renderSprite.SetSprite(jumpOffSprite);
				jumpLogo.SetActive(false);
				for (int CountI = 0; CountI < maskSprites.Length; CountI++) {
					maskSprites[CountI].SetActive(false);
					JumpBallPoint[CountI].SetActive(false);
				}
				
			}else {
				Debug.Log ("ジャンプボールに設定しました（リセット設定）");
				tk2dSprite renderSprite = TheAimSpriteObj[GyroType].GetComponent<tk2dSprite>();
				renderSprite.SetSprite(jumpOnSprite);
				jumpLogo.SetActive(true);
				for (int CountI = 0; CountI < maskSprites.Length; CountI++) {
					maskSprites[CountI].SetActive(true);
					JumpBallPoint[CountI].SetActive(true);
				}
				
			}
		}
	}
	
	
	/// <summary>
	/// ジャンプボールの設定
	/// </summary>
	/// <param name="GyroType">Gyro type.</param>
	public void JumpSetting(int GyroType , bool StartReset = false , bool IsGame = true ){

		if (StartReset == false) {
			// 通常状態
			SelectFlg =  true;
		}
		SelectDisplayTime = 0;

		// The test reads the current MasterGyroType, not GyroType, so while jump is active any
		// in-game call returns to type 0. Example: with MasterGyroType 9, JumpSetting(9) runs
		// GyroSetting(0) and the jump visuals go off.
		if (MasterGyroType == 9 && IsGame == true) {
			if (StartReset == false) {
				// 通常状態
				GyroSetting (0);
			}
			else {
				GyroReset (0);
			}
		} else {
			if (StartReset == false) {
				// 通常状態
				GyroSetting (GyroType);
			} else {
				GyroReset (GyroType);
			}
		}

		return;

	}

}
