/*
 * Forwards a press on one help-screen ball button to BallControlHelpWindowMaster and plays the
 * confirm sound.
 */
using UnityEngine;

public class HelpBallGyroSet : MonoBehaviour {
	
	public BallControlHelpWindowMaster BallControlHelpWindowMaster;		// キュー制御
	public int ThisGyro;								// すぐ窓を引っ込むためのインスタンス
	
	public void GyroSetOn() {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_ok");
		// Must come before the call: GyroSetting fades out the page for MasterGyroTypeLog at once,
		// so this must hold the type being replaced.
		this.BallControlHelpWindowMaster.MasterGyroTypeLog = this.BallControlHelpWindowMaster.MasterGyroType;
		this.BallControlHelpWindowMaster.GyroSetting(ThisGyro);
	}
	
	public void OnJumpSetting() {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_ok");
		this.BallControlHelpWindowMaster.MasterGyroTypeLog = this.BallControlHelpWindowMaster.MasterGyroType;
		this.BallControlHelpWindowMaster.JumpSetting (ThisGyro, false);
	}
}
