/*
 * Positions and shows the cue against the aim arrow, for the player and for the AI, and plays a
 * short strike-and-fade animation on launch. Update, or AICues on the AI's turn, first calls
 * CuesPos, which reads the shot type from BallControlUIMaster and sets the cue's offset and tilt.
 * BallTouchManager's RealLaunchTiming, TouchState and Distance then decide whether the cue
 * strikes, is pulled back by the drag, or is hidden. The shared cuesAnimation flag keeps both
 * paths from moving the cue while cuesAniamtion runs.
 */
using UnityEngine;
using System.Collections;

public class CuesManagerScript : MonoBehaviour {

	public GameObject cues;										// キューのオブジェクト
	public GameObject Arrow;									// 矢印のオブジェクト
	public GameObject BallTouchManager;							// ボールタッチマネージャースクリプト																
	public ShotType shotType;									// ショットタイプ
	public bool cuesAnimation;									// ショット時のキューを引っ込めた時の動き
	public GameObject CuesEffect;								// キューのエフェクト
	public GameObject LineManager;								// ライン

	private float CuesPos_x;									// キューのｘ座標位置
	private float CuesPos_y;									// キューのｙ座標位置
	private float CuesPos_z;									// キューのｚ座標位置

	private BallTouchManager BallTouchManager_Cache;			// ボールタッチマネージャー
	private MeshRenderer MeshRenderer_Cache;					// キューメッシュレンダラー
	private tk2dSprite CuesEffectSprite_Cache;					// キューのエフェクト

	public BallControlUIMaster BallControlUIMaster;				// ショットタイプ設定
	
	/// <summary>
	/// Scales the arrow's x and z offset: with the default -0.05, an arrow at x 100 puts this
	/// object at x 95.
	/// </summary>
	public float hosei = -0.05f;

	
	/// <summary>
	/// ショットタイプ
	/// </summary>
	public enum ShotType{
		NORMAL_SHOT = 0,
		R_CENTER_SHOT = 1,
		L_CENTER_SHOT = 2,
		PUSH_SHOT = 3,
		BACK_SHOT = 4,
		L_UP_SHOT = 5,
		R_UP_SHOT = 6,
		L_DOWN_SHOT = 7,
		R_DOWN_SHOT = 8,
		JUMP_SHOT = 9 
	};

	/// <summary>
	/// Pull-back distance the AI builds in AICues, 20 units per call, used in place of the player's
	/// drag Distance.
	/// </summary>
	public float AICuesDistance = 0;											// AI用の手玉の位置より離れた距離

	private Quaternion CuesRoteLog;

	public bool AIRoteSet = false;												// AIの回転判断
	public bool AIDistanceSet = false;											// AIの距離判断
	public bool CuesRoteLogSave = false;										// キュー回転の記録判断
	private BallTouchManager TouchManager;

	void Awake() {

	}

	void Start () {
		// AICues also reads BallTouchManager_Cache and the other caches set here, so it needs
		// Start to have run.
		BallTouchManager_Cache = BallTouchManager.GetComponent<BallTouchManager>();
		MeshRenderer_Cache = cues.GetComponent<MeshRenderer>();
		CuesEffectSprite_Cache = CuesEffect.GetComponent<tk2dSprite>();
	}

