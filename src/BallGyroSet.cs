/*
 * Forwards a press on one ball-position button to BallControlUIMaster, playing the confirm sound
 * and passing ThisGyro as the shot type.
 */
using UnityEngine;

public class BallGyroSet : MonoBehaviour {

	public BallControlUIMaster BallControlUIMaster;	// キュー制御
	public int ThisGyro;							// すぐ窓を引っ込むためのインスタンス
	
	
	public void GyroSetOn() {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_ok");
		this.BallControlUIMaster.GyroSetting(ThisGyro);
	}
	
	public void OnJumpSetting() {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_ok");
		this.BallControlUIMaster.JumpSetting (ThisGyro);
	}
}