    private void Update () {
		CuesPos ();

		if ( BallTouchManager_Cache.RealLaunchTiming == true ) {			// 爆発中⇒本処理
			BallTouchManager_Cache.LineManager.SetActive(false);
			// Setting cuesAnimation first keeps the positioning branches from moving the cue while
			// the strike plays.
			cuesAnimation = true;
			StartCoroutine ("cuesAniamtion");

		} else if (BallTouchManager_Cache.TouchState == 2 && cuesAnimation == false ) {			// 移動中⇒通常処理
			
			transform.localPosition = new Vector3 (Arrow.transform.localPosition.x + (Arrow.transform.localPosition.x * hosei), Arrow.transform.localPosition.y, Arrow.transform.localPosition.z + (Arrow.transform.localPosition.z * hosei));
			transform.localEulerAngles = new Vector3 (0 ,Arrow.transform.localEulerAngles.y, 0);
			
			switch ( shotType ) {
				case ShotType.NORMAL_SHOT:
				case ShotType.R_CENTER_SHOT:
				case ShotType.L_CENTER_SHOT:
				case ShotType.PUSH_SHOT:
				case ShotType.BACK_SHOT:
				case ShotType.L_UP_SHOT:
				case ShotType.R_UP_SHOT:
				case ShotType.L_DOWN_SHOT:
				case ShotType.R_DOWN_SHOT:
					// The cue slides back along z as the drag grows: for NORMAL_SHOT (CuesPos_z 3)
					// and Distance 100, z = 460 + 3 + 180 = 643.
					cues.transform.localPosition = new Vector3 (CuesPos_x, CuesPos_y, 460 +  CuesPos_z + BallTouchManager_Cache.Distance * 1.8f);
				break;
				case ShotType.JUMP_SHOT:
					// For the jump shot the pull-back is split between height and depth: Distance
					// 100 gives y = 370 + 70 = 440 and z = 460 - 220 + 70 = 310.
					cues.transform.localPosition = new Vector3 (CuesPos_x, CuesPos_y + BallTouchManager_Cache.Distance * 0.7f, 460 +  CuesPos_z  + BallTouchManager_Cache.Distance * 0.7f);
				break;
			}
			// The effect moves the opposite way at the same 1.8 rate, for example to z -230 at
			// Distance 100.
			CuesEffect.transform.localPosition = new Vector3 (0, 0, -50 +  (BallTouchManager_Cache.Distance * -1.8f));


			// The alpha test makes the show step run once rather than every frame, and the cue
			// only appears after NotShotDistance reaches 50.
			if ( MeshRenderer_Cache.material.color.a != 1f && BallTouchManager_Cache.NotShotDistance >= 50 ) {
				cues.SetActive(true);
				MeshRenderer_Cache.material.color = new Vector4 (1f, 1f, 1f, 1f);
				CuesEffect.SetActive(true);
				CuesEffectSprite_Cache.color = new Vector4 (1f, 1f, 1f, 1f);
			}

		}else if ( cuesAnimation == false){		// 待機中⇒非表示
			// Hiding likewise runs only while the material is still visible.
			if (MeshRenderer_Cache.material.color.a != 0f) {
				cues.SetActive(false);
				MeshRenderer_Cache.material.color = new Vector4 (1f, 1f, 1f, 0f);
				CuesEffect.SetActive(false);
				CuesEffectSprite_Cache.color = new Vector4 (1f, 1f, 1f, 0f);
			}
		}
	}

	/// <summary>
	/// AIのキュープレヤー
	/// </summary>
	/// <param name="Vec">Vec.</param>
	public void AICues(Vector2 Vec ,float MaxDistance ) {

		// Looked up on the first call and kept for later calls.
		if (TouchManager == null) {
			TouchManager = BallTouchManager.GetComponent<BallTouchManager>();
		} 

		// Records the rotation only on a call made while CuesRoteLogSave is false, then sets the
		// flag.
		if (CuesRoteLogSave == false) {
			CuesRoteLog = this.transform.rotation;
			CuesRoteLogSave = !CuesRoteLogSave;
		}
		

		CuesPos ();

		if ( BallTouchManager_Cache.RealLaunchTiming == true ) {			// 爆発中⇒本処理
			cuesAnimation = true;
			StartCoroutine ("cuesAniamtion");
			
		} else if ( cuesAnimation == false ) {			// 移動中⇒通常処理
			TouchManager.LineManager.SetActive(true);
			transform.localPosition = new Vector3 (Arrow.transform.localPosition.x + (Arrow.transform.localPosition.x * hosei), Arrow.transform.localPosition.y, Arrow.transform.localPosition.z + (Arrow.transform.localPosition.z * hosei ) );
			
			// 回転
			Quaternion FromRotation = Quaternion.LookRotation (new Vector3 (Vec.x * -1 , 0, Vec.y * -1 ));
			Quaternion FromQua = transform.localRotation;
			// Each call turns the cue 10% of the remaining angle toward the aim direction, which
			// is Vec reversed on the x-z plane.
			transform.localRotation = Quaternion.Slerp (transform.localRotation, FromRotation, 0.1f);
			Quaternion TargetQua = transform.localRotation; 

			// Unity's quaternion equality is approximate, so AIRoteSet becomes true once a step no
			// longer changes the rotation measurably.
			if (FromQua == TargetQua) {
				AIRoteSet = true;
			}
			
			// Example with MaxDistance 50: successive calls give 20, 40, then 50 after the clamp,
			// and the call after that sets AIDistanceSet.
			if ( AICuesDistance < MaxDistance ){
				AICuesDistance += 20;
				AICuesDistance = Mathf.Clamp(AICuesDistance, 0 , MaxDistance );
			}else {
                AIDistanceSet = true;
            }
			
			switch ( shotType ) {
			case ShotType.NORMAL_SHOT:
			case ShotType.R_CENTER_SHOT:
			case ShotType.L_CENTER_SHOT:
			case ShotType.PUSH_SHOT:
			case ShotType.BACK_SHOT:
			case ShotType.L_UP_SHOT:
			case ShotType.R_UP_SHOT:
			case ShotType.L_DOWN_SHOT:
			case ShotType.R_DOWN_SHOT:
				cues.transform.localPosition = new Vector3 (CuesPos_x, CuesPos_y, 460 +  CuesPos_z + AICuesDistance * 1.8f);
				break;
			case ShotType.JUMP_SHOT:
				cues.transform.localPosition = new Vector3 (CuesPos_x, CuesPos_y + AICuesDistance * 0.7f, 460 +  CuesPos_z + AICuesDistance * 0.7f);
				break;
			}
			CuesEffect.transform.localPosition = new Vector3 (0, 0, -50 +  (AICuesDistance * -1.8f));
			
			
			// Unlike Update, the AI path shows the cue without waiting for NotShotDistance.
			if ( MeshRenderer_Cache.material.color.a != 1f  ) {
				cues.SetActive(true);
				MeshRenderer_Cache.material.color = new Vector4 (1f, 1f, 1f, 1f);
				CuesEffect.SetActive(true);
				CuesEffectSprite_Cache.color = new Vector4 (1f, 1f, 1f, 1f);
			}
			
		}else if ( cuesAnimation == false){		// 待機中⇒非表示
			if (MeshRenderer_Cache.material.color.a != 0f) {
				cues.SetActive(false);
				MeshRenderer_Cache.material.color = new Vector4 (1f, 1f, 1f, 0f);
				CuesEffect.SetActive(false);
				CuesEffectSprite_Cache.color = new Vector4 (1f, 1f, 1f, 0f);
			}
		}
	}


	/// <summary>
	/// キューを引っ込める
	/// </summary>
	/// <returns></returns>
	IEnumerator cuesAniamtion() {
		// Hides the effect at once (time 0) before the cue strikes.
		iTween.ColorTo(CuesEffect, iTween.Hash("a", 0f, "time", 0f,"isLocal", true ,"easetype", iTween.EaseType.easeOutBack ));

		switch ( shotType ) {
			case ShotType.NORMAL_SHOT:
			case ShotType.R_CENTER_SHOT:
			case ShotType.L_CENTER_SHOT:
			case ShotType.PUSH_SHOT:
			case ShotType.BACK_SHOT:
			case ShotType.L_UP_SHOT:
			case ShotType.R_UP_SHOT:
			case ShotType.L_DOWN_SHOT:
			case ShotType.R_DOWN_SHOT:
				// Drives the cue to z 447 + CuesPos_z, 13 units nearer than its zero-drag position
				// of 460 + CuesPos_z, which gives the strike.
				iTween.MoveTo(cues, iTween.Hash("z", 447 + CuesPos_z, "time", 0.3f,"isLocal", true ,"easetype", iTween.EaseType.easeOutElastic));
				break;
			case ShotType.JUMP_SHOT:
				iTween.MoveTo(cues, iTween.Hash("y", CuesPos_y, "z", 447 + CuesPos_z, "time", 0.2f,"isLocal", true ,"easetype", iTween.EaseType.easeOutElastic));
				break;
		}

		// The whole run takes 0.8 seconds: 0.3 for the strike, then the fade and a further wait.
		// Only then is the flag cleared, so Update and AICues resume positioning.
		yield return new WaitForSeconds(0.3f);
		iTween.ColorTo(cues, iTween.Hash("a", 0f, "time", 0.3f,"isLocal", true ,"easetype", iTween.EaseType.easeOutBack ));
		yield return new WaitForSeconds(0.5f);
		cuesAnimation = false;

	}

	/// <summary>
	/// ボール情報
	/// </summary>
	public void CuesPos() {

		// Relies on MasterGyroType matching the enum values 0 to 9. Any other value falls to
		// default and keeps the previous offsets and angle.
		shotType = (ShotType)(BallControlUIMaster.MasterGyroType);

		switch ( shotType ) {

		case ShotType.R_CENTER_SHOT:
			CuesPos_x = -20;
			CuesPos_y = 0;
			CuesPos_z = 3;
			cues.transform.localEulerAngles = new Vector3(270, 0 , 0);
			break;
		case ShotType.R_UP_SHOT:
			CuesPos_x = -15;
			CuesPos_y = 10;
			CuesPos_z = -10;
			cues.transform.localEulerAngles = new Vector3(270, 0 , 0);
			break;
		case ShotType.R_DOWN_SHOT:
			CuesPos_x = -15;
			CuesPos_y = -10;
			CuesPos_z = 0;
			cues.transform.localEulerAngles = new Vector3(270, 0 , 0);
			break;
		case ShotType.L_CENTER_SHOT:
			CuesPos_x = 20;
			CuesPos_y = 0;
			CuesPos_z = 3;
			cues.transform.localEulerAngles = new Vector3(270, 0 , 0);
			break;
		case ShotType.L_UP_SHOT:
			CuesPos_x = 15;
			CuesPos_y = 10;
			CuesPos_z = -10;
			cues.transform.localEulerAngles = new Vector3(270, 0 , 0);
			break;
		case ShotType.L_DOWN_SHOT:
			CuesPos_x = 15;
			CuesPos_y = -10;
			CuesPos_z = 0;
			cues.transform.localEulerAngles = new Vector3(270, 0 , 0);
			break;
		case ShotType.BACK_SHOT:
			CuesPos_x = 0;
			CuesPos_y = -10;
			CuesPos_z = 0;
			cues.transform.localEulerAngles = new Vector3(270, 0 , 0);
			break;
		case ShotType.PUSH_SHOT:
			CuesPos_x = 0;
			CuesPos_y = 10;
			CuesPos_z = -5;
			cues.transform.localEulerAngles = new Vector3(270, 0 , 0);
			break;
		case ShotType.JUMP_SHOT:
			CuesPos_x = 0;
			CuesPos_y = 370;
			CuesPos_z = -220;
			// Only the jump cue is raised and tilted to -150 degrees; every other type uses 270.
			cues.transform.localEulerAngles = new Vector3(-150, 0 , 0);
			break;
		case ShotType.NORMAL_SHOT:
			CuesPos_x = 0;
			CuesPos_y = 0;
			CuesPos_z = 3;
			cues.transform.localEulerAngles = new Vector3(270, 0 , 0);
			break;
		default:
			break;
		}

	}
}
